/*
 * Holds the defended fence's HP and MP, applies incoming battle messages to them, and mirrors both
 * onto two progress bars, three LiBa damage-stage objects and a blinking Cross marker. Start and
 * ResetLogic load base values from GameRunningData with a fallback of 100, and MSG_Game forwards
 * damage, heal and mana messages to BeAttack. BeAttack changes HP or MP and refreshes the UI; when
 * ComputeState reports a new HP band it calls ChangeState, and the NONE band ends the game as a
 * loss. Update regains one MP per ManaRecoverRate seconds and pulses the Cross alpha while it is
 * shown.
 */
using UnityEngine;
using EasyMotion2D;

public class Fence : MonoBehaviour {
	public GameObject Cross;
	public int m_BaseHP = 100;
	public int m_HP = 100;

	public UIProgressBar m_HP_UI;
	public UIProgressBar m_MP_UI;
	public float ManaRecoverRate;
	private float ManaRecoverTimeCounter;
	public int m_MP = 100;
	public int m_BaseMP;
	
	private FENCE_STATE m_State;

	private float m_ChangeColorTime = 0.2f;// 回血回蓝 血条颜色的变化时间 
	private bool m_IsChangingColor = false;
	private float m_CurrentUpdateTime;
	public GameObject [] LiBa;


	// Use this for initialization
	void Start () {
		m_BaseMP = GameRunningData.m_pIns.Mana;
		m_BaseHP = GameRunningData.m_pIns.TalentHP;
		// An unset or non-positive talent HP falls back to 100, which also keeps the ratio in
		// UIFresh from dividing by zero.
		if(m_BaseHP <= 0)
		{
			m_BaseHP = 100;
		}
		m_HP = m_BaseHP;
		
		m_BaseMP = GameRunningData.m_pIns.Mana;
		if(m_BaseMP <= 0)
		{
			m_BaseMP = 100;
		}
		m_MP = m_BaseMP;

		UIFresh();
	}

	void ResetLogic()
	{
		m_BaseHP = GameRunningData.m_pIns.TalentHP;
		if(m_BaseHP <= 0)
		{
			m_BaseHP = 100;
		}
		m_HP = m_BaseHP;
		
		m_BaseMP = GameRunningData.m_pIns.Mana;
		if(m_BaseMP ==0)
		{
			m_BaseMP = 100;
		}
		m_MP = m_BaseMP;

		UIFresh();
	}

	void UIFresh()
	{
		// Cross stays visible from a mana spend until MP is back at its base value.
		if (m_MP >= m_BaseMP)
		{
			EnoughMana();
		}

		float fHPRatio = (float)m_HP / (float)m_BaseHP;
		float fMPRatio = (float)m_MP / (float)m_BaseMP;
        
		m_HP_UI.Value = fHPRatio;
		m_HP_UI.Text = "" + m_HP;
		// Damage can drive HP below zero, so the label is clamped to "0" while the bar value may
		// go negative.
		if (m_HP < 0)
		{
			m_HP_UI.Text = "0";
		}

		m_MP_UI.Value = fMPRatio;
		m_MP_UI.Text = "" + m_MP;
		if (m_MP < 0)
		{
			m_MP_UI.Text = "0";
		}

		// Looked up by tag on every refresh, so a missing object with that tag makes the
		// SendMessage call fail; FreshMP lets the skill bar react to the new MP.
		GameObject skillBar = GameObject.FindWithTag("SkillUIController");
		skillBar.SendMessage("FreshMP");


		// With base HP 100, HP 25 shows LiBa[2], HP 50 shows LiBa[1], and HP 60 or more shows
		// LiBa[0]; only the lowest band skips the switch when its object is already active.
		if (fHPRatio < 0.3f)
		{
			if (!LiBa[2].active)
			{		
				LiBa[0].SetActiveRecursively(false);
				LiBa[1].SetActiveRecursively(false);
				LiBa[2].SetActiveRecursively(true);
			}

		}
		else if (fHPRatio < 0.6f)
		{
			LiBa[0].SetActiveRecursively(false);
			LiBa[1].SetActiveRecursively(true);
			LiBa[2].SetActiveRecursively(false);
		}
		else
		{
			LiBa[0].SetActiveRecursively(true);
			LiBa[1].SetActiveRecursively(false);
			LiBa[2].SetActiveRecursively(false);
		}

		// Outside battle, and when not loading, all three stage objects are hidden whatever the
		// HP.
		if(GameRunningData.m_pIns.m_State != UI_STATE.UI_BATTLE && !GameRunningData.m_pIns.gLoading)
		{
			LiBa[0].SetActiveRecursively(false);
			LiBa[1].SetActiveRecursively(false);
			LiBa[2].SetActiveRecursively(false);
		}
	}

