using UnityEngine;
using DG.Tweening;

/// <summary>
/// Demo of building a DOTween sequence out of appended, joined and inserted tweens.
/// </summary>
public class Sequences : MonoBehaviour
{
    public Transform target;

    void Start()
    {
        // Animation:
        // - move the target to 2 on the Y axis while it rotates to 135 degrees
        // - then squish it on its Y axis
        // - for the whole first round, move it 4 units to the right
        // - play it 4 times, yoyoing
        Sequence seq = DOTween.Sequence();
        seq.Append(target.DOMoveY(2, 1))
            .Join(target.DORotate(new Vector3(0, 135, 0), 1))
            .Append(target.DOScaleY(0.2f, 1))
            .Insert(0, target.DOMoveX(4, seq.Duration()).SetRelative())
            .SetLoops(4, LoopType.Yoyo);// Repeat everything 3 times (plus the original first round = 4)
    }
}
