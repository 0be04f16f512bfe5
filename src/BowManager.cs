/*
 * Spawns the equipped bow prefab, or the last entry of Bow, at a fixed position, and removes the
 * current bow together with every NPC-tagged arrow.
 */
using UnityEngine;
using EasyMotion2D;

public class BowManager : MonoBehaviour {

	public GameObject[] Bow;
	private GameObject CurrentBow;
	private int CurrentEquip;
	private GameObject[] Arrows;



	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void HideBow() {

	}

	void ShowBow() {

		// PlayerPrefs.GetInt returns 0 when the key is missing, so the first bow is used by
		// default.
		CurrentEquip = PlayerPrefs.GetInt("CurrentEquip");

		Instantiate(Bow[CurrentEquip],
					new Vector3(-405.68f, 8.36f, 0),Quaternion.identity);
		
	}


	void CreateTechBow() {
		Debug.Log(":  CreateTechBow  ");
		Instantiate(Bow[Bow.Length - 1], new Vector3(-405.68f, 8.36f, 0), Quaternion.identity);
		GameObject pBow = GameObject.FindGameObjectWithTag("Bow");
		if (pBow != null)
		{
			pBow.SendMessage("Init");
		}
	}

	void RemoveBow()
	{
		GameObject pObject = GameObject.FindGameObjectWithTag("Bow");
		if (pObject != null) {
			// ShowAllArrows reactivates pooled arrows so that RemoveAll's tag search, which finds
			// only active objects, can destroy them.
			pObject.SendMessage("ShowAllArrows");
			Destroy(pObject);
		}

		RemoveAll(); // 移除箭
	}

	void RemoveAll() {
		Arrows = GameObject.FindGameObjectsWithTag("NPC");
		
		foreach (GameObject pObject in Arrows) {
			Destroy(pObject);
		}
	}
}
