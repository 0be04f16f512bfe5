using UnityEngine;

public class TipsUnit : MonoBehaviour {

	public SpriteText TipsNumber;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void FreshTipsNumber( int n ) {
		if ( n > 0){
			TipsNumber.Text = n + string.Empty;
		}
		else {
			TipsNumber.Text = string.Empty;
		}
	}
}
