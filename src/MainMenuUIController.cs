/*
 * Handles the main menu's buttons: music and sound toggles, panel switches through UIPanelManager,
 * legal pages and quitting. The menu starts out waiting for a touch; the first Fire1 press in
 * OnGUI brings in the main panel and ends the wait, and Invoke_BackToLogo re-arms it. Settings,
 * avatar and tree objects are shown or hidden to suit each panel.
 */
using EasyMotion2D;
using UnityEngine;

public class MainMenuUIController : MonoBehaviour
{
	public UIPanelManager m_pUIPanelManager;

	public GameObject m_Loading;

	public GameObject m_TouchScreen;

	public GameObject AvatarObj;

	private SpriteAnimation AvatarAnimation;

	private SpriteRenderer AvatarRenderer;

	public UIStateToggleBtn m_MusicBtn;

	public UIStateToggleBtn m_SoundBtn;

	public GameObject m_SettingsPanel;

	public GameObject m_Avatar;

	public GameObject m_BackTree;

	private bool WaitTouch;

	private void Start()
	{
		WaitTouch = true;
	}

	private void Update()
	{
	}

	public void Invoke_Option()
	{
		if (m_MusicBtn != null)
		{
			// The toggle index is inverted: music on gives state 0 and music off gives state 1,
			// and the sound button below works the same way.
			int musicState = !GameRunningData.m_pIns.m_bMusicOn ? 1 : 0;
			m_MusicBtn.SetToggleState(musicState);
		}
		if (m_SoundBtn != null)
		{
			int soundState = !GameRunningData.m_pIns.m_bSoundOn ? 1 : 0;
			m_SoundBtn.SetToggleState(soundState);
		}
		OpenPanel("OptionPanel");
	}

	public void Invoke_Resume()
	{
		OpenPanel("MainPanel");
	}

	public void Invoke_Music()
	{
		GameRunningData.m_pIns.ChangeMusic(!GameRunningData.m_pIns.m_bMusicOn);
	}

	public void Invoke_Sound()
	{
		GameRunningData.m_pIns.ChangeSound(!GameRunningData.m_pIns.m_bSoundOn);
	}

	private void OpenPanel(string panelName)
	{
		m_pUIPanelManager.BringIn(panelName);
	}

	public void Invoke_Start()
	{
	}

	public void Invoke_Shop()
	{
	}

	public void Invoke_BackToLogo()
	{
		WaitTouch = true;
		m_TouchScreen.active = true;
		m_pUIPanelManager.BringIn("LogoPanel");
	}

	public void Invoke_Survive()
	{
		// The Loading scene is loaded synchronously, with "Game" stored as the scene to load next.
		GameRunningData.m_pIns.NextScene = "Game";
		Application.LoadLevel("Loading");
		m_Loading.active = true;
		m_pUIPanelManager.Dismiss();
	}

	public void Invoke_OptionPanel()
	{
		m_Avatar.active = true;
		m_BackTree.active = true;
		m_pUIPanelManager.BringIn("OptionPanel");
	}

	public void Invoke_BackMain()
	{
		m_TouchScreen.active = false;
		m_pUIPanelManager.BringIn("MainPanel");
	}

	public void Invoke_QuitGame()
	{
		m_pUIPanelManager.Dismiss();
		Application.Quit();
	}

	public void Invoke_About()
	{
		// The avatar, tree and settings panel are hidden behind the About panel and shown again by
		// Invoke_OptionPanel.
		m_Avatar.active = false;
		m_BackTree.active = false;
		m_pUIPanelManager.BringIn("AboutPanel");
		m_SettingsPanel.active = false;
		m_SettingsPanel.SetActiveRecursively(false);
	}

	public void Invoke_Credit()
	{
		m_Avatar.active = false;
		m_BackTree.active = false;
		m_pUIPanelManager.BringIn("CreditPanel");
		m_SettingsPanel.active = false;
		m_SettingsPanel.SetActiveRecursively(false);
	}

	public void Invoke_Setting()
	{
		// The settings panel is flipped and the same value is applied to all its children.
		m_SettingsPanel.active = !m_SettingsPanel.active;
		m_SettingsPanel.SetActiveRecursively(m_SettingsPanel.active);
	}

	public void Invoke_EulaAction()
	{
		Debug.Log("Invoke_EulaAction");
		// Each of these three actions opens a fixed legal page in the system browser.
		Application.OpenURL("http://legal.example/legalapp/mobileeula/US/en/GM/");
	}

	public void Invoke_PrivacyAction()
	{
		Debug.Log("Invoke_PrivacyAction");
		Application.OpenURL("http://legal.example/legalapp/WEBPRIVACY/US/en/PC/");
	}

	public void Invoke_TermsAction()
	{
		Debug.Log("Invoke_TermsAction");
		Application.OpenURL("http://legal.example/legalapp/WEBTERMS/US/en/PC/");
	}

	private void OnGUI()
	{
		// The first tap leaves the touch screen waiting state; later taps are ignored until
		// Invoke_BackToLogo.
		if (WaitTouch && Input.GetButtonDown("Fire1"))
		{
			TouchScreen();
		}
	}

	private void TouchScreen()
	{
		Invoke_BackMain();
		WaitTouch = false;
	}
}
