/*
 * Shows and hides a shop item's attached objects (the E object, the description group, and the gem
 * icon with its number) by switching their active state.
 */
using UnityEngine;

public class ShopUnit : MonoBehaviour {
	public GameObject E;
	public GameObject DescriptionGroup;
	public GameObject GemIcon; 
	public GameObject GemNumber;
	void HideGemIcon()
	{
		// GemIcon and GemNumber must both be assigned before this runs, as neither is
		// null-checked.
		GemIcon.active = false;
		GemNumber.active = false;
	}
	
	void HideGrayBackground()
	{
		
	}
	
	void ShowHalo()
	{
		if(DescriptionGroup!=null)
		{
			// SetActiveRecursively also switches every child, so the whole description group is
			// shown or hidden, not just its root.
			DescriptionGroup.SetActiveRecursively(true);
		}
	}
	
	void HideHalo()
	{
		if(DescriptionGroup!=null)
		{
			DescriptionGroup.SetActiveRecursively(false);
		}
	}
	
	void FreshNumber(int Number)
	{
		
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void ShowE()
	{
		if(E!=null)
		{
			E.active = true;
		}
	}
	
	void HideE()
	{
		if(E!=null)
		{
			E.active = false;
		}
	}
}
