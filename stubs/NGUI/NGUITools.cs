// Stand-in for NGUI written for this project.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state) { go.SetActive(state); }

	public static bool GetActive(GameObject go) { return go && go.activeInHierarchy; }
}
