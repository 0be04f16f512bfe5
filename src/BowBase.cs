/*
 * Aims a bow and fires volleys of pooled arrow objects. It aims at the point under the held mouse
 * or touch, or in editor auto-shoot mode at the leftmost live enemy above y -322. Update adds up
 * elapsed time, turns the bow through ChangeDirection and calls Attack once ShootRate seconds have
 * passed. Init runs from Awake and can run again. It rebuilds the pool and copies the arrow count
 * and damage into GameRunningData. A fired arrow leaves m_DeadBullets and can rejoin it through
 * AddArrowToDeadList.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using EasyMotion2D;

///<summary>
/// Script for the bow that turns when you drag your mouse / finger.
/// </summary>
public class BowBase : MonoBehaviour
{
  public GameObject m_Bullet;
  /// <summary>
  /// Pool of arrows; an entry is removed when fired, and only inactive entries are picked by
  /// ShootNormalBullet.
  /// </summary>
  public List<GameObject> m_DeadBullets;

  float ArrowAdjustY = 0f; // 箭矢产生位置上下微调


  float ShootRate; // 射击频率

  /// <summary>
  /// Angle offset for each arrow, indexed by the arrow's place in a volley; for counts 1 to 5 its
  /// length matches ArrowNumber.
  /// </summary>
  List<float> ArrayList; // 散射角度列表，用于记录散弹射出的总量
  int ArrowNumber = 0; // 来记录弓的射出箭矢的数量
  private SpriteRenderer spriteRenderer; // 主角的Sprite的渲染器
  private SpriteAnimation spriteAnimation; // 主角的精灵动画列表
  string BowName = "Bow";
  float shootDeltaTime = 0.66f;

  Vector3 temple_Vector3;
  Vector3 temple_Dir;
  Quaternion Temple_Target;
  Vector3 AttackDir;
  Ray ray;
  RaycastHit hit;
  float ArrowAdjustX = -2f; // 箭矢产生位置左右微调

  TalentData m_TalentData;
  /// <summary>
  /// Seconds since the last Attack, compared with ShootRate before firing.
  /// </summary>
  float currentShootDeltaTime = 99 / 100f;
  int AutoShootOffest_Y = 50; // 自动射击Y轴上移50个视图坐标
  void Awake()
  {
    // The animation name comes from the object's name; an object named "Bow" plays "BowShoot".
    BowName = transform.name;

    spriteRenderer = GetComponent<SpriteRenderer>();
    spriteAnimation = GetComponent<SpriteAnimation>();
    spriteAnimation.Play(BowName + "Shoot");

    // Init reads GameRunningData.m_pIns, so that instance must already exist when this Awake runs.
    Init();
  }

  /// <summary>
  /// 切换地图时初始化武器
  /// </summary>    
  public void Init()
  {

    ShootRate = GameRunningData.m_pIns.WeaponRate;
    // With the default WeaponRate of 0.66666 and this start of 0.66, the first shot is ready after
    // about 0.007 seconds of held input.
    currentShootDeltaTime = shootDeltaTime;


    // 清空箭矢列表
    for (int i = 0; i < m_DeadBullets.Count; i++) {
      Destroy(m_DeadBullets[i]);
    }
    m_DeadBullets = new List<GameObject>();
    m_DeadBullets.Clear();


    InitArrowPosition(); // 设定箭矢的偏移量量

    // Scene arrows join the pool before CheckBullets, so they count toward its target of ten.
    AddArrowFromScene(); // 添加已经有的箭

    CheckBullets();

  }

  /// <summary>
  /// 检测缓存的箭矢是否够
  /// </summary>
  void CheckBullets()
  {
    // Tops the pool up to ten entries. With 7 cached arrows this adds 3; with ten or more the
    // count is zero or negative and AddBullet's loop does nothing.
    AddBullet(10 - m_DeadBullets.Count);
  }


  /// <summary>
  /// 添加箭矢用于没有射出去的箭矢（呃，感觉不爽）
  /// </summary>
  void AddBullet(int num)
  {

    for (int i = 0; i < num; i++) {
      // New arrows spawn at Common.SPAWN_POS_NO_VIEW and start inactive, which is what marks them
      // as available.
      GameObject pBullet = (GameObject)Instantiate(m_Bullet, Common.SPAWN_POS_NO_VIEW, Quaternion.identity);
      pBullet.active = false;
      m_DeadBullets.Add(pBullet);
    }
  }

  public void Attack()
  {
    // The timer is reset before the bSpellSkill check, so a blocked shot still waits a full
    // ShootRate before the next try.
    currentShootDeltaTime = 0;
    ShootNormalBullet();
  }

  /// <summary>
  /// 常规射击方式
  /// </summary>
  void ShootNormalBullet()
  {

    if (GameRunningData.m_pIns.bSpellSkill) {
      return;
    }


    // 放置射击声音
    SoundController.m_pIns.PlaySoundByName("Shoot");


    // Each pass fires one arrow with offset ArrayList[i]; if no inactive entry is found, that
    // arrow of the volley is not fired.
    for (int i = 0; i < ArrowNumber; i++) {

      CheckBullets(); // 检测预加载的箭矢是否足够


      // 射出箭矢
      if (m_DeadBullets.Count > 0) {
        for (int p = 0; p < m_DeadBullets.Count; p++) {

          // 这种情况出现在预加载的时候箭矢为NULL
          if (m_DeadBullets[p] == null) {
            // A null entry is replaced in place so the active check below can read index p.
            GameObject pBullet = (GameObject)Instantiate(m_Bullet, Common.SPAWN_POS_NO_VIEW, Quaternion.identity);
            pBullet.active = false;
            m_DeadBullets[p] = pBullet;
          }

          if (!m_DeadBullets[p].active) {
            m_DeadBullets[p].active = true; // 激活箭矢

            // 设定箭矢的位置
            m_DeadBullets[p].transform.position = new Vector3(
              transform.position.x + ArrowAdjustX,
              transform.position.y,
              transform.position.z
              );

            // 设定箭矢的角度偏移量
            m_DeadBullets[p].SendMessage("SetOffect", (object)ArrayList[i]);

            // 设定箭矢的射击方向
            m_DeadBullets[p].SendMessage("SetDirection", (object)AttackDir);

            // Removing the arrow and breaking ends the search, so each pass takes at most one
            // arrow from the pool.
            m_DeadBullets.RemoveAt(p);
            break;
          }
        }
      }
      else {
        Debug.Log("m_DeadBullets.Count < 0 ");
      }
    }
  }

  /// <summary>
  /// 将箭矢隐藏并且放进deadBullet中（这种缓冲池放拿经常用到）
  /// </summary>
  public void AddArrowToDeadList(GameObject ArrowObject)
  {
    // 把箭矢添加到死列表中
    ArrowObject.active = false;

    // Deactivated arrows added here become pickable by ShootNormalBullet again.
    m_DeadBullets.Add(ArrowObject);
  }

  /// <summary>
  /// 把场景中已经有的箭矢放进deadBullet列表中（准备）
  /// </summary>
  public void AddArrowFromScene()
  {
    // Each NPC-tagged object is told to run FindBow through SendMessage, then hidden and pooled.
    GameObject[] PreSetArrow = GameObject.FindGameObjectsWithTag("NPC");

    foreach (GameObject pObject in PreSetArrow) {
      pObject.SendMessage("FindBow");
      pObject.active = false;
      m_DeadBullets.Add(pObject);
    }
  }

  /// <summary>
  /// 瞄准与射击
  /// </summary>
  void Update()
  {

    // Early tutorial steps and loading stop even the timer, while game over and pause return only
    // after it has advanced.
    if (GameRunningData.m_pIns.g_IsTutorial && GameRunningData.m_pIns.g_TeachStep < 3) {
      return;
    }

    if (GameRunningData.m_pIns.gLoading) {
      return;
    }


    currentShootDeltaTime += Time.deltaTime;


    if (GameRunningData.m_pIns.bGameOver) {
      return;
    }
    // A timeScale below 0.01 counts as paused.
    if (Time.timeScale < 0.01f) // 如果游戏处于暂停状态
    {
      return;
    }


    // 如果在PC端运行，那么鼠标后自动发射（供测试使用）
    if (Common.AUTO_SHOOT && Application.isEditor) {
      AutoShoot();
    }
    else {


      if (Input.GetMouseButton(0)) {


        ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        // Aiming needs the camera ray to hit a collider; a miss leaves the bow unrotated and skips
        // firing.
        if (!Physics.Raycast(ray, out hit)) {

          return;
        }

        if (null == hit.collider) {
          return;
        }

        // WP8获取拖动到屏幕某点的坐标
        temple_Dir = new Vector3(hit.point.x - transform.position.x, hit.point.y - transform.position.y, 0);
        // Only the XY offset from the bow to the hit point is used, normalized and scaled to
        // length 100; an offset of (3,4) becomes (60,80).
        temple_Dir = temple_Dir.normalized;
        temple_Dir *= 100f; // 乘以100，方便计算正切值

        ChangeDirection(temple_Dir);

        // 此处判断，如果执行射击了 
        if (currentShootDeltaTime >= ShootRate) {

          // The aim is copied into AttackDir only when a shot actually fires.
          AttackDir = temple_Dir;

          Attack();
        }

      }

    }
  }


  /// <summary>
  /// 通过拖动方向改变
  /// </summary>
  public void ChangeDirection(Vector3 dir)
  {
    // Vector3.Angle is unsigned (0 to 180), so it is negated when dir points down, giving a signed
    // Z rotation; (0,-100,0) yields -90.
    float angle = Vector3.Angle(new Vector3(1, 0, 0), dir);
    if (dir.y < 0) {
      angle = -angle;
    }

    Temple_Target = Quaternion.AngleAxis(angle, Vector3.forward);
    transform.rotation = Temple_Target;
  }


  /// <summary>
  /// 调整弓上面的箭的位置偏移
  /// </summary>
  void InitArrowPosition()
  {

    ShootRate = GameRunningData.m_pIns.WeaponRate;
    ArrayList = new List<float>();
    ArrowNumber = 1;

    // 获取多箭信息
    m_TalentData = TalentData.GetSingleton();

    // The talent arrow count and damage are also written to GameRunningData for other code to
    // read.
    GameRunningData.m_pIns.MultiArrowNumber = m_TalentData.GetTalentArrowNumber(); // 获取玩家箭矢数量
    GameRunningData.m_pIns.WeaponAP = m_TalentData.GetTalentArrowDamage(); // 箭矢伤害

    ArrowNumber = GameRunningData.m_pIns.MultiArrowNumber;//获取当前弓的箭矢数量

    // Offsets come in symmetric pairs, plus a zero centre arrow for odd counts; three arrows get
    // 0, 0.06 and -0.06.
    if (ArrowNumber == 1) {

      ArrayList.Add(0f);//第一支箭矢
    }

    if (ArrowNumber == 2)
		  {
      ArrayList.Add(0.035f);
      ArrayList.Add(-0.035f);
    }

    if (ArrowNumber == 3)
		  {
      ArrayList.Add(0f);
      ArrayList.Add(0.06f);
      ArrayList.Add(-0.06f);
    }

    if (ArrowNumber == 4)
		  {
      ArrayList.Add(0.027f);
      ArrayList.Add(-0.027f);
      ArrayList.Add(0.08f);
      ArrayList.Add(-0.08f);
    }

    if (ArrowNumber == 5)
		  {
      ArrayList.Add(0f);
      ArrayList.Add(-0.05f);
      ArrayList.Add(0.05f);
      ArrayList.Add(-0.1f);
      ArrayList.Add(0.1f);
    }

  }

  /// <summary>
  /// 显示所有箭矢
  /// </summary>
  void ShowAllArrows()
  {
    // FindGameObjectsWithTag returns only active objects, so the loop below separately reactivates
    // inactive pooled arrows.
    GameObject[] arrows = GameObject.FindGameObjectsWithTag("NPC");
    foreach (GameObject pObject in arrows) {
      pObject.active = true;
    }

    for (int i = 0; i < m_DeadBullets.Count; i++) {
      if (m_DeadBullets[i] != null && !m_DeadBullets[i].active) {
        m_DeadBullets[i].active = true;
      }
    }

  }

  /// <summary>
  /// 自动射击（适用于PC端）
  /// </summary>
  void AutoShoot()
  {

    if (currentShootDeltaTime < ShootRate) {
      return;
    }


    // The target is the live enemy with the smallest x among those above y -322; min starts at
    // 9999.9, so only enemies left of that x qualify.
    float min = 9999.9f;
    int index = -1;

    GameObject[] pObject = GameObject.FindGameObjectsWithTag("Enemy");

    // 如果没有敌军，返回
    if (pObject.Length == 0)
      return;

    for (int i = 0; i < pObject.Length; i++) {

      // 寻找X轴最小的存活敌机，并攻击
      EnemyBase pEnemyBase = (pObject[i].GetComponent("EnemyBase") as EnemyBase);
      // Objects without an EnemyBase component, or with no HP left, are skipped.
      if (pObject[i].transform.position.x < min && pEnemyBase != null && pEnemyBase.m_HP > 0) {
        // 如果Y坐标大于-322，则瞄准
        if (pObject[i].transform.position.y > -322f) {
          min = pObject[i].transform.position.x;
          index = i;
        }
      }
    }



    if (index < 0 || pObject[index] == null)
      return;

    // WP8获取拖动到屏幕某点的坐标
    temple_Dir = new Vector3(pObject[index].transform.position.x - transform.position.x, pObject[index].transform.position.y - transform.position.y + AutoShootOffest_Y, 0);
    // The target point is raised by AutoShootOffest_Y (50) before the same
    // normalize-and-scale-to-100 step used for mouse aiming.
    temple_Dir = temple_Dir.normalized;
    temple_Dir *= 100f; // 乘以100，方便计算正切值

    ChangeDirection(temple_Dir);

    // 调整好方向后，指定射击
    AttackDir = temple_Dir;
    // ShootRate was already checked at the top of AutoShoot, so firing here needs no further wait
    // check.
    Attack();
  }
}
