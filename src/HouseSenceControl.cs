using UnityEngine;

/// <summary>
/// The 3D robot house of the Main scene: shown behind the hub and the robots screen, closed for
/// the weapons screen.
/// </summary>
public class HouseSenceControl : Singleton<HouseSenceControl>
{
	public GameObject house;

	public void openHouseSence()
	{
		if (house) house.SetActive(true);
	}

	public void closeHouseSence()
	{
		if (house) house.SetActive(false);
	}

	/// <summary>The robots screen shows its robot inside the house.</summary>
	public void setRobotsShowPosition()
	{
		openHouseSence();
	}
}
