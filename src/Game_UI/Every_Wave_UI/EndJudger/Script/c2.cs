using UnityEngine;

public class c2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void test(){
		Debug.Log(":  c2 test  ");
	}
	
}
