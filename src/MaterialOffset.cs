using UnityEngine;

public class MaterialOffset : MonoBehaviour {

	public float Speed ;
	private float antToMoveUp ;
	// Use this for initialization
	void Start () {
		antToMoveUp = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
		antToMoveUp += Speed * Time.deltaTime;
		// The X offset grows without bound; at Speed 0.5, after 4 s it is -2.
		Vector2 antsMoving = new Vector2(-antToMoveUp / 1f, 1);
		renderer.material.SetTextureOffset("_MainTex", antsMoving);
	}
}
