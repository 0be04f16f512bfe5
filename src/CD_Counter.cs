/*
 * Runs a skill cooldown as a countdown. ReStartCD or Refresh sets the counter to nine seconds and
 * shows Shadow_02. Update counts down and shows the time left. FinishCD clears the text, hides the
 * shadow and messages the object tagged SkillUIController. SkillNumer 1 to 3 picks each message's
 * name, and any other value sends nothing. All of this runs only while GameRunningData reports
 * skill cooldowns on.
 */
using UnityEngine;

public class CD_Counter : MonoBehaviour {
	public float m_Counter;
	public int SkillNumer = 0;
	public SpriteText CD_Number;
	/// <summary>
	/// True while the countdown runs; it gates Update and makes CheckSkill and ReStartCD do
	/// nothing.
	/// </summary>
	private bool Rotation=false;
	public GameObject Shadow_02;
	// Use this for initialization
	void Start () {
		if ( GameRunningData.m_pIns == null || !GameRunningData.m_pIns.isSkillCD_On) return;
		m_Counter = CD_Time;
	}
	
	// Update is called once per frame
	void Update () {
		if ( GameRunningData.m_pIns == null || !GameRunningData.m_pIns.isSkillCD_On) {
			Debug.Log(":   dont work ");
			return;
		}
		if ( Rotation ){
			m_Counter	-= Time.deltaTime;
			// Format f0 rounds, so 2.6 seconds left shows as 3.
			CD_Number.Text = m_Counter.ToString("f0");
		} else return;
		// The countdown ends once the counter reaches 1, not 0, so a nine-second start lasts about
		// eight seconds and the last number shown is 1.
		if ( m_Counter <= 1 && Rotation){
			Rotation = false;
			FinishCD();
		}
	}
	
	void CheckSkill(){
		if ( !Rotation ) {
			GameObject skillManager = GameObject.FindWithTag("SkillUIController");
			if ( SkillNumer == 1) {
				
				skillManager.SendMessage("CreateMagicCircle_01");
			} else if ( SkillNumer == 2) {
				
				skillManager.SendMessage("CreateMagicCircle_02");
			} else if ( SkillNumer == 3 ){
				
				skillManager.SendMessage("CreateMagicCircle_03");
			}
			
		}
	}
	
	private float CD_Time=9;
	
	void ReStartCD(){
		// Ignored while a countdown runs, unlike Refresh, which restarts mid-countdown.
		if ( Rotation ) return;
		GameObject skillManager = GameObject.FindWithTag("SkillUIController");
		ShowShadow_02();
		Rotation = true;
		m_Counter = CD_Time;
		if ( SkillNumer == 1) {

			skillManager.SendMessage("CDRestart_01");
		} else if ( SkillNumer == 2) {
			
			skillManager.SendMessage("CDRestart_02");
		} else if ( SkillNumer == 3 ){
			
			skillManager.SendMessage("CDRestart_03");
		}
			
	}
	
	void ShowShadow(){
	}	
	
	void Refresh(){
		Rotation = true;
		m_Counter = CD_Time;
		ShowShadow_02();
		GameObject skillManager = GameObject.FindWithTag("SkillUIController");
		if ( SkillNumer == 1) {
			
			skillManager.SendMessage("CDRestart_01");
		} else if ( SkillNumer == 2) {
			
			skillManager.SendMessage("CDRestart_02");
		} else if ( SkillNumer == 3 ){
			
			skillManager.SendMessage("CDRestart_03");
		}	
	}
	
	void FinishCD(){
		Rotation = false;
		CD_Number.Text= string.Empty;

		HideShadow_02();
		GameObject skillManager = GameObject.FindWithTag("SkillUIController");
		if ( SkillNumer == 1) {
			
			skillManager.SendMessage("CDFinish_01");
		} else if ( SkillNumer == 2) {
			
			skillManager.SendMessage("CDFinish_02");
		} else if ( SkillNumer == 3 ){
			
			skillManager.SendMessage("CDFinish_03");
		}
	}
	
	void ShowShadow_02() {
		Shadow_02.active = true;
	}
	
	void HideShadow_02(){
		Shadow_02.active = false;
	}
	
	
	
}
