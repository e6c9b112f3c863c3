// Stand-in for NGUI written for this project.
using UnityEngine;

// Goes on the UI camera object of a scene, beside its Camera. There is no screen to touch here:
// the console player and the tests touch objects through these calls, one touch at a time.
//   TouchPress(GameObject go)  presses go: OnPress(true). Refused if go is inactive or its
//                              UIButton is disabled. The touch starts at go's screen position.
//   TouchDrag(Vector2 delta)   moves the touch by delta (layout units = pixels): OnDrag(delta)
//                              to the pressed object. Past 10 units in all, a BasedOnDelta
//                              touch will not click.
//   TouchRelease()             OnPress(false) to the pressed object, then OnClick unless the
//                              click was cancelled; the touch ends.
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
	public static MouseOrTouch currentTouch;

	const float dragThreshold = 10f;

	public static void TouchPress(GameObject go)
	{
		if (!Accepts(go)) return;
		UICamera ui = Object.FindObjectOfType<UICamera>();
		currentCamera = ui != null ? ui.GetComponent<Camera>() : null;
		Vector3 p = go.transform.position;
		currentTouch = new MouseOrTouch();
		currentTouch.pos = new Vector2(p.x + Screen.width * 0.5f, p.y + Screen.height * 0.5f);
		currentTouch.pressed = go;
		lastHit.point = p;
		Send(go, "OnPress", true);
	}

	public static void TouchDrag(Vector2 delta)
	{
		if (currentTouch == null) return;
		currentTouch.delta = delta;
		currentTouch.pos += delta;
		currentTouch.totalDelta += delta;
		Send(currentTouch.pressed, "OnDrag", delta);
		if (currentTouch.clickNotification == ClickNotification.BasedOnDelta && currentTouch.totalDelta.magnitude > dragThreshold)
			currentTouch.clickNotification = ClickNotification.None;
	}

	public static void TouchRelease()
	{
		MouseOrTouch touch = currentTouch;
		if (touch == null) return;
		// The finger leaves even a button that was disabled while held.
		if (touch.pressed && touch.pressed.activeInHierarchy)
			touch.pressed.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		if (touch.clickNotification != ClickNotification.None) Send(touch.pressed, "OnClick", null);
		currentTouch = null;
	}

	public static void TouchClick(GameObject go)
	{
		TouchPress(go);
		if (currentTouch != null && currentTouch.pressed == go) TouchRelease();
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
