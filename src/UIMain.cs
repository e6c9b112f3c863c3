/*
 * Awake wires every button to its handler and then to the shared click sound, clones one level
 * button per LevelData entry, adds the player-info panel and ends with enableUI. The robots,
 * weapons and special-equipment buttons destroy this hub before opening their screen. The sale
 * button keeps the hub and calls disableUI, and UISetting's exit calls enableUI again. Level
 * button i in btnLevels stands for level i + 1.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The robot house hub: the robots, weapons and special equipment screens, one button per level
/// of LevelData (enabled once unlocked), the flash-sale button while a sale runs, and the
/// player's grade and money.
/// </summary>
public class UIMain : MonoBehaviour
{
	public static UIMain instance;

	public UIButton btnRobots;
	public UIButton btnWeapons;
	public UIButton btnSpecialEquips;
	public UIButton btnSale;
	// The template each level button is cloned from, laid out by the UIGrid of its parent.
	public UIButton btnLevel;

	List<UIButton> btnLevels = new List<UIButton>();
	UIPlayerInfo uiPlayerInfo;

	void Awake()
	{
		instance = this;
		UIEventListener.Get(btnRobots.gameObject).onClick += OnClickRobots;
		UIEventListener.Get(btnWeapons.gameObject).onClick += OnClickWeapons;
		UIEventListener.Get(btnSpecialEquips.gameObject).onClick += OnClickSpecialEquips;
		UIEventListener.Get(btnSale.gameObject).onClick += OnClickSale;
		// These are added after the handlers, so each click runs its handler first and the sound
		// second, in subscription order.
		UIEventListener.Get(btnRobots.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
		UIEventListener.Get(btnWeapons.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
		UIEventListener.Get(btnSpecialEquips.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
		UIEventListener.Get(btnSale.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;

		UIGrid grid = btnLevel.transform.parent.GetComponent<UIGrid>();
		// The loop stops at the first ID with no LevelData, so level IDs must run without a gap
		// from 1.
		for (int id = 1; LevelData.getLevelData(id) != null; id++)
		{
			GameObject go = (GameObject)Instantiate(btnLevel.gameObject);
			go.name = "btnLevel_" + id.ToString("00");
			go.transform.parent = btnLevel.transform.parent;
			go.transform.localScale = Vector3.one;
			// Buttons go five to a row, placed by hand from the grid's cell size: id 7 sits at
			// column 1, row 1, so x = cellWidth and y = -cellHeight.
			go.transform.localPosition = new Vector3((id - 1) % 5 * grid.cellWidth, -((id - 1) / 5) * grid.cellHeight, 0);
			// The clone copies the template's active state, so it is switched on here.
			go.SetActive(true);
			go.GetComponentInChildren<UILabel>().text = "" + id;
			UIEventListener.Get(go).onClick += OnClickLevel;
			UIEventListener.Get(go).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
			btnLevels.Add(go.GetComponent<UIButton>());
		}

		GameObject playerInfo = SingletonDontDestroy<NewGameObject>.Instance.createUIPlayerInfo();
		playerInfo.transform.parent = transform;
		playerInfo.transform.localScale = Vector3.one;
		uiPlayerInfo = playerInfo.GetComponent<UIPlayerInfo>();

		// This runs last because it reads btnLevels and uiPlayerInfo, both set above.
		enableUI();
	}

	void OnClickRobots(GameObject button)
	{
		// Destroy takes effect at the end of the frame, so the next line still runs.
		Destroy(gameObject);
		UIControlLevel.instance.createRobotsShow();
	}

	void OnClickWeapons(GameObject button)
	{
		Destroy(gameObject);
		UIControlLevel.instance.createWeaponsShow();
	}

	void OnClickSpecialEquips(GameObject button)
	{
		Destroy(gameObject);
		UIControlLevel.instance.createSpecialEquipsShow();
	}

	void OnClickSale(GameObject button)
	{
		disableUI();
		UIControlLevel.instance.createSalesPromotion();
	}

	void OnClickLevel(GameObject button)
	{
		// The level is saved before the load because the Play scene's UIControlLevel.Awake reloads
		// GameData from PlayerPrefs.
		GameData.setCurrentPlayerLevel(PlayerLevelData.getPlayerLevelData(btnLevels.IndexOf(button.GetComponent<UIButton>()) + 1));
		Application.LoadLevel("Play");
	}

	public void disableUI()
	{
		btnRobots.isEnabled = false;
		btnWeapons.isEnabled = false;
		btnSpecialEquips.isEnabled = false;
		btnSale.isEnabled = false;
		foreach (UIButton b in btnLevels) b.isEnabled = false;
		uiPlayerInfo.disableUI();
	}

	/// <summary>Every button back on, each level's only while that level is unlocked, the sale's
	/// only while a sale runs.</summary>
	public void enableUI()
	{
		UISalesPromotion.Init();
		btnSale.gameObject.SetActive(UISalesPromotion.isStartSalePromotion && !UISalesPromotion.isEndSalePromotion);
		btnRobots.isEnabled = true;
		btnWeapons.isEnabled = true;
		btnSpecialEquips.isEnabled = true;
		btnSale.isEnabled = true;
		for (int i = 0; i < btnLevels.Count; i++)
			btnLevels[i].isEnabled = PlayerLevelData.getPlayerLevelData(i + 1).isUnlock == 1;
		uiPlayerInfo.enableUI();
		uiPlayerInfo.init();
	}
}
