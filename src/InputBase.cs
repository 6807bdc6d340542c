/*
 * Base for touchable objects: InputManager calls these handlers with a world point, and each
 * default ignores the touch and returns false. IsFocused decides whether the object gets raycast
 * hits or focus-list events.
 */
using UnityEngine;

public class InputBase : MonoBehaviour 
{
    protected bool focus = false;

    public bool IsFocused { get { return focus; } set { focus = value; } }

    public virtual bool OnTouchDown(Vector2 point)
    {

        return false;

    }

    public virtual bool OnTouchUp(Vector2 point)
    {
        return false;
    }

    public virtual bool OnTouchMove(Vector2 point)
    {
        return false;
    }

    public virtual bool OnTouchExit(Vector2 point)
    {
        return false;
    }
}
