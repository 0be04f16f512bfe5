/*
 * Drives the visual state of one skill button by switching its highlight, cooldown circle, shadow,
 * lock and low-mana objects on and off, and forwards cooldown commands to the circle through
 * SendMessage.
 */
using UnityEngine;

public class SkillUI : MonoBehaviour
{
	public GameObject Bling;
	public GameObject Circle;
	public GameObject Shadow;
	public GameObject Lock;
	public GameObject LowMana;
	
	// Use this for initialization
	void Start ()
	{
		Bling.active = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void Finish()
	{
		SoundController.m_pIns.PlaySoundByName("CD");
		// The highlight marks the cooldown as over; StartCD, Restart and Refresh clear it again.
		Bling.active = true;
		//教學模式
		if(GameRunningData.m_pIns.g_TeachStep == 3)
		{
			GameObject oTeach = GameObject.Find("TutorialManager");
			oTeach.SendMessage("StartTeachSkill");
		}
	}
	
	void StartCD()
	{
		Bling.active = false;
	}
	
	void Restart()
	{
		Circle.SendMessage("ReStartCD");
		Bling.active = false;
		Shadow.active = false;
		LowMana.active = false;
		
		//沒鎖
		if(Lock != null)
		{
			// Lock is optional, so buttons without one skip the lock and circle toggling.
			Lock.active = false;
			Lock.SetActive(false);
			Circle.SetActive(true);
		}
	}
	
	void Refresh()
	{
		Circle.SendMessage("Refresh");
		Bling.active = false;
		
		//沒鎖
		if(Lock != null)
		{
			Lock.active = false;
			Lock.SetActive(false);
			Circle.SetActive(true);
		}	
	}
	
	void Locked()
	{
		//沒有鎖 ，因為只有1個技能是打開的
		if(Lock != null)
		{
			Lock.active = true;
			Circle.SetActive(false);
		}
		// Locked keeps the shadow but clears the low-mana marker, unlike ShowShadow, which sets
		// both.
		LowMana.active = false;
		//技能圖片會變暗。	
		Shadow.active = true;
	}
	
	void CheckSKill()
	{
		Circle.SendMessage("CheckSkill");	
	}
	
	void ShowShadow()
	{
		Shadow.active = true;
		LowMana.active = true;
	}
	
	void HideShadow()
	{
		Shadow.active = false;
		LowMana.active = false;
	}
}
