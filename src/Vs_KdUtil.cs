using UnityEngine;

/// <summary>
/// The ad plugin's native ad of the given place.
/// </summary>
public static class Vs_KdUtil
{
	public static void showKd(int type)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.kdivs.KdTool");
		jc.CallStatic("showKds", "native", type);
	}
}
