using UnityEngine;

/// <summary>
/// The shop (opened over the robots screen); only what the screens call is rebuilt.
/// </summary>
public class UIShop : MonoBehaviour
{
	public static UIShop instance;

	void Awake()
	{
		instance = this;
	}

	public void enableUI()
	{
	}
}
