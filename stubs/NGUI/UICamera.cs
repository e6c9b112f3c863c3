// Stand-in for NGUI written for this project.
using UnityEngine;

// Goes on the UI camera object of a scene, beside its Camera. There is no screen to touch here:
// the console player and the tests touch objects through these calls. Several fingers may be
// down at once (fire held while the joystick is dragged), one a pressed object.
//   TouchPress(GameObject go)  presses go: OnPress(true). Refused if go is inactive or its
//                              UIButton is disabled. The touch starts at go's screen position.
//   TouchDrag(GameObject go, Vector2 delta)
//                              moves the finger on go by delta (layout units = pixels):
//                              OnDrag(delta) to go. Past 10 units in all, a BasedOnDelta
//                              touch will not click.
//   TouchRelease(GameObject go) lifts the finger on go (the last finger down when go is
//                              null): OnPress(false) to go, even if its button was disabled
//                              while held, then OnClick unless the click was cancelled.
//   TouchClick(GameObject go)  press, then release.
// Messages reach every component of the object (UIEventListener and the object's own OnPress,
// OnDrag, OnClick), and only while it is active and its UIButton, if any, is enabled.
// UI world units are layout units: the 800x480 screen is centred on the world origin.
public class UICamera : MonoBehaviour
{
	public enum ClickNotification { None, Always, BasedOnDelta }

	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 delta;
		public Vector2 totalDelta;
		public GameObject pressed;
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	public static RaycastHit lastHit;
	public static Camera currentCamera;
	// The touch whose event is being sent.
	public static MouseOrTouch currentTouch;

	static readonly System.Collections.Generic.List<MouseOrTouch> touches = new System.Collections.Generic.List<MouseOrTouch>();
	const float dragThreshold = 10f;

	public static void TouchPress(GameObject go)
	{
		if (!Accepts(go)) return;
		TouchRelease(go);
		UICamera ui = Object.FindObjectOfType<UICamera>();
		currentCamera = ui != null ? ui.GetComponent<Camera>() : null;
		Vector3 p = go.transform.position;
		currentTouch = new MouseOrTouch();
		currentTouch.pos = new Vector2(p.x + Screen.width * 0.5f, p.y + Screen.height * 0.5f);
		currentTouch.pressed = go;
		touches.Add(currentTouch);
		lastHit.point = p;
		Send(go, "OnPress", true);
	}

	public static void TouchDrag(GameObject go, Vector2 delta)
	{
		MouseOrTouch touch = Held(go);
		if (touch == null) return;
		currentTouch = touch;
		touch.delta = delta;
		touch.pos += delta;
		touch.totalDelta += delta;
		Send(touch.pressed, "OnDrag", delta);
		if (touch.clickNotification == ClickNotification.BasedOnDelta && touch.totalDelta.magnitude > dragThreshold)
			touch.clickNotification = ClickNotification.None;
	}

	public static void TouchRelease(GameObject go)
	{
		MouseOrTouch touch = Held(go);
		if (touch == null) return;
		currentTouch = touch;
		if (touch.pressed && touch.pressed.activeInHierarchy)
			touch.pressed.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		if (touch.clickNotification != ClickNotification.None) Send(touch.pressed, "OnClick", null);
		touches.Remove(touch);
	}

	public static void TouchClick(GameObject go)
	{
		TouchPress(go);
		if (Held(go) != null) TouchRelease(go);
	}

	/// <summary>The finger on go; with no go, the last finger down.</summary>
	public static MouseOrTouch Held(GameObject go)
	{
		touches.RemoveAll(t => !t.pressed);
		if (go == null) return touches.Count > 0 ? touches[touches.Count - 1] : null;
		return touches.Find(t => t.pressed == go);
	}

	static bool Accepts(GameObject go)
	{
		if (!go || !go.activeInHierarchy) return false;
		UIButton button = go.GetComponent<UIButton>();
		return button == null || button.isEnabled;
	}

	static void Send(GameObject go, string message, object arg)
	{
		if (Accepts(go)) go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
	}
}
