/*
 * Shows one tutorial or mission hint at a time on a panel that slides down into view and can later
 * slide back out. setHintInfo picks the text by the hint's enum position, then sets colours, the
 * label position and the slide-in target appearUIPos. Some hint types then schedule their own
 * hide. AppearUI and DisappearUI share isAppearUIPos: a hide loop that sees a slide-in start stops
 * moving the panel so the two motions don't fight. The instance is created on first access and
 * parented under UIControlLevel.
 */
using UnityEngine;
using System.Collections;

public class UIHintPanel : MonoBehaviour {
	public enum PlayHintType {
		RobotWalk,
		RobotRotate,
		GunFire,
		LaserFire,
		MissileFire,
		FireControl,
		DefenseLevel,
		BossLevel,
		SnipeLevel,
		LetTryUpgradeWeapon,
		TryUpgradeWeapon,
		TryNewWeapon,
		ClickNewWeapon,
		ChooseLaser,
		ChooseThisLaser,
		BuyLaserWeapon,
		EquipWeapon,
		ClickRobot,
		LetTryUpgradeRobot,
		BuyNewRobot,
		EquipRobot,
		UpgradeRobot,
		TryNewRobot,
	}
	/// <summary>
	/// Indexed by (int)PlayHintType, so entries must stay in the enum's order; both hold 23 items,
	/// and adding a hint type without a string here throws when indexing.
	/// </summary>
	private static string[] playHintInfos = new string[]{
		"使用操纵杆移动机器人.", "您可以通过屏幕边缘的光标从视图中找到敌人.", "按住机枪按钮射击附近的敌人.",
		"激光可以攻击远处的敌人，并且伤害会随着持续时间而增加.", "锁定敌人时发射导弹.", "按住开火按钮在其上滑动以瞄准敌人.",
		"任务：保护我们的机器人.", "任务：杀死敌人的机器人.", "任务：杀死敌人的运输工具.",
		"让我们尝试升级您的武器.", "尝试升级您的新武器", "好，让我们现在尝试您的新武器.",
		"让我们尝试一种新型武器", "选择激光武器 ", "选择标准激光", "购买标准激光.",
		"在机器人上装备新武器.", "您可能需要功能更强大的机器人来面对新的挑战，请单击此处购买新的机器人.", "让我们尝试升级您的机器人.",
		"点击这里购买探索者", "装备新的机器人", "升级新机器人", "好，让我们尝试一下您的新机器人"
	};
	private static int MAXHINTINFOLABELLENGTH = 60;
	private static UIHintPanel instance;
	/// <summary>
	/// Lazily builds the panel from NewGameObject's factory and attaches it under UIControlLevel
	/// with scale reset to one. Later calls return that cached component.
	/// </summary>
	public static UIHintPanel Instance{
		get {
			if(instance == null){
				GameObject gameObject = NewGameObject.Instance.createUIHintPanel();
				gameObject.transform.parent = UIControlLevel.instance.transform;
				gameObject.transform.localScale = Vector3.one;
				instance = gameObject.transform.GetComponent<UIHintPanel>();
			}
			return instance;
		}
	}
	public UILabel hintInfoLabel;
	public UILabel hintLaser;

	private string laserAttention = "激光在短时间内无害";
	private string robotRotateAttention = "在屏幕上滑动以找到目标.";

	private Vector3 hintInfoLabelWeapon = new Vector3(-210f, 180f, 0f);
	private Vector3 hintInfoLabelNormal = new Vector3(-210f, 215f, 0f);
	private bool isAppearUIPos = false;
	private Vector3 appearUIPos = new Vector3(0f, 0f, 0f);
	private Vector3 disappearUIPos = new Vector3(0f, 120f, 0f);

	void Update () {
	
	}

