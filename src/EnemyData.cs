using UnityEngine;

public class EnemyData : MonoBehaviour
{

	/// <summary>
	/// Static fields are shared by all instances and are not shown in the Inspector.
	/// </summary>
	public static int BaseHP_YuanShiRen = 90;
	public static int BaseHP_BaoZi = 95;
	public static int BaseHP_YeZhu = 300;
	public static int BaseHP_TouShiRen = 120;
	public static int BaseHP_FeiLong = 115;
	public static int BaseHP_XingXing = 800;
	public static int BaseHP_TouShiChe = 1300;


	public static float IceDeltaTime = 6.0f;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
