using UnityEngine;
using System.Collections.Generic;

public class HPManager : MonoBehaviour
{

	public GameObject HP_Prefab;
	public List<GameObject> HP_List;//血条队列

	// Use this for initialization
	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// Gives obj the first queued bar through BundleHP, then dequeues it; an empty HP_List throws.
	/// </summary>
	void Create(GameObject obj)
	{
		HP_List[0].active = true;
		obj.SendMessage("BundleHP", HP_List[0]);
		HP_List.RemoveAt(0);	}

	void RecoverHP()
	{
		
	}

}