	// Update is called once per frame
	void Update () {

        RecoverMana();
   
		CrossBling();
		if(m_IsChangingColor)
		{
			// m_IsChangingColor is only a 0.2-second timer started by BeAttack; nothing else reads
			// it here.
			m_CurrentUpdateTime += Time.deltaTime;
			if(m_CurrentUpdateTime >= m_ChangeColorTime)
			{
				m_CurrentUpdateTime = 0.0f;
				m_IsChangingColor = false;
			}
		}
	}

    private void RecoverMana()
    {
        if (m_MP >= m_BaseMP)
        {
			return;
        }
        // The counter stores the time of the last regained point; with ManaRecoverRate 0.5, MP
        // rises by one roughly every half second until it reaches the base value.
        if (Time.time > ManaRecoverTimeCounter + ManaRecoverRate)
        {
            ManaRecoverTimeCounter = Time.time;
            m_MP += 1;
			UIFresh();
            if (m_MP >= m_BaseMP)
            {
                EnoughMana();
            }
        }
    }

	public void Remove()
	{
	}

	FENCE_STATE ComputeState ()
	{
		// Bands are strict: with base 100, HP 80 is PERFECT, 75 or 60 is GOOD, 30 is WEAK, 10 is
		// CRASH, and 0 or below is NONE.
		if (this.m_HP > (0.75f * m_BaseHP))
		{
			return FENCE_STATE.PERFECT;
		}
		else if (this.m_HP > (0.5f * m_BaseHP))
		{
			return FENCE_STATE.GOOD;
		}
		else if (this.m_HP > (0.25f * m_BaseHP))
		{
			return FENCE_STATE.WEAK;
		}
		else if (this.m_HP > 0)
		{
			return FENCE_STATE.CRASH;
		}
		else
		{
			return FENCE_STATE.NONE;
		}
	}

	public void BeAttack (MessageBase msg)
	{
		if(!m_IsChangingColor)
		{
			m_IsChangingColor = true;
		}

		switch (msg.m_MsgType)
		{
		case MESSAGE_TYPE.MSG_DAMAGE:
			SoundController.m_pIns.PlaySoundByName("VillageBeenHit");

			// In teach steps 9 and 10 the hit sound plays but no HP is lost.
			if(GameRunningData.m_pIns.g_TeachStep == 10 || GameRunningData.m_pIns.g_TeachStep == 9)
			{
				return;
			}

			MsgDamage kDamage = (MsgDamage)msg;
			this.m_HP = this.m_HP - kDamage.m_DirectHarm;
			// Percentage harm is taken from base HP, not current HP; base 200 with 15 percent
			// removes 30, truncated to int.
			this.m_HP = this.m_HP - (int)(this.m_BaseHP * kDamage.m_PercentageHarm / 100.0f);

			FENCE_STATE fenceState = ComputeState();
			UIFresh();
			if (fenceState != m_State)
			{
				ChangeState(fenceState);
			}
			break;

		case MESSAGE_TYPE.MSG_HEAL:
			MsgHeal kHeal = (MsgHeal)msg;
			this.m_HP = this.m_HP + kHeal.m_DirectHeal;
			this.m_HP = this.m_HP + (int)(this.m_BaseHP * kHeal.m_PercentageHeal / 100.0f);
			// Healing is capped at base HP, while damage has no floor.
			if(this.m_HP > this.m_BaseHP)
			{
				this.m_HP = this.m_BaseHP;
			}

			FENCE_STATE fenceStateHeal = ComputeState();
			UIFresh();
			if (fenceStateHeal != m_State)
			{
				ChangeState(fenceStateHeal);
			}
			break;
		case MESSAGE_TYPE.MSG_REDUCEMANA:
			MsgReduceMana kReduceMana = (MsgReduceMana)msg;
			// Mana is subtracted without a floor, and Cross is shown before UIFresh, which hides
			// it again if MP is still at or above base.
			this.m_MP = this.m_MP - kReduceMana.m_Mana;
			NotEnoughMana();
			UIFresh();
			break;

		case MESSAGE_TYPE.MSG_RECOVERMANA:
			SoundController.m_pIns.PlaySoundByName("UseMeat");
			MsgRecoverMana kRecoverMana = (MsgRecoverMana)msg;
			this.m_MP = this.m_MP + kRecoverMana.m_Mana;
			if(this.m_MP > this.m_BaseMP)
			{
				this.m_MP = this.m_BaseMP;
			}
			UIFresh();

			break;
		}
	}

