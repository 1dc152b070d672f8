/*
 * Turns a UI component into a pressable button that reports press, cancel and click to the
 * callbacks assigned to onDown, onCancel and onClick. Every instance polls input each frame and
 * raycasts from the camera on the object named "UICamera" against 2D colliders. Touches use the
 * shared mapForTouch, and the mouse uses the shared button field, to remember which button a press
 * began on. That button alone later gets the end or cancel. Pressing shrinks the button, and a
 * cancel grows it back over several frames.
 */
using UnityEngine;
using System.Collections.Generic;
using Nagument;
using System;
using System.Security.Cryptography;
using LitJson;

public class MButton : MUIComponent
{
    /// <summary>
    /// All three callbacks receive the button that raised them, so one handler can serve several
    /// buttons.
    /// </summary>
    public delegate void Func(MButton target);
    public Func onClick = null;
    public Func onCancel = null;
    public Func onDown = null;
    /// <summary>
    /// Set by OnTouchCanceled; while true, Update grows the scale back toward baseScale.x and then
    /// clears it.
    /// </summary>
    bool flagCancel = false;
    public Vector2 baseScale = Vector2.zero;

    public bool flagScale = true;
    bool _enable = true;

    /// <summary>
    /// Static and shared by every MButton, mapping a touch's fingerId to the button it began on, so
    /// whichever instance handles the end or cancel first removes the entry and later instances
    /// find nothing.
    /// </summary>
    public static Dictionary<int, GameObject> mapForTouch = new Dictionary<int, GameObject>();
	/// <summary>
	/// Records the resting scale and, unless flagNoResizeCollider is set, fits a BoxCollider2D to
	/// width by height or else a CircleCollider2D to half the width.
	/// </summary>
	public virtual void Start () 
	{
        baseScale = transform.localScale;
        if (flagNoResizeCollider == false)
        {
            var collider = GetComponent<BoxCollider2D>();
            if (collider != null) { collider.size = new Vector2(width, height); }
            else
            {
                var collider2 = GetComponent<CircleCollider2D>();
                if (collider2 != null) { collider2.radius = width * 0.5f; }
            }
        }
	}


    /// <summary>
    /// Mouse counterpart of mapForTouch: the button the left mouse press began on, or null.
    /// </summary>
    public static GameObject button;
    public virtual void Update()
    {
        // The mouse branch runs only in frames with no touches.
        if (Input.touchCount > 0)
        {
            Touch[] myTouches = Input.touches;
            for (int i = 0; i < myTouches.Length; i++)
            {
                var touch = myTouches[i];

                var ray = GameObject.Find("UICamera").GetComponent<Camera>().ScreenPointToRay(touch.position);
                var hit = Physics2D.Raycast(ray.origin, ray.direction);
                if (touch.phase == TouchPhase.Began)
                {
                    if (hit.collider != null && hit.collider.gameObject == this.gameObject)
                    {
                        Debug.Log("touch");
                        mapForTouch.Add(touch.fingerId, gameObject);
                        OnTouchBegan();

                    }
                }
                else if (touch.phase == TouchPhase.Canceled)
                {
                    // Canceled and Ended dispatch through the map rather than the raycast, so the
                    // button where the touch began gets the event even if the finger is now
                    // elsewhere.
                    GameObject obj;
                    mapForTouch.TryGetValue(touch.fingerId, out obj);
                    mapForTouch.Remove(touch.fingerId);
                    if (obj != null)
                    {
                        obj.GetComponent<MButton>().OnTouchCanceled();
                    }
                }
                else if (touch.phase == TouchPhase.Ended)
                {
                    GameObject obj;
                    mapForTouch.TryGetValue(touch.fingerId, out obj);
                    mapForTouch.Remove(touch.fingerId);
                    if (obj != null)
                    {
                        obj.GetComponent<MButton>().OnTouchEnded();
                    }
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    GameObject obj;
                    mapForTouch.TryGetValue(touch.fingerId, out obj);
                    // A finger that slides onto empty space or another button cancels the one it
                    // began on. When it began on no button, obj is null and nothing is canceled.
                    if (hit.collider != null && hit.collider.gameObject == obj)
                    {

                        OnTouchMoved();
                    }
                    else
                    {
                        mapForTouch.Remove(touch.fingerId);
                        if (obj != null)
                        {
                            obj.GetComponent<MButton>().OnTouchCanceled();
                        }
                    }
                }
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {

                var ray = GameObject.Find("UICamera").GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                var hit = Physics2D.Raycast(ray.origin, ray.direction);
                if (hit.collider != null && hit.collider.gameObject == this.gameObject)
                {
                    OnTouchBegan();
                    button = this.gameObject;
                }
            }
            if (Input.GetMouseButton(0))
            {
                var ray = GameObject.Find("UICamera").GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                var hit = Physics2D.Raycast(ray.origin, ray.direction);
                // Dragging the cursor off the pressed button cancels it and clears button, so the
                // later mouse release produces no click.
                if (hit.collider != null && hit.collider.gameObject == button)
                {
                    OnTouchMoved();
                }
                else if (button != null)
                {
                    button.GetComponent<MButton>().OnTouchCanceled();
                    button = null;
                }
            }
            if (Input.GetMouseButtonUp(0))
            {

                if (button != null)
                {
                    button.GetComponent<MButton>().OnTouchEnded();
                    button = null;
                }
            }
        }

        

        // With baseScale.x 1 and a pressed scale of 0.8, each frame multiplies by 1.03; eight
        // frames give about 1.013, and the next frame sets it to exactly 1.
        if (flagCancel)
        {
            if (scaleX < baseScale.x)
            {
                scaleY = scaleX = scaleY * 1.03f;
            }
            else
            {
                scaleY = scaleX = baseScale.x;
                flagCancel = false;
            }
        }
	}

    public void OnTouchMoved()
    {

    }

    public void OnTouchEnded()
    {
        // Both axes are reset from baseScale.x, and this also runs when flagScale is false.
        scaleX = scaleY = baseScale.x;
        if (onClick != null) onClick(this);
    }
    public void OnTouchCanceled()
    {
        flagCancel = true;
        if (onCancel != null) onCancel(this);
    }
    public void OnTouchBegan()
    {
        if (flagScale)
        {
            // A press shrinks the button to 80% of baseScale.x, for example 1 becomes 0.8.
            scaleX = scaleY = baseScale.x * 0.8f;
        }
        if (onDown != null) onDown(this);
    }
    public void enableBtnOnSec(int sec)
    {
        enable = false;
        // The method is looked up by its name string, so renaming enableTrue stops the re-enable.
        Invoke("enableTrue", sec);
    }
    void enableTrue()
    {
        this.enable = true;
    }
    /// <summary>
    /// Setting this also toggles the Collider2D, so a disabled button, drawn at half alpha, is
    /// missed by the raycasts in Update and cannot be pressed.
    /// </summary>
    public bool enable
    {
        get { return _enable; }
        set
        {
            _enable = value;
            var collider = GetComponent(typeof(Collider2D)) as Collider2D;
            if (enable)
            {
                alpha = 1;
                collider.enabled = true;
            }
            else
            {
                alpha = 0.5f;
                collider.enabled = false;
            }
        }
    }


    /// <summary>
    /// Checked only in Start, so it must be set before Start runs.
    /// </summary>
    public bool flagNoResizeCollider = false;
    public int indexBtn = 0;
}
