using UnityEngine;

public class HpController : MonoBehaviour {
	public UIProgressBar m_ProgressBar;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void ChangeHP(float Value){
		m_ProgressBar.Value = Value;
	}
	
	
}
