/*
 * Turns touch drags on an NGUI widget into a virtual stick. On press, a plane through the hit
 * point is built facing the panel or camera. Each drag ray-casts onto that plane, moves target
 * there and clamps its local offset to ClampRadius. The offset times 1/ClampRadius is published as
 * joyStickPosX/Y, with one axis held at zero in OnlyX or OnlyY mode. On release,
 * SpringPositionUpdate eases target back to targetPosition, which stays at zero here, and zeroes
 * the outputs once close enough.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("NGUI/Interaction/JoyStick")]
public class UIJoyStick : MonoBehaviour
{
	public enum AxisType
	{
		OnlyX	= 0,
		OnlyY	= 1,
		Normal	= 2,
	}
    public float joyStickPosX;
	public float joyStickPosY;
	public Transform target;
    public AxisType currentAxis = AxisType.Normal;
    public float ClampRadius = 100f;
    private float posDivision;

    private Plane mPlane;
    private Vector3 mLastPos;
    private UIPanel mPanel;
    private bool mPressed = false;
    private Vector3 mMomentum = Vector3.zero;
    private float mScroll = 0f;
    private Bounds mBounds;
    private Vector3 scale = Vector3.one;

    private float delta;
    private Vector3 targetPosition = Vector3.zero;
    public float strength = 10f;
    private float mThreshold;

    void Start()
    {
        // Computed once, so a later change to ClampRadius does not rescale output. With 100, a
        // knob at local x 50 gives 0.5.
        posDivision = 1f / ClampRadius;
    }

    void FindPanel () { mPanel = (target != null) ? UIPanel.Find(target, false) : null; }
    void OnEnable () { StartCoroutine("SpringPositionUpdate"); }

    void OnPress (bool pressed)
    {
        if (enabled && NGUITools.GetActive(gameObject) && null != target)
        {
            mPressed = pressed;

            if (pressed)
            {
                mMomentum = Vector3.zero;
                mScroll = 0f;
                // The finger holds the knob now: a spring-back still running must not pull it.
                StopCoroutine("SpringPositionUpdate");
                SpringPosition sp = target.GetComponent<SpringPosition>();
                if (sp != null) sp.enabled = false;

                mLastPos = UICamera.lastHit.point;
                Transform t = UICamera.currentCamera.transform;
                // The plane's normal is the panel's (or camera's) back vector, so drags map onto
                // the panel surface through the first hit point.
                mPlane = new Plane((mPanel != null ? mPanel.cachedTransform.rotation : t.rotation) * Vector3.back, mLastPos);
                // The knob jumps to the touch at once rather than waiting for the first drag.
                setPos();
            }
            if (!pressed)
            {
                StartCoroutine("SpringPositionUpdate");
            }
        }
    }

    void setPos()
    {
        UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
        
        Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
        float dist = 0f;
        
        // A ray parallel to the plane misses, and the knob and outputs then keep their last
        // values.
        if (mPlane.Raycast(ray, out dist))
        {
			Vector3 currentPos = ray.GetPoint(dist);
            mLastPos = currentPos;
			if(currentAxis == AxisType.Normal){
				// 移动目标对象
				target.position = currentPos;
				// ClampMagnitude keeps the direction: local (120, 90) has length 150 and becomes
				// (80, 60), giving outputs 0.8 and 0.6 at radius 100. z is forced to 0.
				target.transform.localPosition = new Vector3(Vector3.ClampMagnitude(target.transform.localPosition, ClampRadius).x,
					Vector3.ClampMagnitude(target.transform.localPosition, ClampRadius).y,
					0);
				
				joyStickPosX = target.transform.localPosition.x * posDivision;
				joyStickPosY = target.transform.localPosition.y * posDivision;
			}else if(currentAxis == AxisType.OnlyX){
                target.position = new Vector3(currentPos.x, target.position.y, target.position.z);
				// The clamp measures the whole local vector, so a nonzero local y lowers the x
				// limit.
				target.transform.localPosition = new Vector3(Vector3.ClampMagnitude(target.transform.localPosition, ClampRadius).x,
					target.localPosition.y,
					0);
                joyStickPosX = target.transform.localPosition.x * posDivision;
				joyStickPosY = 0f;
			}else if(currentAxis == AxisType.OnlyY){
				target.position = new Vector3(target.position.x, currentPos.y, target.position.z);
				target.transform.localPosition = new Vector3(target.localPosition.x,
					Vector3.ClampMagnitude(target.transform.localPosition, ClampRadius).y,
					0);
				joyStickPosX = 0f;
                joyStickPosY = target.transform.localPosition.y * posDivision;
			}
        }
    }

    void OnDrag (Vector2 delta)
    {
        if (enabled && NGUITools.GetActive(gameObject) && null != target){
            setPos();
        }
    }

    /// <summary>
    /// Both values are cleared; the spring coroutine is not stopped.
    /// </summary>
    public void resetPos(){
        joyStickPosX = 0f;
        joyStickPosY = 0f;
        target.transform.localPosition = Vector3.zero;
    }

    void LateUpdate()
    {
        delta = Time.deltaTime;

        if (null == target) return;
        // While held, only the drag code moves the knob.
        if (mPressed)
        {
            // Disable the spring movement
            SpringPosition sp = target.GetComponent<SpringPosition>();
            if (null != sp) sp.enabled = false;
            mScroll = 0f;
        }
        else
        {
            // Apply momentum
            mMomentum += scale * (-mScroll * 0.05f);
            mScroll = NGUIMath.SpringLerp(mScroll, 0f, 20f, delta);
            if (mMomentum.magnitude > 0.0001f)
            {
                if (null == mPanel) FindPanel();
                if (null != mPanel)
                {
                    // Move the target
                    target.position += NGUIMath.SpringDampen(ref mMomentum, 9f, delta);
                    return;
                }
            }
            else mScroll = 0f;
        }
        // Dampen the momentum
        NGUIMath.SpringDampen(ref mMomentum, 9f, delta);
    }

    /// <summary>
    /// Runs from OnEnable and each release until the knob settles, then exits. Outputs are
    /// refreshed every frame, so they fall off smoothly instead of dropping to zero.
    /// </summary>
    IEnumerator SpringPositionUpdate()
    {
        for (;;)
        {
            delta = Time.deltaTime;

            // Set only while zero: 0.1% of the remaining distance, e.g. 0.1 for a release at (100,
            // 0). Once set, it is reused by later runs. If the distance is zero, the value stays 0
            // and the loop ends on its first pass.
            if (mThreshold == 0f)
                mThreshold = (targetPosition - target.localPosition).magnitude * 0.001f;

            target.localPosition = NGUIMath.SpringLerp(target.localPosition, targetPosition, strength, delta);
            if(currentAxis == AxisType.Normal){
                joyStickPosX = target.transform.localPosition.x * posDivision;
                joyStickPosY = target.transform.localPosition.y * posDivision;
            }else if(currentAxis == AxisType.OnlyX){
                joyStickPosX = target.transform.localPosition.x * posDivision;
                joyStickPosY = 0f;
            }else if(currentAxis == AxisType.OnlyY){
                joyStickPosX = 0f;
                joyStickPosY = target.transform.localPosition.y * posDivision;
            }
            // Within the threshold, the knob is snapped exactly onto the target and both outputs
            // are zeroed before the loop ends.
            if (mThreshold >= (targetPosition - target.localPosition).magnitude)
            {
                target.localPosition = targetPosition;
                joyStickPosX = 0f;
                joyStickPosY = 0f;
                break;
            }
            yield return 0;
        }
    }
}
