// Stand-in for NGUI written for this project.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public Color defaultColor = Color.white;
	Color disabledColor = Color.gray;
	[SerializeField] bool mIsEnabled = true;

	// A disabled button gets no touch events: UICamera checks this before each message.
	public bool isEnabled
	{
		get { return mIsEnabled; }
		set { mIsEnabled = value; UpdateColor(value, true); }
	}

	// Tints the widget on this object, or else its first child widget. There is no colour tween
	// here, so every change is immediate.
	public void UpdateColor(bool shouldBeEnabled, bool immediate)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget == null) widget = GetComponentInChildren<UIWidget>();
		if (widget != null) widget.color = shouldBeEnabled ? defaultColor : disabledColor;
	}
}
