/*
 * Holds game tuning values as static, writable fields, read through the class name with no
 * instance. Some values are derived from fields declared above them, and static initializers run
 * top to bottom, so declaration order matters. The arrays near the end are index-aligned tables.
 */
using UnityEngine;

public class Common : MonoBehaviour {

	public static float ENEMY_CREATE_RATE		= 6;	//一秒创建敌人的机率

	public static float WEAPON_RATE 			= 0.5f;	//武器射速
	public static int WEAPON_AP					= 30;	//武器攻击力
	/// <summary>
	/// Spawn types use negative codes (-1 random, -2 top, -3 vertical row), and -1 is also the
	/// ERROR_INT value, so those two compare equal.
	/// </summary>
	public static int ERROR_INT					= -1;	//作为int类型无效值出现
	public static int SPAWN_TYPE_RANDOM			= -1;	//创建敌人的类型 - 随机
	public static int SPAWN_TYPE_TOP			= -2;	//创建敌人的类型 - 顶端
	public static int SPAWN_TYPE_VROW			= -3;	//创建敌人的类型 - 竖排
	public static float DEAD_LINE_X				= 1000;	//根据摄像机矩形范围傻瓜计算出来的出界线 x
	public static float DEAD_LINE_Y				= 1000;	//根据摄像机矩形范围傻瓜计算出来的出界线 y
	public static float RELOAD_CD				= 1;	//在屏幕上除了0发子弹后的装弹CD
	public static Vector3 SHOOT_START_POS		= new Vector3(-406f,6f,0f);	//发射子弹的起始位置
	/// <summary>
	/// Declared after DEAD_LINE_X and DEAD_LINE_Y, this gives (-1100, -1100, 0); moved above them
	/// it would read 0 and give (-100, -100, 0).
	/// </summary>
	public static Vector3 SPAWN_POS_NO_VIEW		= new Vector3(-DEAD_LINE_X - 100f,-DEAD_LINE_Y - 100f,0f);	//敌人不在屏幕上时的坐标
	/// <summary>
	/// The two limits span a 120-degree window centred on 90.
	/// </summary>
	public static float MIN_SHOOT_ANGLE			= 30f;	//最低发射角度
	public static float MAX_SHOOT_ANGLE			= 150f;	//最高发射角度
	/// <summary>
	/// The drag values rise 45 &lt; 80 &lt; 110, so both the normal-shot and fury limits sit below
	/// the maximum power.
	/// </summary>
	public static float DRAG_MAX_POWER			= 110f;	//拖拽的最大力度
	public static float DRAG_FURY_LIMIT			= 80f;	//拖拽的怒气极限
	public static float DRAG_SHOOT_LIMIT		= 45f;	//拖拽的普通发射极限
	public static float SPAWN_SPARK_CD			= 0.4f;	//创建火花的CD
	public static int MIN_ENEMY_REFLECTION_TIME	= 2;	//能加一的最小概率
	public static int MAX_ENEMY_REFLECTION_TIME	= 5;	//能加一的最大概率
	public static float ITEM_DISAPPEAR_TIME		= 10f;	//掉落物品的消失时间，单位秒
	public static int MAX_BAG_ITEM_NUM			= 3;	//包里最多装的物品数量
	public static Vector3 BAG1_POS				= new Vector3(142f,-233f,0f);	//包1的位置
	public static Vector3 BAG2_POS				= new Vector3(240f,-233f,0f);	//包2的位置
	public static Vector3 BAG3_POS				= new Vector3(330f,-233f,0f);	//包3的位置
	public static Vector3 ITEM_GOLD_TRANS_TARGET		= new Vector3(200f,450f,0f);	//RP位置
	public static Vector3 ITEM_GEM_TRANS_TARGET			= new Vector3(200f,400f,0f);	//钻石位置

