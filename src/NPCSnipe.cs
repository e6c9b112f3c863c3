using UnityEngine;

/// <summary>
/// The transport of the Snipe level: it drives away from the player's robot along a straight path
/// of snipePathLength. Downing it wins the level; at the end of its path it has got away.
/// </summary>
public class NPCSnipe : AIControl
{
	public float snipePathLength;
	[HideInInspector]
	public float currentWalkPathLength = 0;

	void Start()
	{
		Vector3 away = transform.position - RobotControl.instance.transform.position;
		away.y = 0;
		transform.rotation = Quaternion.LookRotation(away);
	}

	protected override void Update()
	{
		if (hasDeath || GameController.instance.isGameOver)
		{
			return;
		}
		float step = Mathf.Min(walkSpeed * Time.deltaTime, snipePathLength - currentWalkPathLength);
		currentWalkPathLength += step;
		transform.position += transform.forward * step;
		if (currentWalkPathLength >= snipePathLength)
		{
			GameController.instance.setGameOver(false);
		}
	}
}
