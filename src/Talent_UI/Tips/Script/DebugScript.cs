/*
 * Debug overlay that works while bControllerDebug and bDebug are both on and no tutorial runs.
 * Update then shows FPS and a running timer, and FreshWaveNumber shows the wave. ChangeConter
 * starts or stops the timer. ResetTime zeroes it and applies double speed and the auto-shoot
 * setting. OnGUI always writes AP and an HP figure, and in debug mode held A or S turns auto-shoot
 * on or off.
 */
using UnityEngine;
 


public class DebugScript : MonoBehaviour {
	
	/// <summary>
	/// Off by default; only SetbControllerDebug turns it on, and turning it off blanks the three
	/// labels.
	/// </summary>
	bool bControllerDebug=false;
	public bool bDebug=false;
	
	public bool bAutoShoot=false;
	public bool bCheckFPS=false;
	public bool bDoubleSpeed=false;
	public bool bShowTime=false;
	public bool bShowWave=false;
	
	public SpriteText TimeNumber;
	public SpriteText WaveNumber;
	public SpriteText FPS_Text;

	private float time=0;
	private int frames=0;
	
	
	
	// Use this for initialization
	void Start () {
		if ( bAutoShoot ){
			Common.AUTO_SHOOT = bAutoShoot;
		}
		TimeConter = 0f;
		bTimeConterStart = false;
	}
	

	
	void SetbControllerDebug( bool show ){
		bControllerDebug = show;
		if (!show){
			TimeNumber.Text = string.Empty;
			WaveNumber.Text = string.Empty;
			FPS_Text.Text = string.Empty;
		}
	}

	
	// Update is called once per frame
	
	void Update () {
		if ( !bControllerDebug ) return; 
		if ( !bDebug ) return;
		if ( GameRunningData.m_pIns.g_IsTutorial ) return;
		
		if ( bCheckFPS ) CheckFPS();
		
		// show  time
		if (bShowTime)
			if ( bTimeConterStart )	{
				TimeConter += Time.deltaTime;
				TimeNumber.Text = TimeConter.ToString("F2");

			}
		
	
	}
	
	void FreshWaveNumber(int current){
		if ( !bControllerDebug ) return; 
		if ( !bDebug ) return;
		if ( !bShowWave) {
			WaveNumber.Text = string.Empty;
			return;
		}
		// current is zero-based, so current 0 with 10 waves shows "1 / 10".
		WaveNumber.Text =  (current+1).ToString() + " / " +  GameRunningData.m_pIns.g_MaxWave;
	}
	
	private float TimeConter = 0;
	private bool bTimeConterStart =false;
	void ChangeConter( bool start){
		// The timer is zeroed only when it goes from stopped to started, so repeated start calls
		// don't reset a running timer.
		if (!bTimeConterStart && start) {
			TimeConter = 0;
		}
		bTimeConterStart = start;
	}
	
	public SpriteText APNumber;
	public SpriteText HPNumber;
	// 给Debug专用的
	void OnGUI(){
		APNumber.Text = GameRunningData.m_pIns.WeaponAP + string.Empty;
		// Stage 1 gives 85; stage 5 gives (int)(4*3.75)+85 = 100.
		HPNumber.Text = ((int) ((GameRunningData.m_pIns.m_CurrentStage-1)*3.75f) + 85) + string.Empty;

		if ( !bDebug )
		return;
		// 测试命令  按 A 打开 自动射击      按 S 关闭 自动射击 
		if ( Input.GetKey("a") ) {
			Common.AUTO_SHOOT = true;
		}
		if ( Input.GetKey("s") ) {
			Common.AUTO_SHOOT = false;
		}

	}
	void ResetTime(){
		TimeConter = 0;
		
		if ( !bDebug ) return;
		
		if ( bDoubleSpeed ){
			Time.timeScale = 2;				
		}
		Common.AUTO_SHOOT = bAutoShoot;
	}

	// 计算FPS
	private  void CheckFPS(){
		frames++;
		// Uses real time, so timeScale does not skew the count; the label updates about once per
		// second with the frames counted since.
		if (Time.realtimeSinceStartup - time >1){
			FPS_Text.Text = "FPS:"+frames;
			time = Time.realtimeSinceStartup;
			frames=0;
			
		}
	}
 
 

}
