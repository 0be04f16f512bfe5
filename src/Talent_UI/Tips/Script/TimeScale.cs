/*
 * Debug speed control: OnGUI maps held keys backtick, 1, 2, 3 and 4 to time scales 0.5, 1, 2, 3
 * and 4. In debug mode, Update shows the current scale on the bitmap text renderer.
 */
using UnityEngine;
using EasyMotion2D;


public class TimeScale : MonoBehaviour {
	
	BitmapFontTextRenderer text;

	public bool bDebug=false;
	bool bEdit=false;
	
	float time=0;
	int FPS=0;
	int frames=0;
	

	
	// Use this for initialization
	void Start () {
		text = GetComponent<BitmapFontTextRenderer>();
		time = Time.realtimeSinceStartup;
		bEdit = false;
	}
	
	// Update is called once per frame
	void Update () {
		frames++;
		// FPS refreshes once per real second and gates keys 1 and 2, which work only at 20 FPS or
		// more.
		if (Time.realtimeSinceStartup - time >1){
			time = Time.realtimeSinceStartup;
			FPS = frames;
			frames = 0;
		}
		if ( !bDebug ) return;

		if ( text == null ) return;		
		text.text = Time.timeScale.ToString("F2");
	}

	void OnGUI(){
		if (Input.GetKey("`")){
			Time.timeScale = 0.5f;
		}
		if ( Input.GetKey("1") && FPS >=20){

			Time.timeScale = 1.0f;
			}
		if (Input.GetKey("2") && FPS >=20){

			Time.timeScale = 2.0f;
		}
		if (Input.GetKey("3")){
			Time.timeScale = 3.0f;
		}
		if (Input.GetKey("4")){
			Time.timeScale = 4.0f;
		}
	
		if ( !bDebug ) return;
	
		// Only in debug mode is the scale capped at 6.
		if ( Time.timeScale >= 6f )	{
			Time.timeScale = 6f;
		}

		
	}
	
	private void DebugStart() {
		bEdit = true;
	}
	
	private void DebugFinish(){
		bEdit = false;
	}

	
	
	
}
