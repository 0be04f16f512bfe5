/*
 * Drives one talent entry's display through message-style calls. They toggle a halo, a gray
 * background, a lock group, an E marker and the talent name, each touched only when assigned. The
 * level label combines two levels that are set separately.
 */
using UnityEngine;

public class TalentUnit : MonoBehaviour {

	public GameObject m_Halo;

	public GameObject m_grayBackground;

	public SpriteText m_Level;

	public GameObject E;

	public GameObject LockGruop;

	public GameObject m_TalentName;

	private int Level_A;

	private int Level_B;

	/// <summary>
	/// Also hides the lock group recursively and shows the name; the matching Show method does not
	/// re-enable the lock, which ShowLock does.
	/// </summary>
	void HideGrayBackground()
	{
		if ( m_grayBackground!=null ) {
			m_grayBackground.active = false;	
		}
		if ( LockGruop!=null ) {
			LockGruop.SetActiveRecursively(false);
		}
		// 显示天赋名字
		if ( m_TalentName!=null ) {
			m_TalentName.active = true;
		}
	}
	
	void ShowLock()
	{
		if ( LockGruop != null ) {
			LockGruop.SetActiveRecursively(true);	
		}
	}
	
	void ShowGrayBackground()
	{
		if ( m_grayBackground!=null ) {
			m_grayBackground.active = true;	
		}
		// 隐藏天赋名字
		if ( m_TalentName!=null ) {
			m_TalentName.active = false;
		}
	}
	
	void ShowHalo()
	{
		if ( m_Halo != null ) {
			m_Halo.active = true;	
		}
	}
	
	void HideHalo()
	{
		if ( m_Halo != null ) {
			m_Halo.active = false;	
		}
	}
	
	/// <summary>
	/// Examples: (0,0) shows nothing, (0,3) shows "Lv. 3", (2,0) shows "Lv. 2", and (2,3) shows
	/// "Lv. 2+3".
	/// </summary>
	void FreshLevel( int A , int B ) 
	{
		if ( A==0 )	{
			if ( B==0 ) {
				m_Level.Text = string.Empty;
			} else {
				m_Level.Text = "Lv. "+ B;
			}
		} else {
			if ( B==0 ) {
				m_Level.Text = "Lv. " + A + string.Empty;
			} else {
				m_Level.Text = "Lv. " + A +"+"+ B ;
			}
		}
	}
	// Update UI
	void FreshLevel_A( int Level )
	{
		// Each setter stores its own level and redraws with the other's last value, which starts
		// at zero.
		Level_A = Level;
		FreshLevel(Level_A,Level_B);
	}
	
	// Update UI
	void FreshLevel_B( int Level )
	{
		Level_B = Level;
		FreshLevel(Level_A,Level_B);
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void ShowE()
	{
		if ( E != null ) {
			E.active = true;
		}
	}
	
	void HideE()
	{
		if ( E != null ) {
			E.active = false;	
		}
	}

}
