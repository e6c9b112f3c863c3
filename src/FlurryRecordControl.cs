using UnityEngine;

public enum FlurryTitleID { Level, PlayerLevel, Stars, Store, Guide, View, LTO }

public enum FlurryStarsNameID { OneStar, TwoStars, ThreeStars }

/// <summary>The weapon tab of a store event: gun, laser, missile.</summary>
public static class FlurryStoreID
{
	public const int TYPE_1 = 1;
	public const int TYPE_2 = 2;
	public const int TYPE_3 = 3;
}

/// <summary>
/// Analytics events. The analytics service is not rebuilt: an event goes to the log.
/// </summary>
public static class FlurryRecordControl
{
	public static void FlurryRecord(FlurryTitleID titleID, int eventID, int value)
	{
		Debug.Log("Flurry " + titleID + " " + eventID + " " + value);
	}
}
