/*
 * Logs its Awake and Start calls and draws an editable text field on each GUI pass.
 */
using UnityEngine;

public class Test_2 : MonoBehaviour {

	private int Num;
	private GUIStyle stl ;
	public int m_level = 56;

	void Awake()
	{
		Debug.Log (": "+ " Awake  ");
	}
	void Start () {
		Debug.Log (": "+ " Start  ");
		stl = new GUIStyle ();
	}
	
	// Update is called once per frame
	void Update () {
	}


	public string stringToEdit = "Hello World";
	private void OnGUI()
	{
		stringToEdit = GUI.TextField(new Rect(10, 10, 200, 20), stringToEdit,stl);
	}

	private void Counter()
	{
		Num = 0;
		for (int n=0; n<100;n++)
		{
			// n/10 is integer division, and the break comes after the add, so with m_level 56 the
			// loop sums n from 0 to 56, giving 32700.
			Num = Num+100+n/10*200;
			if(n==m_level)
			{
				break;
			}

		}

		Debug.Log (":Num    "+Num);
	}

}