	public static int ENEMY_SPAWN_MIN_X			= -199;	//敌人出发的x的最小值
	public static int ENEMY_SPAWN_MAX_X			= 111;	//敌人出发的x的最大值
	public static int ENEMY_SPAWN_ROW			= 6;	//一般情况下的排数
	/// <summary>
	/// (111 - (-199)) / 6 = 310 / 6 = 51.67, and the int cast truncates this to 51; it relies on
	/// the three fields above being initialized first.
	/// </summary>
	public static int ENEMY_SPAWN_ROW_WIDTH		= (int)((float)(ENEMY_SPAWN_MAX_X - ENEMY_SPAWN_MIN_X)/(float)ENEMY_SPAWN_ROW);
	//以上应该是常用刷敌行距
	public static int ENEMY_SPAWN_TOP			= 425;	//敌人顶端出生的y

	public static float ENEMY_SPAWN_VROW_CD		= 2.5f;	//竖刷的CD

	public static int Price_Bomb				= 120;	//radar	//使用道具价格--炸弹
	public static int Price_Ice					= 150;	//snow	//使用道具价格--
	public static int Price_Awake				= 200;	//eye	//使用道具价格--
	public static int Price_Scarecrow			= 300;	//使用道具价格--
	public static int Price_Vaccine				= 150;	//virus //使用道具价格--
	public static int Price_Wind				= 500;	//wind	//使用道具价格--
	public static int Price_GemToGold			= 10;	//钻石换金币 一换10	//使用道具价格--
	public static int Price_Launcher1			= 600;	//解锁道具1（发射器1） //使用道具价格--
	public static int Price_Launcher2			= 30;	//使用道具价格--
	/// <summary>
	/// Cooldowns exist only for the six usable items; GemToGold and the two launcher prices have
	/// none.
	/// </summary>
	public static int CD_Bomb					= 8;
	public static int CD_Ice					= 10;
	public static int CD_Awake					= 15;
	public static int CD_Scarecrow				= 15;
	public static int CD_Vaccine				= 10;
	public static int CD_Wind					= 30;

	public static int TimePerGameTurn			= 180;	//单轮游戏时间

	/// <summary>
	/// Left and right points mirror each other across x = 0, and layer 2 sits 150 units above layer
	/// 1.
	/// </summary>
	public static Vector3 BETTING_ITEM_START_LAYER_1_LEFT       = new Vector3(-400f, 150f); //下注界面物品左边第1层出生点
	public static Vector3 BETTING_ITEM_START_LAYER_2_LEFT       = new Vector3(-400f, 300f); //下注界面物品左边第2层出生点
	public static Vector3 BETTING_ITEM_START_LAYER_1_RIGHT      = new Vector3(400f, 150f);  //下注界面物品右边第1层出生点
	public static Vector3 BETTING_ITEM_START_LAYER_2_RIGHT      = new Vector3(400f, 300f);  //下注界面物品右边第2层出生点

	public static float BETTING_SPEED_SLOW                      = 100f;                     //慢速
	public static float BETTING_SPEED_NORMAL                    = 150f;                     //普通速度
	public static float BETTING_SPEED_FAST                      = 200f;                     //快速
	public static int   BETTING_TIME                            = 180;                      //下注界面的持续时间暂定180秒
	public static int   BETTING_MAX_BULLET_COUNT                = 10;                       //最大可购买攻击数
	public static int   BETTING_LEVEL1_COST                     = 100;                      //random全收的1回分的游戏价格  测试阶段100
	public static int   BETTING_LEVEL2_COST                     = 300;                      //random全收的1回分的游戏价格测试阶段300
	public static int   BETTING_LEVEL3_COST                     = 500;                      //random全收的1回分的游戏价格测试阶段500

	/// <summary>
	/// The key list and the amounts below are index-aligned, so entry i of one goes with entry i of
	/// the other; both must keep eight entries in the same order, with 0 at indices 3 and 7.
	/// </summary>
	public static string[] ANDROID_PLUGIN_BUYCOIN_AND_GMO_KEY   = {"BuyGold1", "BuyGold2", "BuyGold3", "BuyGold4", "BuyGem1", "BuyGem2", "BuyGem3", "BuyGem4"};
	public static int[] BUY_COIN_AND_GEM_NUMBER                 = {30, 75, 250, 0, 10000, 25000, 85000, 0}; //钱数跟钻石数对起来就是了，第四第八个默认0

	public static bool AUTO_SHOOT 								= false;// 是否自动发射---调试用

	public static int FENCE_X									= -235;//放置模型的场地中，边沿围栏x轴坐标

}
