/*
 * Spins the object about the world z axis at Rate degrees per second while bRun is true; Start
 * clears bRun, so enable it afterwards.
 */
using UnityEngine;

public class AutoRotation : MonoBehaviour {

	public int	Rate = 600;

	private Vector3 rotAngle;
	private float rotateAngle;
	
	public bool bRun;
	private bool Direction_right;
	
	void Start ()
	{
		bRun = false;
		Direction_right = false;
	}
	
	void Update ()
	{
		AutoRun();
	}
	
	void AutoRun()
	{
		if(bRun == false)
			return;
		
		// The angle keeps growing without wrapping, and AngleAxis accepts values past 360.
		rotateAngle += Rate * Time.deltaTime;
		
		if(Direction_right)
			transform.rotation = Quaternion.AngleAxis(rotateAngle, -Vector3.forward);
		else
			transform.rotation = Quaternion.AngleAxis(rotateAngle, Vector3.forward);
	}
}
