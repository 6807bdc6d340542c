/*
 * Gives the world-space edges and size of the main camera's view, recomputed on each read from the
 * screen's bottom-left and top-right corners. Because z is 0, these match the visible edges only
 * for an orthographic camera.
 */
using UnityEngine;

public static class GetScreen
{
    public static float left
    {
        get
        {
            return Camera.main.ScreenToWorldPoint(Vector3.zero).x;
        }
    }

    public static float right
    {
        get
        {
            return Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0)).x;
        }
    }

    public static float bottom
    {
        get
        {
            return Camera.main.ScreenToWorldPoint(Vector3.zero).y;
        }
    }

    public static float top
    {
        get
        {
            return Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0)).y;
        }
    }

    public static float width
    {
        get
        {
            return right - left;
        }
    }

    public static float height
    {
        get
        {
            return top - bottom;
        }
    }
}
