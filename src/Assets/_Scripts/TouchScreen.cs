/*
 * Pulses the material's alpha, lowering it by Rate per second to 0 and then raising it back to 1;
 * at Rate 1.2 each half takes about 0.83 s.
 */
using UnityEngine;

public class TouchScreen : MonoBehaviour {
	private bool TurnDown;
	public float Rate = 1.2f;
	// Use this for initialization
	void Start () {
		TurnDown = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(TurnDown)
		{
			renderer.material.color = new Color(renderer.material.color.r,renderer.material.color.g,renderer.material.color.b,renderer.material.color.a-Time.deltaTime*Rate);
			// The last step can overshoot past 0 or 1 before the direction flips.
			if(renderer.material.color.a<=0.0f)
			{
				TurnDown = false;
			}
		}
		else
		{
			renderer.material.color = new Color(renderer.material.color.r,renderer.material.color.g,renderer.material.color.b,renderer.material.color.a+Time.deltaTime*Rate);
			if(renderer.material.color.a>=1.0f)
			{
				TurnDown = true;
			}
		}
	}
}
