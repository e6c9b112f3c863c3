// Stand-in for NGUI written for this project.
using UnityEngine;

// Springs its object's localPosition to target, then switches itself off.
public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		Transform t = transform;
		t.localPosition = NGUIMath.SpringLerp(t.localPosition, target, strength, Time.deltaTime);
		if ((target - t.localPosition).magnitude < 0.1f)
		{
			t.localPosition = target;
			enabled = false;
		}
	}
}
