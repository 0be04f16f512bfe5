using UnityEngine;

public class LoadingManager : MonoBehaviour {
	public GameObject GameUIController ;
	public GameObject LoadingGroup;
	
	// Use this for initialization
	void Start () {
		Application.LoadLevelAsync("Game");
	}
	
	// Update is called once per frame
	void Update () {
	}

    void ShowLoading()
    {
        LoadingGroup.SetActiveRecursively(true);
    }

    void HideLoading()
    {
        LoadingGroup.SetActiveRecursively(false);
    }
}
