using UnityEngine;

/// <summary>
/// Start, Update and BlingStart are all empty, so this component has no behaviour.
/// </summary>
public class Bling : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void BlingStart(){
	}
}
