/*
 * Defines the message objects that game objects pass to each other through SendMessage. Each
 * subclass constructor stamps a MESSAGE_TYPE into m_MsgType, and receivers such as Fence.MSG_Game
 * switch on that tag and cast to the matching subclass to read its payload. Because handling
 * follows the tag, not the class name, MsgItemFireDot is treated as MSG_SKILL_FIREDOT and
 * MsgItemCrow as MSG_EFFECT_CROW. Payload defaults such as power, duration or zero harm come from
 * field initializers or constructors, so a sender only sets the fields it needs.
 */
using UnityEngine;

// 通用消息基类
public class MessageBase
{
	public MESSAGE_TYPE m_MsgType;
    /// <summary>
    /// Defaults to false for every message unless the sender sets it.
    /// </summary>
    public bool         CanBreakSkill = false;

    public bool IsItemAttack()
    {
        // True for exactly seven item and effect tags; MsgItemCrow's MSG_EFFECT_CROW is among
        // them, while MSG_SKILL_FIREDOT and the skill types are not.
        if (m_MsgType == MESSAGE_TYPE.MSG_ITEM_AWAKE ||
            m_MsgType == MESSAGE_TYPE.MSG_EFFECT_AWAKE_OVER ||
        m_MsgType == MESSAGE_TYPE.MSG_ITEM_FIREBOMB ||
        m_MsgType == MESSAGE_TYPE.MSG_EFFECT_CROW ||
        m_MsgType == MESSAGE_TYPE.MSG_EFFECT_CROW_OVER ||
        m_MsgType == MESSAGE_TYPE.MSG_EFFECT_FREZE_OVER ||
        m_MsgType == MESSAGE_TYPE.MSG_ITEM_ICEBOMB)
        {
            return true;
        }

        return false;
    }
};



// 战斗相关消息
public class MsgBattle : MessageBase
{
	public MsgBattle()
	{
		// ArrowBase keeps one instance per arrow, and the receiver reads damage through Attacker,
		// the arrow that sends it.
		m_MsgType = MESSAGE_TYPE.MSG_BATTLE;
	}

	// Attacker 箭
	public ArrowBase Attacker;
};

// 正在准备使用Item
public class MsgItemFireBomb: MessageBase
{
	public MsgItemFireBomb()
	{
		m_MsgType = MESSAGE_TYPE.MSG_ITEM_FIREBOMB;
	}

	/// <summary>
	/// Default power is 110 unless the sender overrides it.
	/// </summary>
	public int m_Power = 110;

    public Vector3 m_Direction = new Vector3();
};

// 使用Item
public class MsgItemFireDot: MessageBase
{
	public MsgItemFireDot()
	{
		m_MsgType = MESSAGE_TYPE.MSG_SKILL_FIREDOT;
	}
	
	public int m_Power = 13;
};																	

public class MsgSkillIce: MessageBase
{
	public MsgSkillIce()
	{
		m_MsgType = MESSAGE_TYPE.MSG_SKILL_ICE;
	}
	
	public int m_Power = 55;

	public Vector3 m_Direction = new Vector3();
};	

public class MsgSkillThunder: MessageBase
{
	public MsgSkillThunder()
	{
		m_MsgType = MESSAGE_TYPE.MSG_SKILL_THUNDER;
	}
	
	public int m_Power = 55;
	
	public Vector3 m_Direction = new Vector3();
};																		

public class MsgChangeColorBlack: MessageBase
{
	public MsgChangeColorBlack()
	{
		m_MsgType = MESSAGE_TYPE.MSG_CHANGECOLORBLACK;
	}
};								
								  
public class MsgChangeColorOrig: MessageBase
{
	public MsgChangeColorOrig()
	{
		m_MsgType = MESSAGE_TYPE.MSG_CHANGECOLORORIG;
	}
};							

