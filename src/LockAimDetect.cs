/*
 * Update clears the lock every frame and rescans GameController's AIs and then its boss. It keeps
 * the active, living, visible one nearest the player, and on a tie the one met first stays.
 */
using UnityEngine;

/// <summary>
/// Locks the nearest enemy on the screen that still stands, the boss included.
/// </summary>
public class LockAimDetect : SingletonDontDestroy<LockAimDetect>
{
	[HideInInspector]
	public AIControl currentLockedAI;

	void Update()
	{
		currentLockedAI = null;
		if (null == GameController.instance || null == RobotControl.instance)
		{
			return;
		}
		foreach (AIControl ai in GameController.instance.aiCtrl)
		{
			lockIfNearer(ai);
		}
		lockIfNearer(GameController.instance.bossControl);
	}

	void lockIfNearer(AIControl ai)
	{
		if (null != ai && ai.gameObject.activeInHierarchy && !ai.hasDeath && ai.isVisible
			&& (null == currentLockedAI || ai.distanceToPlayer < currentLockedAI.distanceToPlayer))
		{
			currentLockedAI = ai;
		}
	}

	/// <summary>
	/// Both getters need a lock: currentLockedAI is null whenever nothing qualified this frame.
	/// </summary>
	public Vector2 getLockedAiScreenPos()
	{
		return currentLockedAI.getThisAiScreenViewPos();
	}

	public Vector2 getLockedAiWidthAndHeight()
	{
		return currentLockedAI.getThisAiWidthAndHeight();
	}
}
