/*
 * Turns the first finger or the left mouse button into touch phases each frame and sends them to
 * InputBase components. Objects hit by a 2D raycast get events only while unfocused. Objects added
 * with SetFocus get every phase but Began, wherever the pointer is, and only while their IsFocused
 * is true. It also tracks the pointer's world position and its change since the last frame.
 * GameManager calls Init when a layout starts, Release when it ends, and Process each frame while
 * not loading.
 */
using System.Collections.Generic;
using UnityEngine;

public class InputManager : MonoBehaviour
{
    public static InputManager Instance;
    public LayerMask touchInputMask;
    public LayerMask baloonsInputMask;
    private List<InputBase> focused;
    private Vector2 touchPosition;
    private Vector2 prevTouchPosition;
    private Vector2 deltaPosition;
    /// <summary>
    /// While true, Process returns early: no events are sent and the stored position stays
    /// unchanged.
    /// </summary>
    private bool lockTouchListener = false;
    public GameObject Empty;
    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        focused = new List<InputBase>();
        lockTouchListener = false;

        touchPosition = new Vector2();
        prevTouchPosition = new Vector2();
        deltaPosition = new Vector2();
    }

    /// <summary>
    /// Clears IsFocused on every focused object before dropping the list, so those objects receive
    /// raycast events again afterwards.
    /// </summary>
    public void Release()
    {
        for (int i = 0; i < focused.Count; i++)
        {
            focused[i].IsFocused = false;
        }

        focused.Clear();
        lockTouchListener = false;
    }

    public void LockListener(bool _lock)
    {
        lockTouchListener = _lock;
    }

    public bool IsListenerLocked()
    {
        return lockTouchListener;
    }

    public Vector2 GetTouchPosition()
    {
        return touchPosition;
    }

    public Vector2 GetDeltaPosition()
    {
        return deltaPosition;
    }

    /// <summary>
    /// Adds without checking for duplicates; an object added twice gets each event twice and needs
    /// two RemoveFocus calls.
    /// </summary>
    public void SetFocus(InputBase _focus)
    {
        focused.Add(_focus);
    }

    public void RemoveFocus(InputBase _focus)
    {
        focused.Remove(_focus);
    }

    /// <summary>
    /// Converts the screen point to world space and casts a zero-length 2D ray, with distance 20,
    /// against touchInputMask to find the object under it.
    /// </summary>
    void CheckTouch(TouchPhase phase, Vector3 position)
    {
        Vector3 checkPosition = Camera.main.ScreenToWorldPoint(position);


        RaycastHit2D hitInfo = Physics2D.Raycast(checkPosition, Vector2.zero, 20, touchInputMask);
        if (hitInfo.collider != null)
        {
            GameObject obj = hitInfo.transform.gameObject;
            // On a Fade-tagged object, and on any miss, a 3D ray is cast forward from z -10
            // against baloonsInputMask, and Empty is moved to the point at z 0 and shown.
            if (obj.tag == "Fade")
            {
                checkPosition.z = -10;
                RaycastHit hit;
                Physics.Raycast(checkPosition, Vector3.forward, out hit, 50, baloonsInputMask);
           
                Debug.DrawRay(checkPosition, Vector3.forward * 50, Color.green, 2.0f);
                Empty.transform.position = new Vector3(checkPosition.x, checkPosition.y, 0);
                Empty.SetActive(true);
            }
            InputBase input = obj.GetComponent<InputBase>();

            // Objects without an InputBase component get no event.
            if (!input)
            {

                return;

            }
            Touch(input, phase, hitInfo.point);
        
        }
        else
        {
            checkPosition.z = -10;
            RaycastHit hit;
            Physics.Raycast(checkPosition, Vector3.forward, out hit, 50, baloonsInputMask);
          
            Debug.DrawRay(checkPosition, Vector3.forward * 50, Color.green, 2.0f);
            Empty.transform.position = new Vector3(checkPosition.x, checkPosition.y, 0);
            Empty.SetActive(true);
        }

    }

    /// <summary>
    /// Sends the event only when the object's IsFocused equals focus, so a focused object ignores
    /// raycast hits and an unfocused one ignores focus-list calls. Moved and Stationary both go to
    /// OnTouchMove, and Canceled goes to OnTouchExit; the result is false when nothing is sent.
    /// </summary>
    bool Touch(InputBase input, TouchPhase phase, Vector2 point, bool focus = false)
    {
        bool res = false;

        if(input != null && input.IsFocused == focus)
        {
           

                if (phase == TouchPhase.Began)
                {
                    res = input.OnTouchDown(point);
                }

                if (phase == TouchPhase.Ended)
                {
                    res = input.OnTouchUp(point);
                }

            if (phase == TouchPhase.Stationary || phase == TouchPhase.Moved)
            {

                res = input.OnTouchMove(point);
            }
            if (phase == TouchPhase.Canceled)
            {
                res = input.OnTouchExit(point);
            }
              
        }

        return res;
    }

    void FocusedItems()
    {
        // Began is never sent from here, so focused objects get nothing when neither the button
        // nor a finger is active. A finger, when present, overrides the mouse values.
        TouchPhase phase = TouchPhase.Began;
        Vector3 position = new Vector3();

        if (Input.GetMouseButtonUp(0) || Input.GetMouseButton(0))
        {
            if (Input.GetMouseButtonUp(0))
            {
                phase = TouchPhase.Ended;
            }
            else if (Input.GetMouseButton(0))
            {
                phase = TouchPhase.Moved;
            }

            position = Input.mousePosition;
        }

        if (Input.touchCount > 0)
        {
            Touch finger = Input.GetTouch(0);

            phase = finger.phase;
            position = finger.position;
        }

        position = Camera.main.ScreenToWorldPoint(position);

        if (phase != TouchPhase.Began)
        {
            // Walked backwards so a handler that calls RemoveFocus on itself does not make the
            // loop skip the next entry.
            for (int i = focused.Count - 1; i >= 0; i--)
            {
                InputBase input = focused[i];

                Touch(input, phase, position, true);
            }
        }
    }

    public void Process()
    {
        prevTouchPosition = touchPosition;

        if (lockTouchListener)
        {
            return;
        }

        FocusedItems();

        // A touch is also reported as the mouse, so the mouse is read only when no finger is down.
        if (Input.touchCount == 0 && Input.GetMouseButtonDown(0))
        {
            CheckTouch(TouchPhase.Began, Input.mousePosition);
        }
        else if (Input.touchCount == 0 && Input.GetMouseButtonUp(0))
        {
            CheckTouch(TouchPhase.Ended, Input.mousePosition);
        }
        else if (Input.touchCount == 0 && Input.GetMouseButton(0))
        {
            CheckTouch(TouchPhase.Moved, Input.mousePosition);
        }

        // The mouse position is used by default; a finger on screen replaces it.
        touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (Input.touchCount > 0)
        {
            Touch finger = Input.GetTouch(0);

            CheckTouch(finger.phase, finger.position);

            touchPosition = Camera.main.ScreenToWorldPoint(finger.position);
        }

        // Example: a touch at world x 2 last frame and 2.5 now gives a delta x of 0.5.
        deltaPosition = touchPosition - prevTouchPosition;
    }
}
