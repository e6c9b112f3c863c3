using UnityEngine;

/// <summary>
/// The phone's ad banner and the store's product ids.
/// </summary>
public static class Platform
{
	// 0 to 5 are the coin packs, not sold in this game; 6 to 8 the flash-sale packages.
	public static string[] coinSkus = new string[] { null, null, null, null, null, null, "sale_1", "sale_2", "sale_3" };

	public static void ShowFeatureView()
	{
		try
		{
			AndroidJavaClass jc = new AndroidJavaClass("com.kdivs.KdTool");
			jc.CallStatic("showFeatureView");
		}
		catch { }
	}

	public static void HideFeatureView()
	{
		try
		{
			AndroidJavaClass jc = new AndroidJavaClass("com.kdivs.KdTool");
			jc.CallStatic("hideFeatureView");
		}
		catch { }
	}
}
