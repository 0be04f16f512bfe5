/*
 * Runs a step-numbered tutorial over the game's battle, status, talent and menu screens. The main
 * track's position is GameRunningData.m_pIns.g_TeachStep (0–18), and a separate talent-screen
 * track uses g_TeachStep_Talent; Update runs the talent track first, then the main one. Each step
 * change goes through ProgressLogic or ProgressLogic_Talent, which show that step's dialog and
 * restart m_TimeCounter. Update then waits m_NextShowTime before showing a next arrow and letting
 * a Fire1 click advance the step. Timed battle lessons pause or slow the game through
 * Time.timeScale, and the Start/Finish methods drive the other managers through SendMessage by
 * method name.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour {
	
	public GameObject GameUIController ;
	
	public GameObject StoryDialogGroup ;
	
	
	public GameObject TalentDialogGroup ;
	
	public GameObject TalentManager ;
	
	public GameObject EnemyManager;
	
	public GameObject BowManager;
	
	public GameObject SkillManager;
	
	public GameObject BattleUIManager;
	
	
	public GameObject TutorialGroup ;
	/// <summary>
	/// Seconds of scaled game time after a dialog appears (m_TimeCounter) before Update shows its
	/// next arrow and lets a click count; with 2.0, a dialog shown at t=10 accepts clicks only
	/// after t=12.
	/// </summary>
	public float m_NextShowTime = 2.0f ;
	
	/// <summary>
	/// Delay for the timed battle lessons, counted from m_SpeedTimeCounter: steps 4 and 5 fire
	/// after half of it (8.0 gives 4 s), step 6 after the full value.
	/// </summary>
	public float m_SpeedDeltTime = 8.0f ;
	
	public GameObject Babbie ;
	public GameObject BabbieName ;
	public GameObject Jack ;
	public GameObject Dialog_BG ; 
	public GameObject Dialog_BG_Down ; 
	
	public GameObject Dialog_Next ; 
	public GameObject Dialog_Next_Down ; 
	
	/// <summary>
	/// Main-track dialogs indexed by g_TeachStep; entries may be null, but Update reads indexes up
	/// to 18 (skipping 3 and 16), so the array needs at least 19 slots.
	/// </summary>
	public GameObject[] DialogArray ;
	
	public GameObject PlayerName ;
	
	/// <summary>
	/// Time the current dialog was shown; set by ProgressLogic, ProgressLogic_Talent and the step
	/// starters, and compared with m_NextShowTime.
	/// </summary>
	private float m_TimeCounter ;
	/// <summary>
	/// Start time of the current timed battle lesson; StartTeachEnemy_01 pushes it far ahead so
	/// steps 4–6 cannot fire.
	/// </summary>
	private float m_SpeedTimeCounter ;  
	/// <summary>
	/// True while a dialog must be read before input counts: Update and TalentTutorial ignore
	/// clicks until the arrow is shown. Both tracks share it.
	/// </summary>
	private bool m_bOnlyDialog ;
	
	public GameObject Cover5 ;
	public GameObject Cover10 ;
	
	
	/// <summary>
	/// Per main step, true uses the top background and arrow, false the bottom ones; indexed by
	/// g_TeachStep for every step 0–18.
	/// </summary>
	public bool[] m_IsShowUpBG ;
	
	public GameObject GameSpeedCover;
	
	/// <summary>
	/// Counts demo casts in steps 9 and 10 and picks the next one; CreateTechEnemy resets it to 0.
	/// </summary>
	private int CreateSkillType ;
	/// <summary>
	/// Time of the last demo cast; set far ahead (Time.time + 99999) to stop casting, and to
	/// Time.time to start it.
	/// </summary>
	private float SkillCounter ;
	
	/// <summary>
	/// Seconds of scaled time between demo casts, measured from SkillCounter.
	/// </summary>
	public float SpellSKillTimeRate ;
	
	/// <summary>
	/// Talent-track dialogs indexed by g_TeachStep_Talent; the paths in this class reach indexes 0
	/// to 6.
	/// </summary>
	public GameObject[] TalentTutorialDialogArray ;
	
	/// <summary>
	/// Top-or-bottom background choice per talent step, used like m_IsShowUpBG.
	/// </summary>
	public bool[] m_IsShowUpBG_Talent ;
	
	private int TeachTalentStep ;
	
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Starts the battle lesson at step 0. SkillCounter is parked so no demo casts happen, gems are
	/// set to 2, and ProgressLogic shows dialog 0 before the monster progress display is hidden.
	/// </summary>
	void StartTutorial_Battle(){
		
		ShowTutorial() ;
		SkillCounter = Time.time + 99999;
		GameSpeedCover.active = false;
		Cover10.active = false ;
		GameRunningData.m_pIns.g_TeachStep = 0;
		
		PlayerPrefs.SetInt("Gems" , 2);
		ProgressLogic();
		this.GameUIController.SendMessage("HideMonsterProgress");
		
	}
	
	
	/// <summary>
	/// Enters the status-screen steps directly; this and the rename variant below differ only in
	/// the starting step (11 or 12), and both show Cover10.
	/// </summary>
	void StartTutorial_Status(){
		
		ShowTutorial() ;
		
		GameRunningData.m_pIns.g_TeachStep = 11;
		Cover10.active = true ;
		ProgressLogic();
		
	}
	void StartTutorial_Status_ReName(){
		
		ShowTutorial() ;
		
		GameRunningData.m_pIns.g_TeachStep = 12;
		Cover10.active = true ;
		ProgressLogic();
		
	}
	
	
	/// <summary>
	/// Like StartTutorial_AllComplete, redisplays the current step's dialog and turns the bottom
	/// arrow on right away, since ProgressLogic has just turned both arrows off.
	/// </summary>
	void StartTutorial_Talent(){
		
		ShowTutorial() ;
		
		ProgressLogic();
		
		Dialog_Next_Down.active  = true ;
		
	}
	
	void StartTutorial_AllComplete(){
		
		ShowTutorial() ;
		ProgressLogic();
		Dialog_Next_Down.active = true ;
	}
	
	/// <summary>
	/// Also sets the talent step to -1, which stops TalentTutorial, so any main-track step that
	/// hides the tutorial ends a talent lesson in progress.
	/// </summary>
	void HideTutorial(){
		
		GameRunningData.m_pIns.g_TeachStep_Talent = -1 ;
		
		TutorialGroup.SetActive(false) ;
	}
	
	void ShowTutorial(){
		TutorialGroup.SetActive(true) ;
	}
	
	// Update is called once per frame
	void Update () {
		
		// The talent track runs whether or not g_IsTutorial is set; it returns at once outside the
		// talent screen.
		TalentTutorial() ;
		
		if( !GameRunningData.m_pIns.g_IsTutorial ) return ;
		
		// Steps outside 0–18, such as the -1 set when everything completes, leave the main track
		// idle.
		if( GameRunningData.m_pIns.g_TeachStep < 0 || GameRunningData.m_pIns.g_TeachStep > 18) return ; 
		
		// Demo cast loop for steps 9 and 10: each time SpellSKillTimeRate passes since
		// SkillCounter, CreateSkillType picks the cast (0 fire plus Babbie's dialog, 1 and 4 ice,
		// 2 and 5 thunder, 3 and above fire). With a rate of 3 and CreateTechEnemy at t=20: fire
		// after t=23, ice after t=26, thunder after t=29.
		if( Time.time > (SkillCounter + SpellSKillTimeRate) ){  
			if(GameRunningData.m_pIns.g_TeachStep == 9||GameRunningData.m_pIns.g_TeachStep == 10 ){
				if( CreateSkillType == 0 ){
					this.SkillManager.SendMessage("TeachFire") ; 
					BabbieSpellMagic() ;
				}else if( CreateSkillType == 3 ){
					this.SkillManager.SendMessage("TeachFire") ; 
				}else if( CreateSkillType == 1 || CreateSkillType == 4){
					this.SkillManager.SendMessage("TeachIce") ; 
					// An ice cast while dialog 9 is still up closes it and moves to step 10
					// without a click.
					if(DialogArray[9].active){
						HideTutorial() ;
						GameRunningData.m_pIns.g_TeachStep++ ;
					}
				}else if( CreateSkillType == 2 || CreateSkillType == 5 ){
					this.SkillManager.SendMessage("TeachThunder") ;
				}else{
					this.SkillManager.SendMessage("TeachFire") ; 
				}
				SkillCounter = Time.time ;
				CreateSkillType++;
			}
		}
		
		
		
		// Timed lessons: once their delay from m_SpeedTimeCounter passes, each starts its lesson
		// and returns, skipping the rest of this frame's dialog and input handling.
		if( GameRunningData.m_pIns.g_TeachStep == 4 ){
			if(Time.time > (m_SpeedTimeCounter+m_SpeedDeltTime/2.0f) ){
				TeachUseMeat() ;
				return ;
			}
		}else if( GameRunningData.m_pIns.g_TeachStep == 5 ){
			if(Time.time > (m_SpeedTimeCounter+m_SpeedDeltTime/2.0f) ){
				StartTeachGameSpeed_01() ;
				return ;
			}
		}else if(GameRunningData.m_pIns.g_TeachStep == 6 ){
			if(Time.time > (m_SpeedTimeCounter+m_SpeedDeltTime) ){
				StartTeachGameSpeed_02() ;
				return ;
			}
		}
		
		
		// After m_NextShowTime, show the arrow that matches the step's background, but only when
		// that step's dialog is active; steps 3 and 16 never get an arrow here.
		if( m_bOnlyDialog ){
			if( Time.time > (m_TimeCounter+m_NextShowTime) ){
				
				
				if( GameRunningData.m_pIns.g_TeachStep != 3 && GameRunningData.m_pIns.g_TeachStep != 16
					&& DialogArray[GameRunningData.m_pIns.g_TeachStep] != null && DialogArray[GameRunningData.m_pIns.g_TeachStep].active  ){
					
					
					
					if( m_IsShowUpBG[GameRunningData.m_pIns.g_TeachStep] ){
						Dialog_Next.active = true ;
						Dialog_Next_Down.active = false ;
					}else{
						Dialog_Next.active = false ;
						Dialog_Next_Down.active = true ;
					}
				}
				
			}
		}
		
		
		
		// Input gate: while a dialog must be read, nothing below runs until its arrow is visible.
		if( m_IsShowUpBG[GameRunningData.m_pIns.g_TeachStep] ){
			if( m_bOnlyDialog == true && Dialog_Next.active == false )
				return ;
		}else
			if( m_bOnlyDialog == true && Dialog_Next_Down.active == false )
				return   ;	
		
		if( GameRunningData.m_pIns.g_TeachStep == 9 ){
			if( !DialogArray[9].active && Dialog_Next_Down.active ){
				Dialog_Next_Down.active = false ; 
			}
		}
		
		
			// Each branch plays the menu sound on a click; most increment g_TeachStep and call
			// ProgressLogic to show the next dialog. Step 0 also requires the battle screen.
			if(GameRunningData.m_pIns.g_TeachStep == 0 && GameRunningData.m_pIns.m_State == UI_STATE.UI_BATTLE){
				if(Input.GetButtonDown("Fire1"))
				{
					SoundController.m_pIns.PlaySoundByName("Button_Menu");
				GameRunningData.m_pIns.g_TeachStep += 1;
					Debug.Log("更驼改沁 =:  GameRunningData.m_pIns.g_TeachStep  " + GameRunningData.m_pIns.g_TeachStep) ;
					ProgressLogic() ;
				}
			}else if( GameRunningData.m_pIns.g_TeachStep == 1 ){
				if(Input.GetButtonDown("Fire1"))
				{
					SoundController.m_pIns.PlaySoundByName("Button_Menu");
				GameRunningData.m_pIns.g_TeachStep += 1;
					Debug.Log("更驼改沁 =:  GameRunningData.m_pIns.g_TeachStep  " + GameRunningData.m_pIns.g_TeachStep) ;
					ProgressLogic() ;
				}
			}else if( GameRunningData.m_pIns.g_TeachStep == 2 ){
				// Step 2's click ends the intro dialogs and starts the real battle: enemies spawn,
				// the object tagged "Bow" is initialised if found, and the skill manager is
				// initialised and restarted. Steps 3 and 4 take no clicks here.
				if(Input.GetButtonDown("Fire1"))
				{
					SoundController.m_pIns.PlaySoundByName("Button_Menu");
					GameRunningData.m_pIns.g_TeachStep ++ ;
					HideTutorial() ;
					this.GameUIController.SendMessage("StartCreateEnemy") ;
					this.GameUIController.SendMessage("ShowMonsterProgress") ;
					
					GameObject l_pBow = GameObject.FindGameObjectWithTag("Bow");
					if( l_pBow != null ){
						l_pBow.SendMessage("Init") ;
					}
					
					this.BattleUIManager.SendMessage("Tutorial_Battle_TouchScreen") ;
					
					
					this.SkillManager.SendMessage("InitAll") ;
					
					this.SkillManager.SendMessage("Init") ;
					this.SkillManager.SendMessage("RestartAll") ;
				}
			}else if( GameRunningData.m_pIns.g_TeachStep == 3 ){
				
			}else if( GameRunningData.m_pIns.g_TeachStep == 4  ){
				
			}else if(GameRunningData.m_pIns.g_TeachStep == 7 && DialogArray[GameRunningData.m_pIns.g_TeachStep].active ){
				// Step 7 counts only while dialog 7 is active; it advances to 8 and restarts the
				// reading delay.
				if(Input.GetButtonDown("Fire1"))
				{
					SoundController.m_pIns.PlaySoundByName("Button_Menu");
					Debug.Log("更驼改沁 =:  GameRunningData.m_pIns.g_TeachStep  " + GameRunningData.m_pIns.g_TeachStep) ;
				GameRunningData.m_pIns.g_TeachStep += 1;
					
					m_TimeCounter = Time.time ;
					m_bOnlyDialog = true ;
					
					ProgressLogic() ;
				}
			}else if( GameRunningData.m_pIns.g_TeachStep == 8){
				// Step 8's click starts the teaching fight through CreateTechEnemy, which also
				// starts the demo cast timer, then hides the dialog.
				if(Input.GetButtonDown("Fire1"))
				{
					SoundController.m_pIns.PlaySoundByName("Button_Menu");
				GameRunningData.m_pIns.g_TeachStep += 1;
					Debug.Log("更驼改沁 =:  GameRunningData.m_pIns.g_TeachStep  " + GameRunningData.m_pIns.g_TeachStep) ;
					
					CreateTechEnemy() ;
					
					HideTutorial() ;
				}
			}else if(GameRunningData.m_pIns.g_TeachStep == 9 && DialogArray[GameRunningData.m_pIns.g_TeachStep].active ){
				// Step 9 (only while dialog 9 is active) moves to 10 and clears m_bOnlyDialog, so
				// no reading delay applies until ProgressLogic sets it again.
				if(Input.GetButtonDown("Fire1"))
				{
					SoundController.m_pIns.PlaySoundByName("Button_Menu");
				GameRunningData.m_pIns.g_TeachStep += 1;
					Debug.Log("更驼改沁 =:  GameRunningData.m_pIns.g_TeachStep  " + GameRunningData.m_pIns.g_TeachStep) ;
					m_bOnlyDialog = false ;
					HideTutorial() ;
					
				}
			}else if( GameRunningData.m_pIns.g_TeachStep == 10){
				// Step 10 advances to 11 and sends Tutorial_Turn2Status to the game UI controller.
				if(Input.GetButtonDown("Fire1") && DialogArray[GameRunningData.m_pIns.g_TeachStep].active)
				{
					SoundController.m_pIns.PlaySoundByName("Button_Menu");
				GameRunningData.m_pIns.g_TeachStep += 1;
					Debug.Log("更驼改沁 =:  GameRunningData.m_pIns.g_TeachStep  " + GameRunningData.m_pIns.g_TeachStep) ;
					
					HideTutorial() ;
					this.GameUIController.SendMessage("Tutorial_Turn2Status") ;
					Debug.Log(":   Enter Status " ) ;
				}
			}else if( GameRunningData.m_pIns.g_TeachStep == 11){
				if(Input.GetButtonDown("Fire1"))
				{
					SoundController.m_pIns.PlaySoundByName("Button_Menu");
				GameRunningData.m_pIns.g_TeachStep += 1;
					Debug.Log("更驼改沁 =:  GameRunningData.m_pIns.g_TeachStep  " + GameRunningData.m_pIns.g_TeachStep) ;
					ProgressLogic() ;
				}
			
			}else if( GameRunningData.m_pIns.g_TeachStep == 13){
				
				// Step 12 has no click branch; FinishInputName moves it to 13. Steps 13 and 14
				// advance on a click.
				if(Input.GetButtonDown("Fire1"))
				{
					SoundController.m_pIns.PlaySoundByName("Button_Menu");
				GameRunningData.m_pIns.g_TeachStep += 1;
					Debug.Log("更驼改沁 =:  GameRunningData.m_pIns.g_TeachStep  " + GameRunningData.m_pIns.g_TeachStep) ;
					ProgressLogic() ;
				}
			}else if( GameRunningData.m_pIns.g_TeachStep == 14){
				if(Input.GetButtonDown("Fire1"))
				{
					SoundController.m_pIns.PlaySoundByName("Button_Menu");
				GameRunningData.m_pIns.g_TeachStep += 1;
					Debug.Log("更驼改沁 =:  GameRunningData.m_pIns.g_TeachStep  " + GameRunningData.m_pIns.g_TeachStep) ;
					ProgressLogic() ;
				}
				
			}else if( GameRunningData.m_pIns.g_TeachStep == 15){
				// Step 15 ends the tutorial: the step becomes 16, the stored Tutorial flag is set
				// to 0 and g_IsTutorial is cleared, so the main track in Update stops.
				if(Input.GetButtonDown("Fire1")) 
				{
					SoundController.m_pIns.PlaySoundByName("Button_Menu");
				GameRunningData.m_pIns.g_TeachStep ++ ;
					Debug.Log("更驼改沁 =:  GameRunningData.m_pIns.g_TeachStep  " + GameRunningData.m_pIns.g_TeachStep) ;
					
					
					HideTutorial() ;	
					
					PlayerPrefs.SetInt("Tutorial" , 0);
					GameRunningData.m_pIns.g_IsTutorial = false ;
					
				}
			}else if(GameRunningData.m_pIns.g_TeachStep == 16 && GameRunningData.m_pIns.m_State == UI_STATE.UI_TALENT ){
				// Step 16, on the talent screen only, ends the tutorial without changing the step.
				if(Input.GetButtonDown("Fire1")) 
				{
					SoundController.m_pIns.PlaySoundByName("Button_Menu");
					PlayerPrefs.SetInt("Tutorial" , 0);
					GameRunningData.m_pIns.g_IsTutorial = false ;
					HideTutorial() ;
					
				}
			}else if( GameRunningData.m_pIns.g_TeachStep == 17 && GameRunningData.m_pIns.m_State == UI_STATE.UI_MENU ){
				// Steps 17 and 18 respond only on the menu screen.
				if(Input.GetButtonDown("Fire1")) 
				{
					SoundController.m_pIns.PlaySoundByName("Button_Menu");
				GameRunningData.m_pIns.g_TeachStep += 1;
					Debug.Log("更驼改沁 =:  GameRunningData.m_pIns.g_TeachStep  " + GameRunningData.m_pIns.g_TeachStep) ;
					ProgressLogic() ;
				}
			}else if( GameRunningData.m_pIns.g_TeachStep == 18 && GameRunningData.m_pIns.m_State == UI_STATE.UI_MENU ){
				// Final step: stores level 2, marks the talent, magic and weapon lessons as
				// taught, sets the step to -1 so the range check in Update ignores it, and returns
				// to the menu.
				if(Input.GetButtonDown("Fire1")) 
				{
						SoundController.m_pIns.PlaySoundByName("Button_Menu");
					
					PlayerPrefs.SetInt("Level" , 2) ;
					GameRunningData.m_pIns.g_TeachStep = -1  ;
					
					GameRunningData.m_pIns.AllComplete = false ;
					
					PlayerPrefs.SetInt("Tutorial" , 0) ;
					PlayerPrefs.SetInt("TeachTalent" , 1) ;
					PlayerPrefs.SetInt("TeachMagic" , 1) ;
					PlayerPrefs.SetInt("TeachWeapon", 1);
					GameRunningData.m_pIns.g_IsTutorial = false ;
					
					HideTutorial() ;
					this.GameUIController.SendMessage("Invoke_Menu") ;
					Debug.Log(":  All Complete  !!!") ;
					
					
				}
			}
		
		
	}
	
	/// <summary>
	/// Pauses the game (timeScale 0) and shows step 4's dialog; ProgressLogic sets m_bOnlyDialog
	/// back to true for step 4. TeachUseMeatFinish resumes play.
	/// </summary>
	void TeachUseMeat(){
		ShowTutorial() ;
		Time.timeScale = 0.0f ;
		m_bOnlyDialog = false ;
		Cover5.active = false ;
		ProgressLogic();
	}
	
	/// <summary>
	/// The Finish methods for timed lessons share a pattern: only in battle, advance one step,
	/// resume at timeScale 1, restart m_SpeedTimeCounter so the next lesson counts from now, and
	/// hide. ShowTutorial followed by HideTutorial leaves the group inactive and the talent step at
	/// -1. Here step 4 becomes 5 and the pause button appears.
	/// </summary>
	void TeachUseMeatFinish(){
		
		if(GameRunningData.m_pIns.m_State != UI_STATE.UI_BATTLE)
			return ;
		
		ShowTutorial() ;
		
		m_SpeedTimeCounter = Time.time ;
		
		GameRunningData.m_pIns.g_TeachStep++ ;
		Debug.Log("更驼改沁 =:  GameRunningData.m_pIns.g_TeachStep  " + GameRunningData.m_pIns.g_TeachStep) ;
		
		Time.timeScale = 1.0f ;
		this.BattleUIManager.SendMessage("Tutorial_Battle_ShowPauseButton") ;
		
		
		m_bOnlyDialog = false ;
		HideTutorial() ;
	}
	
	
	/// <summary>
	/// Same pattern as TeachUseMeatFinish, but also shows HP and MP through
	/// Tutorial_Battle_ShowHPMP.
	/// </summary>
	void TeachSkillFinish(){
		
		if(GameRunningData.m_pIns.m_State != UI_STATE.UI_BATTLE)
			return ;
		
		ShowTutorial() ;
		
		GameRunningData.m_pIns.g_TeachStep++ ;
		Debug.Log("更驼改沁 =:  GameRunningData.m_pIns.g_TeachStep  " + GameRunningData.m_pIns.g_TeachStep) ;
		
		Time.timeScale = 1.0f ;
		m_SpeedTimeCounter = Time.time ;
		m_bOnlyDialog = false ;
		this.BattleUIManager.SendMessage("Tutorial_Battle_ShowHPMP") ;
		HideTutorial() ;
	}
	
	/// <summary>
	/// Step 5 lesson, started by Update after half of m_SpeedDeltTime: shows the game speed button
	/// and pauses.
	/// </summary>
	void StartTeachGameSpeed_01(){
		
		if(GameRunningData.m_pIns.m_State != UI_STATE.UI_BATTLE)
			return ;
		
		ShowTutorial() ;
		this.BattleUIManager.SendMessage("Tutorial_Battle_ShowGameSpeedButton") ;
		Time.timeScale = 0.0f ;
		m_bOnlyDialog = false ;
		ProgressLogic();
	}
	
	/// <summary>
	/// Advances 5 to 6 and turns GameSpeedCover on; step 6 then waits the full m_SpeedDeltTime.
	/// </summary>
	void TeachGameSpeed01Finish(){
		
		if(GameRunningData.m_pIns.m_State != UI_STATE.UI_BATTLE)
			return ;
		
		ShowTutorial() ;
		
		GameRunningData.m_pIns.g_TeachStep++ ;
		Debug.Log("更驼改沁 =:  GameRunningData.m_pIns.g_TeachStep  " + GameRunningData.m_pIns.g_TeachStep) ;
		
		Time.timeScale = 1.0f ;
		m_bOnlyDialog = false ;
		m_SpeedTimeCounter = Time.time ;
		HideTutorial() ;
		GameSpeedCover.active = true;
		
		
	}
	/// <summary>
	/// Step 6 lesson: pauses, shows the dialog and removes GameSpeedCover.
	/// </summary>
	void StartTeachGameSpeed_02(){
		
		if(GameRunningData.m_pIns.m_State != UI_STATE.UI_BATTLE)
			return ;
		
		ShowTutorial() ;
		
		Time.timeScale = 0.0f ;
		m_bOnlyDialog = false ;
		ProgressLogic();
		GameSpeedCover.active = false;
	}
	
	
	/// <summary>
	/// Advances 6 to 7 and resumes with m_bOnlyDialog left false; g_IsTutorial is set so the main
	/// track keeps running.
	/// </summary>
	void TeachGameSpeed02Finish(){
		
		if(GameRunningData.m_pIns.m_State != UI_STATE.UI_BATTLE)
			return ;
		
		ShowTutorial() ;
		
		GameRunningData.m_pIns.g_TeachStep++ ;
		Debug.Log("更驼改沁 =:  GameRunningData.m_pIns.g_TeachStep  " + GameRunningData.m_pIns.g_TeachStep) ;
		
		Time.timeScale = 1.0f ;
		
		m_bOnlyDialog = true ;
		m_TimeCounter = Time.time ;
		
		m_SpeedTimeCounter = Time.time ;
		Debug.Log(":  m_SpeedTimeCounter  " + m_SpeedTimeCounter);
		m_bOnlyDialog = false ;
		HideTutorial() ;
		
		GameRunningData.m_pIns.g_IsTutorial = true;
		
	}
	
	
	/// <summary>
	/// If still in battle, pauses and shows the current step's dialog.
	/// </summary>
	void StartTeachSkill(){
		
		if(GameRunningData.m_pIns.m_State != UI_STATE.UI_BATTLE)
			return ;
		
		ShowTutorial() ;
		Time.timeScale = 0.0f ;
		m_bOnlyDialog = false ;
		ProgressLogic();
		
		
	}
	
	/// <summary>
	/// Main-track display routine: clears both arrows, picks the background from m_IsShowUpBG,
	/// restarts m_TimeCounter, hides every dialog, shows the one for g_TeachStep, then sets
	/// m_bOnlyDialog. The step must be a valid index into both arrays.
	/// </summary>
	void ProgressLogic(){
		
		Debug.Log(":  ProgressLogic  " ) ;
		Debug.Log("更驼改沁 =:  GameRunningData.m_pIns.g_TeachStep  " + GameRunningData.m_pIns.g_TeachStep) ;
		
		
		Dialog_Next.active = false ; 
		Dialog_Next_Down.active = false ; 
		Babbie.SetActiveRecursively(true); 
		BabbieName.active = true ;
		
		
		
		if( m_IsShowUpBG[GameRunningData.m_pIns.g_TeachStep] ){
			Dialog_BG.active = true ;
			Dialog_BG_Down.active = false ;
		}else{
			Dialog_BG.active = false ;
			Dialog_BG_Down.active = true ;
		}
			
		
		m_TimeCounter = Time.time ;
		
		
		for( int index = 0 ; index < DialogArray.Length ; index++ ){
			if( DialogArray[index] != null){
				DialogArray[index].SetActiveRecursively(false); 
			}
		}
		
		if( DialogArray[GameRunningData.m_pIns.g_TeachStep] != null){
			DialogArray[GameRunningData.m_pIns.g_TeachStep].SetActiveRecursively(true) ;
		}
		
		
            // Steps 5 and 6 need no reading delay; steps 9 and 15 are not listed, so they keep the
            // previous m_bOnlyDialog value.
            if( GameRunningData.m_pIns.g_TeachStep == 0){
			
			m_bOnlyDialog = true ;
			
			
		}else if( GameRunningData.m_pIns.g_TeachStep == 1){ 
			
			m_bOnlyDialog = true ;
			
			
		}
		else if( GameRunningData.m_pIns.g_TeachStep == 2){  
			m_bOnlyDialog = true ;
			
			
			
		}else if( GameRunningData.m_pIns.g_TeachStep == 3){ 
			
				m_bOnlyDialog = true ;
			
			
			
		}else if( GameRunningData.m_pIns.g_TeachStep == 4){
			m_bOnlyDialog = true ;
			
			
		}else if( GameRunningData.m_pIns.g_TeachStep == 5 ){
			
			m_bOnlyDialog = false ;
		}else if( GameRunningData.m_pIns.g_TeachStep == 6 ){
			m_bOnlyDialog = false ;
		}else if( GameRunningData.m_pIns.g_TeachStep == 7 ){
			m_bOnlyDialog = true ;
		}else if( GameRunningData.m_pIns.g_TeachStep == 8 ){
			m_bOnlyDialog = true ;
		}else if( GameRunningData.m_pIns.g_TeachStep == 10 ){
			m_bOnlyDialog = true ;
		}else if( GameRunningData.m_pIns.g_TeachStep == 11 ){
			
			m_bOnlyDialog = true ;
			
		}else if( GameRunningData.m_pIns.g_TeachStep == 12 ){
			
			m_bOnlyDialog = true ;
		}else if( GameRunningData.m_pIns.g_TeachStep == 13 ){
			
			m_bOnlyDialog = true ;
			
		}else if( GameRunningData.m_pIns.g_TeachStep == 14 ){
	
			
			m_bOnlyDialog = true ;
			
		}else if( GameRunningData.m_pIns.g_TeachStep == 16 ){
			
				m_bOnlyDialog = true ;
			
			
		}else if( GameRunningData.m_pIns.g_TeachStep == 17 ){
			
			m_bOnlyDialog = true;
			
		}else if( GameRunningData.m_pIns.g_TeachStep == 18 ){
			
			m_bOnlyDialog = true;
			
		}
		
	}
	
	/// <summary>
	/// While the tutorial runs, advances the main step after name entry and shows the next dialog;
	/// this is how step 12 moves on.
	/// </summary>
	void FinishInputName(){
		
		if(GameRunningData.m_pIns.g_IsTutorial){
			
			GameRunningData.m_pIns.g_TeachStep ++ ;
			Debug.Log("更驼改沁 =:  GameRunningData.m_pIns.g_TeachStep  " + GameRunningData.m_pIns.g_TeachStep) ;
			
			
			
			ProgressLogic();
		}
		
		
	}
	
	
	void FreshUI(){
			
	}
	
	
	void OnGUI(){ 
		
	}
	
	void TouchScreen(){
		
	}
	
	public void Invoke_BackMain(){
		
	}
	
	public void Invoke_BackToLogo(){
		
		
	}
	
	public void Invoke_QuitGame(){
		
	}
	public void Invoke_EnterStatus(){
		
	}
	
	
	/// <summary>
	/// Sets up the teaching fight: saves current coins, resets the cast sequence, writes fixed
	/// stats into the shared data, swaps in the teaching bow, asks the enemy manager for the
	/// teaching enemy, and starts the cast timer so the first cast comes SpellSKillTimeRate later.
	/// </summary>
	void CreateTechEnemy(){
		
		Debug.Log(":  CreateTechEnemy  ");
		PlayerPrefs.SetInt("Coins" , GameRunningData.m_pIns.m_GlobleCoins);
		CreateSkillType = 0;
		GameRunningData.m_pIns.TalentHP = 500 ;
		GameRunningData.m_pIns.WeaponRate = 0.2f ;
		
		GameRunningData.m_pIns.CriticalRate = 50 ;
		
		GameRunningData.m_pIns.JiTuiTime = 0.1f ;
		
		GameRunningData.m_pIns.MultiArrowDamage = 100 ;
		
		this.BowManager.SendMessage("RemoveBow") ;
		this.BowManager.SendMessage("CreateTechBow") ;
		
		this.EnemyManager.SendMessage("GetTeachEnemyInfo") ;
		SkillCounter = Time.time ;
		
	}
	
	/// <summary>
	/// Ends the teaching fight: resumes, stops demo casts by parking SkillCounter, shows the
	/// current step's dialog with the reading delay, then sets the current stage to 2.
	/// </summary>
	void FinishTechEnemy(){
				
		ShowTutorial() ;
		
		
		
		Time.timeScale = 1.0f ;
		m_bOnlyDialog = true ;
		m_TimeCounter = Time.time ;
		SkillCounter = Time.time + 999999 ;
		
		
			
		Debug.Log(":  StartTeachEnemy_01 " + GameRunningData.m_pIns.g_TeachStep ) ;
		m_bOnlyDialog = true ;
		
		ProgressLogic() ;
		GameRunningData.m_pIns.m_CurrentStage = 2 ;
		
		
		
	}
	
	/// <summary>
	/// Starts the teaching enemy stage: plays music index 3, hides battle UI, resumes, parks
	/// m_SpeedTimeCounter so the timed lessons cannot fire, shows the dialog, sets stage 500 and
	/// resets the enemy manager.
	/// </summary>
	void StartTeachEnemy_01(){
		
		ShowTutorial() ;
		MusicController.m_pIns.PlayMusicByIndex(3 , true) ;
		
		this.BattleUIManager.SendMessage("TechEnemyBattleHideUI") ;
		
		
		Time.timeScale = 1.0f ;
		
		m_TimeCounter = Time.time ;
		m_SpeedTimeCounter = Time.time + 999999 ;
		
		m_bOnlyDialog = true ;
		
		ProgressLogic() ;
		
		GameRunningData.m_pIns.m_CurrentStage = 500;
		this.EnemyManager.SendMessage("ResetLogic") ;
	}
	
	
	/// <summary>
	/// Runs on the first demo cast: slows the game to 0.6 instead of pausing while the dialog
	/// shows, so the scaled clock and the cast loop keep running.
	/// </summary>
	void BabbieSpellMagic(){
		
		ShowTutorial();
		
		Time.timeScale = 0.6f;
		
		m_bOnlyDialog = true ;
		
		ProgressLogic() ;
	}
	
	/// <summary>
	/// Talent track, using the same read-then-click scheme with the talent arrays. Each frame it
	/// first hides all main-track dialogs so they cannot show over the talent ones.
	/// </summary>
	void TalentTutorial() { 
		
		
		if( GameRunningData.m_pIns.m_State != UI_STATE.UI_TALENT )
			return ;
	
		
		if( GameRunningData.m_pIns.g_TeachStep_Talent < 0  ) return ;
		 
		
		
		for( int index = 0 ; index < DialogArray.Length ; index++ ){
			if( DialogArray[index] != null ){
				DialogArray[index].SetActive(false) ; 
			}
		}
		
		
		if( m_bOnlyDialog ){
			if( Time.time > (m_TimeCounter+m_NextShowTime) ){
				
				
				// Every talent step reached needs an entry here, since it is read without a null
				// check.
				if( TalentTutorialDialogArray[GameRunningData.m_pIns.g_TeachStep_Talent].active  ){
					
					
					
					if( m_IsShowUpBG_Talent[GameRunningData.m_pIns.g_TeachStep_Talent] ){
						Dialog_Next.active = true ;
						Dialog_Next_Down.active = false ;
					}else{
						Dialog_Next.active = false ;
						Dialog_Next_Down.active = true ;
					}
				}
				
			}
		}
		
		
		
		if( m_IsShowUpBG_Talent[GameRunningData.m_pIns.g_TeachStep_Talent] ){
			if( m_bOnlyDialog == true && Dialog_Next.active == false )
				return ;
		}else
			if( m_bOnlyDialog == true && Dialog_Next_Down.active == false )
				return   ;
		
		
		
		// Clicks advance talent steps 0, 3 and 5, each to the next step with m_bOnlyDialog false.
		// Steps 1 and 2 have no click branch; FinishUpgradeTalent increments the step instead.
		if( GameRunningData.m_pIns.g_TeachStep_Talent == 0 ){
			if(Input.GetButtonDown("Fire1")){
				SoundController.m_pIns.PlaySoundByName("Button_Menu");
				Debug.Log(":  GameRunningData.m_pIns.g_TeachStep  " + GameRunningData.m_pIns.g_TeachStep_Talent) ;
				GameRunningData.m_pIns.g_TeachStep_Talent++ ;
				
				m_bOnlyDialog = false ;
				ProgressLogic_Talent() ;
				this.TalentManager.SendMessage("TeachTalentUI") ;
				
			}
		
		}
		
		if( GameRunningData.m_pIns.g_TeachStep_Talent == 3 ){
			if(Input.GetButtonDown("Fire1")){
				SoundController.m_pIns.PlaySoundByName("Button_Menu");
				Debug.Log(":  GameRunningData.m_pIns.g_TeachStep  " + GameRunningData.m_pIns.g_TeachStep_Talent) ;
				GameRunningData.m_pIns.g_TeachStep_Talent++ ;
				
				m_bOnlyDialog = false ;
				ProgressLogic_Talent() ;
				
				this.TalentManager.SendMessage("TeachMagicUI") ;
				
			}
		
		}
		
		if( GameRunningData.m_pIns.g_TeachStep_Talent == 5 ){
			if(Input.GetButtonDown("Fire1")){
				Debug.Log(":  GameRunningData.m_pIns.g_TeachStep_Talent  " + GameRunningData.m_pIns.g_TeachStep_Talent) ;
				SoundController.m_pIns.PlaySoundByName("Button_Menu");
				
				m_bOnlyDialog = false ;
				GameRunningData.m_pIns.g_TeachStep_Talent++ ;
				ProgressLogic_Talent() ; 
				
			}
		
		}
		
		
		
	}
	
	
	/// <summary>
	/// Starts the talent lesson at talent step 0. Stored coins under 500 are raised past 500 in
	/// hundreds: 120 coins gain (380/100)*100+100 = 400 to reach 520, and 0 coins reach 600.
	/// </summary>
	void StartTeachTalent(){
		
		ShowTutorial() ;
		
		GameRunningData.m_pIns.g_TeachStep_Talent = 0  ;
		Debug.Log(":   GameRunningData.m_pIns.g_TeachStep_Talent &&&&&&&& " + GameRunningData.m_pIns.g_TeachStep_Talent) ;
		m_TimeCounter = Time.time ;
		m_bOnlyDialog = true;
		
		int _CurrentCoins = PlayerPrefs.GetInt("Coins");
		if(_CurrentCoins < 500){
			_CurrentCoins += (500 -_CurrentCoins)/100 * 100 + 100;
			PlayerPrefs.SetInt("Coins" , _CurrentCoins);
		}
		this.TalentManager.SendMessage("InitUI") ;
		
		this.TalentManager.SendMessage("TeachTalentUI") ;
		
		ProgressLogic_Talent();
		
	}
	void StartTeachMagic(){
		
		ShowTutorial() ;
		GameRunningData.m_pIns.g_TeachStep_Talent = 3  ;
		m_TimeCounter = Time.time ;
		m_bOnlyDialog = true;
		
		// Below 10 gems, 10 are added to the stored amount rather than topping up to 10: 3 gems
		// become 13.
		int _CurrentGems = PlayerPrefs.GetInt("Gems");
		if(_CurrentGems < 10){
			_CurrentGems = 10 ;
			PlayerPrefs.SetInt("Gems" , PlayerPrefs.GetInt("Gems") + _CurrentGems );
		}
		
		this.TalentManager.SendMessage("InitUI") ;
		
		this.TalentManager.SendMessage("TeachMagicUI") ;
		
		ProgressLogic_Talent();
	}
	
	/// <summary>
	/// Starts the weapon lesson at talent step 5 after switching the talent screen to its second
	/// tab.
	/// </summary>
	void StartTeachWeapon(){
			
		ShowTutorial() ;
		GameRunningData.m_pIns.g_TeachStep_Talent = 5  ;
		m_TimeCounter = Time.time ;
		m_bOnlyDialog = true;
		
		
		this.TalentManager.SendMessage("ShowTab_02") ;
		this.TalentManager.SendMessage("TeachWeaponUI") ;
		ProgressLogic_Talent();
		
	}
	
	/// <summary>
	/// Advances the talent step by one and shows its dialog with no reading delay.
	/// </summary>
	void FinishUpgradeTalent(){
		
		ShowTutorial() ;
		
		
		GameRunningData.m_pIns.g_TeachStep_Talent ++ ;
		
		m_bOnlyDialog = false ;
		ProgressLogic_Talent();
	}
	
	/// <summary>
	/// Ends the magic lesson, hides the tutorial and stores TeachMagic as done; FinishWeapon and
	/// StartShop end their lessons the same way.
	/// </summary>
	void FinishUpgradeMagic(){
		
			ShowTutorial() ;
			
			m_bOnlyDialog = false ;
			GameRunningData.m_pIns.g_TeachStep_Talent = -1 ;
			HideTutorial() ;
		
			PlayerPrefs.SetInt("TeachMagic" , 1) ;
	}
	
	void FinishWeapon(){
			ShowTutorial() ;
			
			m_bOnlyDialog = false ;
			HideTutorial() ;
		
			PlayerPrefs.SetInt("TeachWeapon" , 1) ;
	}
	void StartShop(){
		
			ShowTutorial() ;
			GameRunningData.m_pIns.g_TeachStep_Talent   = -1  ;
			HideTutorial() ;
		
			PlayerPrefs.SetInt("TeachTalent" , 1) ;
	}
	
	
	
	/// <summary>
	/// Talent counterpart of ProgressLogic; it toggles only talent dialogs and leaves the main ones
	/// to TalentTutorial's per-frame hiding.
	/// </summary>
	void ProgressLogic_Talent(){
		
		Debug.Log(":  ProgressLogic Talent " ) ;
		Debug.Log("更驼改沁 =:  GameRunningData.m_pIns.g_TeachStep_Talent  " + GameRunningData.m_pIns.g_TeachStep_Talent) ;
		
		
		Dialog_Next.active = false ; 
		Dialog_Next_Down.active = false ; 
		Babbie.SetActiveRecursively(true); 
		BabbieName.active = true ;
		
		
		
		if( m_IsShowUpBG_Talent[GameRunningData.m_pIns.g_TeachStep_Talent] ){
			Dialog_BG.active = true ;
			Dialog_BG_Down.active = false ;
		}else{
			Dialog_BG.active = false ;
			Dialog_BG_Down.active = true ;
		}
			
		
		m_TimeCounter = Time.time ;
		
		
		if( TalentTutorialDialogArray[GameRunningData.m_pIns.g_TeachStep_Talent] != null ){
			TalentTutorialDialogArray[GameRunningData.m_pIns.g_TeachStep_Talent].SetActiveRecursively(true) ;
		}
	
		for( int index  = 0 ; index < TalentTutorialDialogArray.Length ; index++ ){
			if( GameRunningData.m_pIns.g_TeachStep_Talent  != index ){
				if( TalentTutorialDialogArray[index] != null){
					TalentTutorialDialogArray[index].SetActiveRecursively(false)  ;
				}
			}
		}
		
		
		if( TalentTutorialDialogArray[GameRunningData.m_pIns.g_TeachStep_Talent] != null ){
			TalentTutorialDialogArray[GameRunningData.m_pIns.g_TeachStep_Talent].SetActiveRecursively(true) ;
		}
	
		
	}
	
}
