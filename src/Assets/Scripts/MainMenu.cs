using UnityEngine;


/// <summary>
/// 牢腊机 皋春 皑..
/// </summary>
public class MainMenu : MonoBehaviour {
	
	
	
	// Use this for initialization
	/// <summary>
	/// Start this instance. 
	/// </summary>
	void Start () {
	
	}
	
	
	
	
	/// <summary>
	/// 夯牢屈..
	/// </summary>
	void InitPrefs() {
		
		
	}
	// Update is called once per frame
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
	
	}
	
}
