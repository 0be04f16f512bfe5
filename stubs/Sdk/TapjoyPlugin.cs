// Stand-in for the Tapjoy offer-wall SDK: the wall opens and never awards points; only a test's own
// call to AwardPoints raises earnedPointsEvent.
using System;
using UnityEngine;

public static class TapjoyPlugin
{
	public static event Action<int> earnedPointsEvent;
	public static int OpenedCount;

	public static void ShowOffers()
	{
		OpenedCount++;
		Debug.Log("Tapjoy offer wall opened");
	}

	/// <summary>For a test only: the offer wall awards points.</summary>
	public static void AwardPoints(int points)
	{
		if (earnedPointsEvent != null) earnedPointsEvent(points);
	}
}
