using UnityEngine;

/// <summary>
/// The gesture area of the HUD: a drag on it, or on the held fire button, turns the player's robot,
/// scaled by the saved screen sensitivity.
/// </summary>
public class GestureRecognition : MonoBehaviour
{
	public bool isMove = true;
	public float rotateSpeed;  // degrees a layout unit of drag, at sensitivity 1

	void Start()
	{
		UIEventListener.Get(UIPlay.instance.btFire.gameObject).onDrag = onDragFire;
	}

	void OnDrag(Vector2 delta)
	{
		if (isMove)
		{
			RobotControl.instance.turn(delta.x * rotateSpeed * GameData.screenSensitivityRatio);
		}
	}

	void onDragFire(GameObject button, Vector2 delta)
	{
		OnDrag(delta);
	}
}
