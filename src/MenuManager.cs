/*
 * Runs the title screen's flow between a touch-to-start logo, the main panel and overlay groups
 * for options, credits and quit confirmation, switching panels through m_pUIPanelManager.BringIn
 * by name and toggling GameObjects directly. WaitTouch ties the pieces together: ShowMenu sets it,
 * TouchScreen clears it, and Update and OnGUI read it to decide whether a key or click should
 * leave the logo. Start registers this GameObject with TapjoyManager, and the Callback_ methods
 * return to the main panel after the Tapjoy overlays. Invoke_Start either resets saved progress
 * for a tutorial run or hands off to the status screen, then hides the menu.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {
	
	public GameObject GameUIController;
	
	public UIPanelManager m_pUIPanelManager;
	
	public GameObject 	m_ComfirmGroup;
	public GameObject 	m_CreditsRoot;
	public GameObject 	m_CreditsBG;
	public GameObject 	m_CreditsBack;
	public GameObject 	m_TouchScreen;
	
	public GameObject m_BackGround;
	public GameObject m_LogoPanel;
	public GameObject m_MainPanel;
	
	/// <summary>
	/// True while the logo screen waits for a first touch; it gates OnGUI's click handling and
	/// makes Escape go to the main panel instead of the quit prompt.
	/// </summary>
	private bool WaitTouch;
	
	public GameObject 	m_OptionGroup;
	
	public UIStateToggleBtn m_MusicOff;
	public UIStateToggleBtn m_MusicOn;
	public UIStateToggleBtn m_SoundOff;
	public UIStateToggleBtn m_SoundOn;
	
	public GameObject m_MusicOff_Cover;
	public GameObject m_MusicOn_Cover;
	public GameObject m_SoundOff_Cover;
	public GameObject m_SoundOn_Cover;

	//------Background
	//Background Roll
	public GameObject[] m_BG_Group;
	
	/// <summary>
	/// Set once Invoke_Yes has called Application.Quit, so further Yes presses do not call it
	/// again.
	/// </summary>
	private bool Quiting;

	void Awake()
	{
		// PGAdvertise may not exist yet, so the rect is computed only when an instance is present.
		if(PGAdvertise.sharedInstance != null)
			PGAdvertise.sharedInstance.ComputeRect();
	}
	
	
	void Start () {
		Quiting = false;
		WaitTouch = true;
		// Inject Main game controller reference into TapjoyManager
    	TapjoyManager.m_pIns.m_GameUIController = this.gameObject;
	}
	//=====================================
    //    Function : EventLoop
    //=====================================

	private void Invoke_OptionBack()
	{
		SoundController.m_pIns.PlaySoundByName("Button_Menu");
		ShowMenu();
	}
	
	private void Invoke_MusicOn()
	{
		SoundController.m_pIns.PlaySoundByName("Button_Menu");
		AudioManager.m_pIns.SetMute(false);
		// FreshCover reads the mute flags from GameRunningData, so the covers show the new state
		// only as far as SetMute keeps those flags current.
		FreshCover();
	}
	private void Invoke_MusicOff()
	{
		SoundController.m_pIns.PlaySoundByName("Button_Menu");
		AudioManager.m_pIns.SetMute(true);
		FreshCover();
	}
	private void Invoke_SoundOn()
	{
		SoundController.m_pIns.PlaySoundByName("Button_Menu");
		SoundController.m_pIns.SetMute(false);
		FreshCover();
	}
	private void Invoke_SoundOff()
	{
		// Unlike the other toggles, no button sound is played before muting.
		SoundController.m_pIns.SetMute(true);
		FreshCover();
	}
	//============user Event	
	private void ShowMenu()
	{
		// Returns to the logo state: each overlay group is closed, the touch screen is re-armed
		// and WaitTouch is set again, so the next click or Escape leads back to the main panel.
		m_ComfirmGroup.SetActive(false);
		m_CreditsRoot.SetActive(false);
		m_CreditsBG.active=false;
		m_CreditsBack.active=false;
		m_OptionGroup.SetActiveRecursively(false);
		
		m_TouchScreen.active = true;
		WaitTouch = true;
		
		m_pUIPanelManager.BringIn("LogoPanel");
		
		m_BackGround.SetActiveRecursively(true);
		m_LogoPanel.SetActive(true);
		
		// StartRoll sends StartRoll to each entry of m_BG_Group; an empty array sends nothing.
		StartRoll();
	}
	
	private void ReTeach()
	{
		// Setting Tutorial to 1 makes the next Invoke_Start take its reset branch, which starts
		// again from level 1 with starting coins and gems.
		PlayerPrefs.SetInt("Tutorial",1);
		GameRunningData.m_pIns.g_TeachStep = -1;
		PlayerPrefs.SetInt("Level",1);
	}
	
	private void HideMenu()
	{
		m_BackGround.SetActiveRecursively(false);
		m_pUIPanelManager.BringIn("PanelTemple");
	}
	
	//=====================================
	
	void ProgressLogic()
	{
		
	}
	
	void FreshUI()
	{
		
	}
	
	void Update()
	{
		if(GameRunningData.m_pIns.gLoading)
			return;
		
		// Escape or Q is ignored while loading, during the tutorial and in the UI_STATUS state;
		// otherwise it backs out one layer: credits close to the main panel, options or the logo
		// go to the main panel, and from the main panel it opens the quit confirmation.
		if( ( Input.GetKeyDown(KeyCode.Escape ) || Input.GetKeyDown("q")) && !GameRunningData.m_pIns.g_IsTutorial && (GameRunningData.m_pIns.m_State != UI_STATE.UI_STATUS) )
		{
			if(m_CreditsRoot.activeSelf)
			{
				Invoke_CreditsBack();
			}
			else
			if(m_OptionGroup.activeSelf || WaitTouch)
			{
				TouchScreen();
			}
			else
			Invoke_QuitGame();
		}
	}
	
	void OnGUI()
	{
		// OnGUI can run several times in one frame while GetButtonDown stays true for that frame;
		// TouchScreen clears WaitTouch, so the first pass acts and later passes do nothing. Teach
		// steps 17 and 18 are excluded from this click.
		if( WaitTouch && (GameRunningData.m_pIns.m_State != UI_STATE.UI_STATUS) && Input.GetButtonDown("Fire1") && GameRunningData.m_pIns.g_TeachStep != 17 && GameRunningData.m_pIns.g_TeachStep != 18)
		{			
			
			if(PGAdvertise.sharedInstance.IsShowing())
				return;
			
			TouchScreen();
		}
	}
	
	//----------------button event call
	private void TouchScreen()
	{
		SoundController.m_pIns.PlaySoundByName("Button_Menu");
		Invoke_BackMain();
		// Cleared after Invoke_BackMain so the logo stays left until ShowMenu sets it again.
		WaitTouch = false;
	}
	
	public void Invoke_BackMain()
	{
		// Does not touch WaitTouch; callers leaving the logo screen rely on TouchScreen for that.
		m_TouchScreen.active = false;
		m_pUIPanelManager.BringIn("MainPanel");
		
		m_OptionGroup.SetActiveRecursively(false);
	}
	//--------------
	
	public void Invoke_Option() 
	{
		// Ignored while an advertisement is showing, as with Invoke_QuitGame and the logo click.
		if(PGAdvertise.sharedInstance.IsShowing())
			return;
		
		SoundController.m_pIns.PlaySoundByName("Button_Menu");
		m_OptionGroup.SetActiveRecursively(true);
		
		FreshCover();
	}
	
	
	void FreshCover()
	{
		// Each pair of covers is kept opposite, so exactly one of the on/off covers is active for
		// music and one for sound.
		if(GameRunningData.m_pIns.bMusicMute)
		{
			m_MusicOff_Cover.active = true;
			m_MusicOn_Cover.active = false;
		}
		else
		{
			m_MusicOff_Cover.active = false;
			m_MusicOn_Cover.active = true;
		}
		
		if(GameRunningData.m_pIns.bSoundMute)
		{
			m_SoundOff_Cover.active = true;
			m_SoundOn_Cover.active = false;
		}
		else
		{
			m_SoundOff_Cover.active = false;
			m_SoundOn_Cover.active = true;
		}
	}
	
	public void Invoke_QuitGame() 
	{
		
		if(PGAdvertise.sharedInstance.IsShowing())
			return;
		
		SoundController.m_pIns.PlaySoundByName("Button_Menu");
		ShowComfirm();
	}
	
	
	public void Invoke_Start()
	{
		Debug.Log(":   Invoke_Start ");
		
		SoundController.m_pIns.PlaySoundByName("Button_Menu");
		m_pUIPanelManager.BringIn("PanelTemple");
		
		// PlayerPrefs.GetInt returns 0 for a missing key, so only a stored Tutorial value of 1
		// takes the reset branch; anything else goes to the status screen.
		if(PlayerPrefs.GetInt("Tutorial")  == 1)
		{
			PlayerPrefs.SetInt("Level",1);
			// Coins are reset to 150, then banked Tapjoy coins are added and zeroed so they are
			// not counted twice; with 40 earned coins the saved total becomes 190.
			PlayerPrefs.SetInt("Coins",150);
			PlayerPrefs.SetInt("Coins",PlayerPrefs.GetInt("Coins") + PlayerPrefs.GetInt("TapjoyEarnedCoins") );
			PlayerPrefs.SetInt("TapjoyEarnedCoins" , 0);
			
			PlayerPrefs.SetInt("Gems",2);
			PlayerPrefs.SetInt("PlayerLevel",1);
			GameRunningData.m_pIns.m_CurrentStage = 1;
			
			GameUIController.SendMessage("TalentPlay");
			GameRunningData.m_pIns.g_IsTutorial = true;
			GameRunningData.m_pIns.g_TeachStep = 0;
			
			// Fixed starting combat values for the tutorial run, not read from saved data.
			GameRunningData.m_pIns.TalentHP = 100;
			GameRunningData.m_pIns.WeaponAP = 31;
			GameRunningData.m_pIns.WeaponRate = 0.46f;
			GameRunningData.m_pIns.CriticalRate = 0;
			GameRunningData.m_pIns.JiTuiTime = 0;
			GameRunningData.m_pIns.MultiArrowDamage = 100;
			
			PlayerPrefs.SetInt("TeachTalent" , 0);
			PlayerPrefs.SetInt("TeachMagic" , 0);
			PlayerPrefs.SetInt("TeachWeapon" , 0);
		}
		else
			GameUIController.SendMessage("Menu2Status");
		
		// Runs for both branches, hiding the background and bringing in PanelTemple.
		HideMenu();
	}
	
	private void StopRoll()
	{
		for(int i =0;i<m_BG_Group.Length;i++)
			m_BG_Group[i].SendMessage("StopRoll");
	}
	
	private void StartRoll()
	{
		for(int i =0;i<m_BG_Group.Length;i++)
			m_BG_Group[i].SendMessage("StartRoll");
	}
	
	
	private void ShowBackground()
	{
		m_BackGround.SetActiveRecursively(true);
	}
	
	private void HideBackground()
	{
		m_BackGround.SetActiveRecursively(false);
	}
	
	
	
	
	
	private void Invoke_CreditsBack() 
	{
		m_CreditsRoot.SetActive(false);
		m_CreditsBG.active = false;
		m_CreditsBack.active = false;
		
		SoundController.m_pIns.PlaySoundByName("Button_Menu");
		TouchScreen();
	}
	
	private void Invoke_CreditsShow()
	{
		SoundController.m_pIns.PlaySoundByName("Button_Menu");
		ShowCredits();
	}
	
	private void ShowCredits()
	{
		m_CreditsRoot.SetActive(true);
		m_CreditsBG.active = true;
		m_CreditsBack.active = true;
	}
	
	private void Invoke_Yes()
	{
		if(!Quiting)
		{	
			Quiting = true;
			Application.Quit();
		}
			
	}
	
	private void Invoke_No()
	{
		m_ComfirmGroup.SetActiveRecursively(false);
		SoundController.m_pIns.PlaySoundByName("Button_Menu");
		Invoke_BackMain();
	}
	
	//=======showpanel
	private void ShowComfirm()
	{
		// PanelTemple is brought in before the overlay group is shown, the same step used to move
		// the main menu aside for the offerwall and the Tapjoy reward.
		m_pUIPanelManager.BringIn("PanelTemple");
		m_ComfirmGroup.SetActiveRecursively(true);
	}
	
	
	
	//======================TapJoy  Offerwall
	void Invoke_OpenOfferwall( ) {
		if(GameRunningData.m_pIns.gLoading)
			return;
		
		TapjoyManager.m_pIns.OpenOfferwall();
		// hide main game UI
		m_pUIPanelManager.BringIn("PanelTemple");
	}
	// Called by TapjoyTipGroup OK button.
	public void Callback_TapjoyTipGroup_OK() {		
		SoundController.m_pIns.PlaySoundByName("Button_Menu");
		Invoke_BackMain();
	}
	// Called when Tapjoy earns points
	public void Callback_TapjoyRewardCoins() {
		// Show "You have achived .. reward" UI control
		m_pUIPanelManager.BringIn("PanelTemple");
	}
	// Called by TapjoyRewardGroup OK button.
	public void Callback_TapjoyRewardGroup_OK() {
		// Close "You have achived .. reward" UI control and return to main menu.
		SoundController.m_pIns.PlaySoundByName("Button_Menu");
		Invoke_BackMain();
	}
}
