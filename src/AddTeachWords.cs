/*
 * On touch down, opens a fixed market URL and returns true.
 */
using System.Timers;
using UnityEngine;

public class AddTeachWords : InputBase
{
    public override bool OnTouchDown(Vector2 point)
    {
        Application.OpenURL("market://details?id=com.ValnoVik.teachMath");
        return true;
    }
}
