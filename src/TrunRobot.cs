using UnityEngine;

/// <summary>
/// On a show robot: whether it jumps (else it pushes), and its slow turn while enabled.
/// </summary>
public class TrunRobot : MonoBehaviour
{
	public bool isJumpRobot;
	// Degrees a second.
	public float trunSpeed = 30f;

	void Update()
	{
		transform.localEulerAngles += new Vector3(0, trunSpeed * Time.deltaTime, 0);
	}
}
