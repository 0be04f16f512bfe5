/*
 * Turns this object into an arrow that flies straight each frame, damages the first enemy trigger
 * it touches, and hands itself back to the bow once it is spent. Awake caches the sprite
 * components, finds the object tagged "Bow" and builds one reusable MsgBattle naming this arrow as
 * attacker; Init derives damage from the shared GameRunningData. Flight starts only when
 * SetDirection clears bWait, and the offset from SetOffect must already be stored because
 * SetDirection adds it to the aimed direction. Remove sets bWait again, parks the arrow off-screen
 * and sends it to the bow through "AddArrowToDeadList".
 */
using UnityEngine;
using EasyMotion2D;

public class ArrowBase : MonoBehaviour
{
    string ArrowName = "Arrow";

	private float m_AttackDistance = 1500.0f;
	private float m_MinX = 200.0f;
	private float m_MaxY = 300.0f;
	public int m_Attack = 0;
	
	private GameObject BowObject;

	private float m_MoveSpeed = 10.0f;
	private bool bWait;

	private MsgBattle kInfo;
	
	private SpriteRenderer spriteRenderer;
	private SpriteAnimation spriteAnimation;

	private bool m_bAttecked = false;

	void Awake()
	{
		ArrowName = transform.name;
		spriteRenderer = GetComponent<SpriteRenderer>();
		spriteAnimation = GetComponent<SpriteAnimation>();
		spriteAnimation.Play(ArrowName + "Shoot");
		
		spriteRenderer.depth = 50;
		BowObject = GameObject.FindGameObjectWithTag("Bow");
		kInfo = new MsgBattle();
		kInfo.Attacker = this;
		Init();
	}

	public  void Init()
	{
		m_bAttecked = false;

		bWait = true;
		m_Attack = GameRunningData.m_pIns.WeaponAP;
		// Each factor is a percentage and each step truncates to int; with WeaponAP 100,
		// MultiArrowDamage 50 and g_ExtraDamage 20 this gives 100 → 50 → 60.
		m_Attack = (int)(GameRunningData.m_pIns.MultiArrowDamage * 0.01f *  m_Attack);
		m_Attack =(int)(m_Attack * (1.0f  +GameRunningData.m_pIns.g_ExtraDamage * 0.01f));


	}
	
	private Quaternion Temple_Target;
	
	// Update is called once per frame
	void Update ()
	{

		// While loading, the arrow freezes in place, even mid-flight.
		if(GameRunningData.m_pIns.gLoading)
		{
			return;
		}
		if(!bWait)
		{
			Run();
		}
	}
	void FixedUpdate () 
	{
		if(!bWait)
		{
		}
    }
	
	public void Attack (GameObject BeAttacker)
	{
		BeAttacker.SendMessage("MSG_Game", kInfo);
		Remove();
	}

	
	public void Run()
	{
		// Moves m_MoveSpeed × 100 units per second along m_Direction, so 1000 with the default
		// speed; the direction can be longer than 1 after the y offset, which makes the arrow
		// faster.
		transform.position += m_Direction * 100 * m_MoveSpeed * Time.deltaTime;

		// Removes the arrow once it leaves a box around SHOOT_START_POS spanning 200 units behind
		// to 1500 ahead in x and 300 either way in y.
		if( transform.position.x > Common.SHOOT_START_POS.x + m_AttackDistance 
		   || transform.position.x < Common.SHOOT_START_POS.x - m_MinX 
		  ||  transform.position.y > Common.SHOOT_START_POS.y + m_MaxY
		 ||transform.position.y < Common.SHOOT_START_POS.y - m_MaxY )
		{

			Remove();
		}
	}
	
	
	
	void OnTriggerEnter(Collider Other)
	{
		// m_bAttecked limits the arrow to a single hit per flight; Init and SetOffect clear it for
		// the next shot.
		if (!m_bAttecked && Other.gameObject.tag == "Enemy" )
		{
			m_bAttecked = true;
			
			Attack(Other.gameObject);
			SoundController.m_pIns.PlaySoundByName("Hit");
		}
	}
	
	void Remove()
	{
		bWait = true;
		transform.position = new Vector3(-1000, -1000, 0);
		if(BowObject != null)
		{
			BowObject.SendMessage("AddArrowToDeadList" , this.gameObject);
		}
		
	}
	
	float m_Offset = 0;
	void SetOffect(float offect)
	{
		m_bAttecked = false;

		m_Offset = offect;

		// 计算攻击力-------2
		if(m_Attack == 0 || GameRunningData.m_pIns.g_IsTutorial ||  GameRunningData.m_pIns.g_TeachStep == 10 || GameRunningData.m_pIns.g_TeachStep == 9)
		{
			// Recomputes damage with the same formula as Init, but only when it is still zero or
			// during the tutorial or teach steps 9 and 10.
			m_Attack = GameRunningData.m_pIns.WeaponAP;
			m_Attack = (int)(GameRunningData.m_pIns.MultiArrowDamage * 0.01f *  m_Attack);


			m_Attack =(int)(m_Attack * (1.0f  +GameRunningData.m_pIns.g_ExtraDamage * 0.01f));

		}
	}
	
	Vector3 m_Direction;
	void SetDirection(Vector3 Dir )
	{
		m_Direction = Dir;
		bWait = false;
		m_Direction = m_Direction.normalized;
		
		// The offset is added after normalizing; Dir (3,4,0) normalizes to (0.6,0.8,0), and an
		// offset of 0.1 makes it (0.6,0.9,0).
		m_Direction.y += m_Offset ; 
		
		ChangeDirection(m_Direction);
	}
	
	public  void ChangeDirection(Vector3 dir)
	{
		
		// Vector3.Angle is unsigned (0 to 180), so the sign is taken from y; dir (1,-1,0) gives
		// 45, flipped to -45, a downward tilt about the z axis.
		float Di = Vector3.Angle(new Vector3(1,0,0),dir);
		
		if(dir.y < 0)
		{
			Di = -Di;
		}
		
		Temple_Target = Quaternion.AngleAxis(Di,Vector3.forward);
		transform.rotation = Temple_Target;
	}
	
	void FindBow()
	{
		BowObject = GameObject.FindGameObjectWithTag("Bow");
	}
	
	void OnBecameInvisible()
	{
	}
	
};
