using UnityEngine;

public class MainMenuMovement : MonoBehaviour {
	public float scrollSpeed;
	private bool bRoll;
	// Use this for initialization
	void Start () {
		bRoll = true;	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(bRoll==false)
		{
			return ;
		}
		
		float offset = Time.time * scrollSpeed;
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(-offset, 0));
	}
	
	void StopRoll()
	{
		bRoll = false;
	}
	
	void StartRoll()
	{
		bRoll = true;
	}
}
