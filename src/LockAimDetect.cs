using UnityEngine;

/// <summary>
/// Locks the nearest enemy on the screen that still stands, and keeps it until it falls or leaves
/// the screen.
/// </summary>
public class LockAimDetect : SingletonDontDestroy<LockAimDetect>
{
	[HideInInspector]
	public AIControl currentLockedAI;

	void Update()
	{
		if (null == GameController.instance || null == RobotControl.instance)
		{
			currentLockedAI = null;
			return;
		}
		if (null != currentLockedAI && currentLockedAI.gameObject.activeInHierarchy && !currentLockedAI.hasDeath && currentLockedAI.isVisible)
		{
			return;
		}
		currentLockedAI = null;
		foreach (AIControl ai in GameController.instance.aiCtrl)
		{
			if (ai.gameObject.activeInHierarchy && !ai.hasDeath && ai.isVisible
				&& (null == currentLockedAI || ai.distanceToPlayer < currentLockedAI.distanceToPlayer))
			{
				currentLockedAI = ai;
			}
		}
	}

	public Vector2 getLockedAiScreenPos()
	{
		return currentLockedAI.getThisAiScreenViewPos();
	}

	public Vector2 getLockedAiWidthAndHeight()
	{
		return currentLockedAI.getThisAiWidthAndHeight();
	}
}
