using UnityEngine;

public class LoadingManager1 : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// Without the shared data there is no target scene, so this scene stays.
		if(GameRunningData.m_pIns == null)
		{
			return;
		}

		Debug.Log(":  GameRunningData.m_pIns.NextScene  " + GameRunningData.m_pIns.NextScene);
		// Loads the scene named by NextScene in the background while this one shows.
		Application.LoadLevelAsync(GameRunningData.m_pIns.NextScene);
	}
	
	// Update is called once per frame
	void Update () {
	}

}
