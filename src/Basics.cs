using UnityEngine;
using DG.Tweening;

/// <summary>
/// Demo of the two DOTween ways to start a tween on a transform.
/// </summary>
public class Basics : MonoBehaviour
{
    public Transform cubeA, cubeB;

    void Start()
    {
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly); // recycling off, safe mode on, only errors logged

        // OPTION 1 : "direct" API
        cubeA.DOMove(new Vector3(-2, 2, 0), 1)  // set transform to go to position -2, 2, 0 in 1 second
            .SetRelative()                      // make it relative to the previous position (so -2 on the x will be interpreted as -2 from the current x)
            .SetLoops(-1, LoopType.Yoyo);        // Loop it infinitely, yoyoing
        // OPTION 2 : "To" API
        DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0), 1)  // set cube B to go to position -2, 2, 0 in 1 second
            .SetRelative()                      // make it relative to the previous position (so -2 on the x will be interpreted as -2 from the current x)
            .SetLoops(-1, LoopType.Yoyo);        // Loop it infinitely, yoyoing
    }
}
