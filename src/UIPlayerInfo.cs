using UnityEngine;

/// <summary>
/// The player's grade, gold and diamonds, shown on the hub and on each equipment screen.
/// </summary>
public class UIPlayerInfo : MonoBehaviour
{
	public static UIPlayerInfo instance;

	public UILabel gradeLabel;
	public UILabel goldLabel;
	public UILabel diamondLabel;

	void Awake()
	{
		instance = this;
		init();
	}

	public void init()
	{
		gradeLabel.text = "" + GameData.gradeNum;
		goldLabel.text = "" + GameData.goldNum;
		diamondLabel.text = "" + GameData.diamondNum;
	}

	// The panel has no buttons of its own: a screen opened over it leaves it as it is.
	public void enableUI() { }

	public void disableUI() { }
}