	void NotEnoughMana()
	{
		Cross.active = true;
	}

	void EnoughMana()
	{
		Cross.active = false;
	}

	void ChangeState(FENCE_STATE kState)
	{
       	m_State = kState;
		switch (m_State)
		{
		case FENCE_STATE.PERFECT:
			break;

		case FENCE_STATE.GOOD:
			break;

		case FENCE_STATE.WEAK:
			break;

		case FENCE_STATE.CRASH:
			break;
		case FENCE_STATE.NONE:
			// Only the NONE band triggers anything; the other states are recorded without side
			// effects.
			EnemyManager.m_pInstance.GameOver(false);
			break;
		}
	}

	/// <summary>
	/// Receives messages sent by name; any type other than the four listed is ignored.
	/// </summary>
	public void MSG_Game(MessageBase InBattleInfo)
	{
		switch(InBattleInfo.m_MsgType)
		{
		case MESSAGE_TYPE.MSG_DAMAGE:
			BeAttack(InBattleInfo);
			break;

		case MESSAGE_TYPE.MSG_HEAL:
			BeAttack(InBattleInfo);
			break;

		case MESSAGE_TYPE.MSG_REDUCEMANA:
			BeAttack(InBattleInfo);
			break;

		case MESSAGE_TYPE.MSG_RECOVERMANA:
			BeAttack(InBattleInfo);
			break;
		}
	}

	public virtual void OnAnimEventTrigger(SpriteAnimationEvent evt)
	{

	}

	private bool TurnDown =  true;
	private float Rate = 1.2f;
	void CrossBling()
	{
		if(Cross.active)
		{
			if(TurnDown)
			{
				// Alpha falls at Rate per second until it reaches 0.5, then rises back to 1, so
				// each half of the pulse lasts about 0.42 seconds at Rate 1.2.
				Cross.renderer.material.color = new Color(Cross.renderer.material.color.r,Cross.renderer.material.color.g,Cross.renderer.material.color.b,Cross.renderer.material.color.a - Time.deltaTime * Rate);
				if(Cross.renderer.material.color.a <= 0.5f)
				{
					TurnDown = false;
				}
			}
			else
			{
				Cross.renderer.material.color = new Color(Cross.renderer.material.color.r,Cross.renderer.material.color.g,Cross.renderer.material.color.b,Cross.renderer.material.color.a + Time.deltaTime * Rate);
				if(Cross.renderer.material.color.a >= 1) 
				{
					TurnDown = true;
				}
			}
		}
	}
	
	void GetHP()
	{
		// Copies the current and base HP into GameRunningData so other code can read them.
		GameRunningData.m_pIns.CurrentHP = m_HP;
		GameRunningData.m_pIns.BaseHP = m_BaseHP;
	}	
};	
