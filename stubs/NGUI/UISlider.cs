// Stand-in for NGUI written for this project.
using UnityEngine;

// A horizontal slider: pressing or dragging on it sets the value from where the touch is along the
// width of its widget (on this object or its first child).
public class UISlider : MonoBehaviour
{
	[SerializeField] float mValue;

	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }

	void OnPress(bool pressed) { if (pressed) OnDrag(Vector2.zero); }

	void OnDrag(Vector2 delta)
	{
		UIWidget widget = GetComponentInChildren<UIWidget>();
		if (widget == null || UICamera.currentTouch == null) return;
		float left = widget.transform.position.x - widget.width * 0.5f + Screen.width * 0.5f;
		value = (UICamera.currentTouch.pos.x - left) / widget.width;
	}
}
