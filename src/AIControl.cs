using UnityEngine;

/// <summary>
/// An enemy robot on the flat ground: blood and shield, it walks to its target (the player's robot,
/// or the defended robot while it stands) and attacks it on a timer. It tells the HUD where it is
/// on the screen of the main camera.
/// </summary>
public class AIControl : MonoBehaviour
{
	public float maxBloodNum;
	public float maxShieldNum;
	[HideInInspector]
	public float currentBloodNum, currentShieldNum;
	[HideInInspector]
	public bool hasDeath = false;
	public float walkSpeed;
	public float attackDistance;
	public float attackInterval;  // seconds between attacks
	public float attackDamage;
	public Vector3 bodySize;  // width, height and depth in world units
	[HideInInspector]
	public bool isLead = false;  // a lesson's target: it stands and does not attack
	float attackPassTime = 0;

	protected virtual void Awake()
	{
		currentBloodNum = maxBloodNum;
		currentShieldNum = maxShieldNum;
	}

	protected virtual void Update()
	{
		if (hasDeath || isLead || GameController.instance.isGameOver)
		{
			return;
		}
		NPCDefense npcDefense = GameController.instance.npcDefense;
		bool toDefense = null != npcDefense && !npcDefense.hasDeath;
		Vector3 direction = (toDefense ? npcDefense.transform.position : RobotControl.instance.transform.position) - transform.position;
		direction.y = 0;
		if (direction.sqrMagnitude > 0.0001f)
		{
			transform.rotation = Quaternion.LookRotation(direction);
		}
		if (direction.magnitude > attackDistance)
		{
			transform.position += direction.normalized * walkSpeed * Time.deltaTime;
			return;
		}
		attackPassTime += Time.deltaTime;
		if (attackPassTime >= attackInterval)
		{
			attackPassTime = 0;
			if (toDefense)
			{
				npcDefense.damage(attackDamage);
			}
			else
			{
				RobotControl.instance.damage(attackDamage);
			}
		}
	}

	/// <summary>
	/// The shield takes the damage first. At no blood left the robot is down and leaves the field.
	/// </summary>
	public void damage(float num)
	{
		if (hasDeath)
		{
			return;
		}
		float toShield = Mathf.Min(currentShieldNum, num);
		currentShieldNum -= toShield;
		currentBloodNum -= num - toShield;
		if (currentBloodNum <= 0)
		{
			currentBloodNum = 0;
			hasDeath = true;
			gameObject.SetActive(false);
			GameController.instance.aiDeath(this);
		}
	}

	public bool isVisible
	{
		get
		{
			Vector3 pos = Camera.main.WorldToViewportPoint(bodyCenter());
			return pos.z > 0 && pos.x >= 0 && pos.x <= 1 && pos.y >= 0 && pos.y <= 1;
		}
	}

	public float distanceToPlayer
	{
		get { return Vector3.Distance(transform.position, RobotControl.instance.transform.position); }
	}

	Vector3 bodyCenter()
	{
		return transform.position + Vector3.up * bodySize.y * 0.5f;
	}

	/// <summary>
	/// The viewport position, for the arrow that points to it. Behind the camera it is mirrored and
	/// put on the bottom edge, so the arrow points to the side to turn to.
	/// </summary>
	public Vector2 getThisAiScreenPos()
	{
		Vector3 pos = Camera.main.WorldToViewportPoint(bodyCenter());
		if (pos.z < 0)
		{
			return new Vector2(1 - pos.x, 0);
		}
		return new Vector2(pos.x, pos.y);
	}

	/// <summary>
	/// The viewport position of the body's centre while it is on the screen.
	/// </summary>
	public Vector2 getThisAiScreenViewPos()
	{
		Vector3 pos = Camera.main.WorldToViewportPoint(bodyCenter());
		return new Vector2(pos.x, pos.y);
	}

	/// <summary>
	/// The body's size on the screen, in layout units (800x480).
	/// </summary>
	public Vector2 getThisAiWidthAndHeight()
	{
		Transform cam = Camera.main.transform;
		Vector3 half = cam.right * bodySize.x * 0.5f + cam.up * bodySize.y * 0.5f;
		Vector3 min = Camera.main.WorldToViewportPoint(bodyCenter() - half);
		Vector3 max = Camera.main.WorldToViewportPoint(bodyCenter() + half);
		return new Vector2(Mathf.Abs(max.x - min.x) * 800, Mathf.Abs(max.y - min.y) * 480);
	}
}
