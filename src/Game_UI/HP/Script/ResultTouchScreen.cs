/*
 * Pulses the material's alpha: it fades out at Rate per second until alpha reaches 0, then fades
 * back in until it reaches 1, and repeats.
 */
using UnityEngine;

public class ResultTouchScreen : MonoBehaviour {

	bool TurnDown= false;
	
	/// <summary>
	/// At 1.2, each fade takes about 0.83 seconds.
	/// </summary>
	public float Rate= 1.2f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if ( TurnDown ) {
			renderer.material.color =		
				new Color( renderer.material.color.r  , renderer.material.color.g ,
				renderer.material.color.b , renderer.material.color.a - Time.deltaTime*Rate) ;
			if ( renderer.material.color.a <= 0 ) {
				TurnDown = false;
			}
		} 
		else {
			renderer.material.color =		
				new Color( renderer.material.color.r  , renderer.material.color.g ,
				renderer.material.color.b , renderer.material.color.a +  Time.deltaTime*Rate) ;
			if ( renderer.material.color.a >= 1 ) {
				TurnDown = true;
			}
		}
		

	}
}