// 造成伤害
public class MsgDamage: MessageBase
{
	public MsgDamage()
	{
		m_MsgType = MESSAGE_TYPE.MSG_DAMAGE;

		// Both harms start at zero because Fence subtracts both, so setting only one leaves the
		// other with no effect.
		m_DirectHarm = 0;
		m_PercentageHarm = 0;
		
		m_Direction = Vector3.zero;
	}

	public int m_DirectHarm;
	public int m_PercentageHarm;

	public Vector3 m_Direction;
};

public class MsgItemIceBomb : MessageBase
{
	public MsgItemIceBomb()
	{
		m_MsgType = MESSAGE_TYPE.MSG_ITEM_ICEBOMB;
	}

};

public class MsgEffectFrazeOver : MessageBase
{
	public MsgEffectFrazeOver()
	{
		m_MsgType = MESSAGE_TYPE.MSG_EFFECT_FREZE_OVER;
	}
};

public class MsgItemAwake : MessageBase
{
	public MsgItemAwake()
	{
		m_MsgType = MESSAGE_TYPE.MSG_ITEM_AWAKE;
	}
};

public class MsgEffectAwakeOver : MessageBase
{
	public MsgEffectAwakeOver()
	{
		m_MsgType = MESSAGE_TYPE.MSG_EFFECT_AWAKE_OVER;
	}
};

public class MsgItemCrow : MessageBase
{
	public MsgItemCrow()
	{
		m_MsgType = MESSAGE_TYPE.MSG_EFFECT_CROW;
	}
};

public class MsgItemCrowOver : MessageBase
{
	public MsgItemCrowOver()
	{
		m_MsgType = MESSAGE_TYPE.MSG_EFFECT_CROW_OVER;
	}
};


// 需要治疗
public class MsgHeal: MessageBase
{
	public MsgHeal()
	{
		m_MsgType = MESSAGE_TYPE.MSG_HEAL;

		// Both heals start at zero because Fence adds both, with the result capped at base HP.
		m_DirectHeal = 0;
		m_PercentageHeal = 0;
	}

	public int m_DirectHeal;
	public int m_PercentageHeal;
};

// 造成血量中毒伤害
public class MsgPoisoning: MessageBase
{
	public MsgPoisoning()
	{
		m_MsgType = MESSAGE_TYPE.MSG_EFFECT_POISONING;
	}
	
	public int m_DirectHarm = 20;
};

// 造成血晕眩效果
public class MsgDizziness: MessageBase
{
	public MsgDizziness()
	{
		m_MsgType = MESSAGE_TYPE.MSG_EFFECT_DIZZINESS;
	}
	
	/// <summary>
	/// The default duration of 3 applies unless the sender overrides it.
	/// </summary>
	public float m_DizzinessTime = 3;
};

// 血减速效果
public class MsgSpeedDown: MessageBase
{
	public MsgSpeedDown()
	{
		m_MsgType = MESSAGE_TYPE.MSG_EFFECT_SPEED_DOWN;
	}
	
	/// <summary>
	/// Left at the float default of 0 unless the sender assigns it.
	/// </summary>
	public float m_Value;
};

// 血减速 结束
public class MsgSpeedDownOver: MessageBase
{
	public MsgSpeedDownOver()
	{
		m_MsgType = MESSAGE_TYPE.MSG_EFFECT_SPEED_DOWN_OVER;
	}
	
	public float m_Value;
};



public class MsgReduceMana: MessageBase
{
	public MsgReduceMana()
	{
		m_MsgType = MESSAGE_TYPE.MSG_REDUCEMANA;
		
		// A zero default makes an unfilled mana message change MP by nothing, though Fence still
		// shows Cross for MSG_REDUCEMANA.
		m_Mana = 0;
	}
	
	public int m_Mana;
};

public class MsgRecoverMana: MessageBase
{
	public MsgRecoverMana()
	{
		m_MsgType = MESSAGE_TYPE.MSG_RECOVERMANA;
		
		m_Mana = 0;
	}
	
	public int m_Mana;
};
