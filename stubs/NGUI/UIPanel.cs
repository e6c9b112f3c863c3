// Stand-in for NGUI written for this project.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public Transform cachedTransform { get { return transform; } }

	// The nearest panel on trans or its parents; added to trans if there is none and createIfMissing.
	public static UIPanel Find(Transform trans, bool createIfMissing)
	{
		for (Transform t = trans; t != null; t = t.parent)
		{
			UIPanel panel = t.GetComponent<UIPanel>();
			if (panel != null) return panel;
		}
		return createIfMissing ? trans.gameObject.AddComponent<UIPanel>() : null;
	}
}