	public void setHintInfo(PlayHintType playHintType){
		// Started by name so setThisDestroy can stop it with StopCoroutine("AppearUI").
		StartCoroutine("AppearUI");
		string hintInfo = playHintInfos[(int)playHintType];
		hintInfo = PublicTools.completionString(hintInfo, MAXHINTINFOLABELLENGTH);
		hintInfoLabel.text = hintInfo;
		
		// These two types fill the second label and slide to y 0. Every other type slides to y 25
		// with a red second label whose text is left unchanged.
		if(playHintType == PlayHintType.LaserFire || playHintType == PlayHintType.RobotRotate){
			if(playHintType == PlayHintType.LaserFire){
				hintLaser.text = laserAttention;
			}else{
				hintLaser.text = robotRotateAttention;
			}
			appearUIPos = new Vector3(0f, 0f, 0f);
			hintInfoLabel.color = Color.red;
			hintLaser.color = Color.yellow;
		}else{
			appearUIPos = new Vector3(0f, 25f, 0f);
			hintInfoLabel.color = Color.yellow;
			hintLaser.color = Color.red;
		}
		
		// Shop and try-out hints move the main label lower and override the slide target to y 60.
		if(playHintType == PlayHintType.LetTryUpgradeWeapon || playHintType == PlayHintType.TryUpgradeWeapon ||
			playHintType == PlayHintType.TryNewWeapon || playHintType == PlayHintType.ClickNewWeapon ||
			playHintType == PlayHintType.ChooseLaser || playHintType == PlayHintType.BuyLaserWeapon ||
			playHintType == PlayHintType.ChooseThisLaser || playHintType == PlayHintType.EquipWeapon ||
			playHintType == PlayHintType.TryNewRobot){
			
			hintInfoLabel.transform.localPosition = hintInfoLabelWeapon;
			appearUIPos = new Vector3(0f, 60f, 0f);
		}else{
			hintInfoLabel.transform.localPosition = hintInfoLabelNormal;
		}
		
		// Mission hints hide themselves after 10 seconds. The inner check is always true for these
		// three types, so the label is red.
		if(playHintType == PlayHintType.DefenseLevel || playHintType == PlayHintType.BossLevel || playHintType == PlayHintType.SnipeLevel){
			if(playHintType != PlayHintType.LaserFire && playHintType != PlayHintType.RobotRotate){
				hintInfoLabel.color = Color.red;
			}
			Invoke("setThisDestroy", 10f);
		}else{
			if(playHintType != PlayHintType.LaserFire && playHintType != PlayHintType.RobotRotate){
				hintInfoLabel.color = Color.yellow;
			}
		}
		// Try-out hints hide after 3 seconds instead.
		if(playHintType == PlayHintType.TryNewRobot || playHintType == PlayHintType.TryNewWeapon){
			Invoke("setThisDestroy", 3f);
		}
	}
	
	private void setThisDestroy(){
		// A slide-in still running would pull the panel back into view, so it ends here.
		StopCoroutine("AppearUI");
		isAppearUIPos = false;
		StartCoroutine(DisappearUI());
	}
	
	/// <summary>
	/// Acts only if a panel already exists and never creates one through Instance.
	/// </summary>
	public static void setDestroy(){
		if(null != instance){
			instance.setThisDestroy();
		}
	}
	
	IEnumerator AppearUI(){
		isAppearUIPos = true;
		float posPercent = 0f;
		this.transform.localPosition = disappearUIPos;
		// Progress grows 2 per second, and Lerp clamps it at 1. The panel therefore arrives after
		// about 0.5 s, and the loop runs about 1 s in all, keeping isAppearUIPos true that long.
		while(posPercent <= 2f){
			this.transform.localPosition = Vector3.Lerp(disappearUIPos, appearUIPos, posPercent);
			posPercent += Time.deltaTime * 2f;
			yield return null;
		}
		isAppearUIPos = false;
	}
	
	IEnumerator DisappearUI(){
		// Progress grows 1 per second, so the slide-out takes about 1 s. It starts by snapping to
		// appearUIPos.
		float posPercent = 0f;
		this.transform.localPosition = appearUIPos;
		// Stops early when a new slide-in starts after this hide, then snaps to the hidden position
		// and leaves the panel to that slide-in.
		while (posPercent <= 2f && !isAppearUIPos){
			this.transform.localPosition = Vector3.Lerp(appearUIPos, disappearUIPos, posPercent);
			posPercent += Time.deltaTime;
			yield return null;
		}
		this.transform.localPosition = disappearUIPos;
	}
}
