// Stand-in for NGUI written for this project.
using UnityEngine;

/// <summary>
/// Relays only click, press and drag, while NGUI's listener also relays hover, select, drop and
/// keys.
/// </summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public VectorDelegate onDrag;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}

	// Reached by UICamera's messages.
	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool pressed) { if (onPress != null) onPress(gameObject, pressed); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
}
