/*
 * Start runs only the float-format log; the other methods go uncalled within this class.
 */
using UnityEngine;

public class Test : MonoBehaviour {
	public GameObject father;
	public c2 c2Script;
	public int MaxLevel;
	public int nBase;
	public int AddRate;
	public int Counter ;
	// Use this for initialization
	void Start () 
	{
		FloatTest();
	}

	void FloatTest()
	{
		float f1 = 5.6789f;

		// F2 rounds to two decimals, so 5.6789 logs as 5.68.
		Debug.Log (": " + "  f1 " + f1.ToString("F2"));
	}

	void RandomTest2()
	{
		for (int i=0;i<20;i++) 
		{
			int n = 0;
			n = Random.Range(-5,5);
			Debug.Log (": " + " n  " + n );
		}
	}
	
	
	// Update is called once per frame
	void Update () { 
	}

	void CounterTalentPoint()
	{
		Counter = 0;
		// nBase is never reset, so it keeps growing across calls; with nBase 0, AddRate 10 and
		// MaxLevel 3, Counter ends at 10+20+30 = 60.
		for (int n=0; n<MaxLevel;n++)
		{

			nBase += AddRate;
			Counter += nBase;
		}

	}
	
	void RandomTest()
	{
	


		
		for (int i=0;i<20;i++) 
		{
			int n = 0;
		n = Random.Range(4,8);
		Debug.Log (": " + " n  " + n );
		}
	}
}
