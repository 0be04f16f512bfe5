using UnityEngine;

public class PreLoad : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Keeps the screen from dimming while the menu loads.
		iPhoneSettings.screenCanDarken = false;	
		
		// Boot scene that immediately loads MainMenu in the background.
		Application.LoadLevelAsync("MainMenu");
	}
	
	// Update is called once per frame
	void Update () {
	}
	
}
