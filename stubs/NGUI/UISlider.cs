// Stand-in for NGUI written for this project.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	[SerializeField] float mValue;

	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}
