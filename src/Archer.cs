/*
 * Drives a crossbow shot along a parabola. SetupShoot fits a parabola from the launch point to the
 * touched object and starts the flight, turning the crossbow first when the aim angle is within
 * range. Each Process call moves the arrow along x at a constant rate, takes y from the parabola,
 * points the arrow along its path and shrinks it. When the flight time runs out, StopShooting
 * fades the arrow out, resets the crossbow, hands control back to GameLogic and fades the arrow in
 * again.
 */
using UnityEngine;
using DG.Tweening;

public class Archer : MonoBehaviour
{
    /// <summary>
    /// Each Awake overwrites this field, so with several archers it refers to the last one woken.
    /// </summary>
    public static Archer Instance;

    public GameObject ArrowBuffer;
    public GameObject Arrow;

    public GameObject Struna;
    public GameObject Arbalet;
    public GameObject ArbaletAll;
    public Sprite NatyanutaStruna;
    public Sprite ObychnaStruna;

    /// <summary>
    /// Holds the coefficients a, b and c of y = a·x² + b·x + c in x, y and z. CalculateParabola
    /// writes them and GetHeight reads them.
    /// </summary>
    public Vector3 parabola;
    /// <summary>
    /// Gates the flight in Process. SetupShoot sets it, either directly or when the aim tween
    /// starts, and StopShooting and Release clear it.
    /// </summary>
    public bool StartParabolic;

    /// <summary>
    /// The launch point, set by Init; before Init runs it is the zero vector, which SetupShoot
    /// would use.
    /// </summary>
    public Vector3 start;
    public float jump_start_x;
    public float jump_target_x;
    public float jump_time;
    public float jump_duration;
    public bool jumping;

    public bool pauseBtn;

    public Sequence ArrowSequence;

    public Animator RightShootAnim;
    public Animator Archerer;

    private float arrowMaxScale = 1f;
    private float arrowMinScale = 0.5f;

    private Sprite Cloud;

    /// <summary>
    /// Pop is the arrow's previous position and Pop1 its current one; their difference gives the
    /// heading each frame.
    /// </summary>
    public Vector2 Pop = Vector2.zero;
    public Vector2 Pop1 = Vector2.zero;

    #region Awake
    private void Awake()
    {
        Instance = this;
    }
    #endregion

    #region Start
    public void Init()
    {
        SetArbaletDefaltPos();
        jumping = false;
        Archerer.enabled = true;
        RightShootAnim.enabled = false;
        start = new Vector3(0, -4.2f, 0);
    }
    #endregion

    #region SetArbaletDefaltPos
    public void SetArbaletDefaltPos()
    {
        Arrow.transform.localPosition = new Vector3(0f, 1.3f, 0f);
        Arrow.transform.rotation = Quaternion.identity;

        ArrowBuffer.transform.localPosition = Vector3.zero;
        Arbalet.transform.localPosition = new Vector3(0f, 0f, -0.079f);
        ArbaletAll.transform.position = new Vector3(0, -4.2f, 0);
        ArbaletAll.transform.rotation = Quaternion.identity;
    }
    #endregion

    #region StrunaNat
    /// <summary>
    /// The drawn-string sprite is swapped in only inside the fade's completion callback.
    /// </summary>
    public void StrunaNat()
    {
        Callback callback = delegate ()
        {
            Struna.GetComponent<SpriteRenderer>().sprite = NatyanutaStruna;
        };
        GEffects.Fade(Struna, 0.1f, 0.0f, 1.0f, 0.0f, null, callback);
    }
    #endregion

    #region Activate
    private void Activate()
    {
        Struna.GetComponent<SpriteRenderer>().sprite = ObychnaStruna;
        GEffects.Fade(Struna, 0.5f, 0.1f, 1.0f, 0.0f, null, null);
    }
    #endregion

    #region SetupShoot
    public void SetupShoot(GameObject RightObject)
    {
        Struna.GetComponent<SpriteRenderer>().sprite = ObychnaStruna;
        GEffects.Fade(Struna, 0.5f, 0.1f, 1.0f, 0.0f, null, null);

        // Seeding Pop with the launch point means the first frame's heading is measured from where
        // the arrow starts.
        Pop = start;

        Archerer.enabled = false;

        SetArbaletDefaltPos();

        Vector3 target = RightObject.transform.position;
        // A target straight above the launch point is moved a hair aside, since the parabola
        // needs three different x values.
        if (target.x == start.x)
        {
            target.x += 0.001f;
        }
       
        float angle = Mathf.Atan2(target.y - start.y, target.x - start.x) * Mathf.Rad2Deg;
        // Turns the heading into the crossbow's angle from straight up, folded into the 0..360
        // range that the 290/70 check below expects for aiming.
        angle = target.x < 0 ? angle - 90 : angle;
        angle = target.x > 0 ? angle + 270 : angle;

        Vector2 p1 = new Vector2(start.x, start.y);
        // The middle point sits at the midpoint x, 2 units above the target. For example, with
        // start (0,-4.2) and target (2,1), the points are (0,-4.2), (1,3) and (2,1).
        Vector2 p2 = new Vector2((p1.x + target.x) * 0.5f, target.y + 2);
        Vector2 p3 = new Vector2(target.x, target.y);

        CalculateParabola(p1, p2, p3);

        // The arrow's x runs from the launch x to the target x, and its y comes from the parabola.
        jump_start_x = p1.x;
        jump_target_x = target.x;

        jumping = true;
        jump_time = 0f;
        jump_duration = 0.5f;

        // For a target at (2,-1.2) the heading is 56.3°, folded to 326.3, so the crossbow turns.
        // For a target at (5,-4) the heading is 2.3°, folded to 272.3, so the crossbow resets and
        // the flight starts at once.
        if (angle > 290 || angle < 70)
        {
            // The flight starts when the 0.4 s turn begins, so the arrow flies while the crossbow
            // turns. The crossbow then rotates back over 0.3 s and its positions are reset.
            Arbalet.transform.DORotate(new Vector3(0, 0, angle), 0.4f, RotateMode.Fast).OnStart(() =>
            {
                StartParabolic = true;
            }).OnComplete(() =>
            {
                Arbalet.transform.DORotate(Vector3.zero, 0.3f, RotateMode.Fast).OnComplete(() =>
                {
                    Arbalet.transform.localPosition = new Vector3(0f, 0f, -0.079f);
                    ArbaletAll.transform.position = new Vector3(0, -4.2f, 0);
                    ArbaletAll.transform.rotation = Quaternion.identity;
                });
            });
        }
        else
        {
            Arbalet.transform.localPosition = new Vector3(0f, 0f, -0.079f);
            ArbaletAll.transform.position = new Vector3(0, -4.2f, 0);
            ArbaletAll.transform.rotation = Quaternion.identity;

            StartParabolic = true;
        }
    }
    #endregion

    #region CalculateParabola
    public void CalculateParabola(Vector2 p1, Vector2 p2, Vector2 p3)
    {
        // Solves for the parabola through the three points. Both denominators are nonzero when the
        // three x values differ. For (0,-4.2), (1,3) and (2,1): a = -9.2/2 = -4.6, b = 7.2 + 4.6 =
        // 11.8, c = -4.2, which gives y = 1 at x = 2.
        float a = p3.y - (p3.x * (p2.y - p1.y) + p2.x * p1.y - p1.x * p2.y) / (p2.x - p1.x);
        float divisor = (p3.x * (p3.x - p1.x - p2.x) + p1.x * p2.x);

        a /= divisor;

        Vector3 newparabola = new Vector3();
        newparabola.x = a;
        newparabola.y = (p2.y - p1.y) / (p2.x - p1.x) - a * (p1.x + p2.x);
        newparabola.z = (p2.x * p1.y - p1.x * p2.y) / (p2.x - p1.x) + a * p1.x * p2.x;

        parabola = newparabola;
    }
    #endregion

    #region GetHeight
    public float GetHeight(float x)
    {
        return parabola.x * x * x + parabola.y * x + parabola.z;
    }
    #endregion

    #region StopShooting
    public void StopShooting()
    {
        // Zeroing jump_time keeps Process's duration check from calling StopShooting again on the
        // next frame.
        jump_time = 0;
        AudioController.PlaySound(GameLogic.Instance.Popav);

        ArrowBuffer.transform.localRotation = Quaternion.identity;

        RightShootAnim.enabled = true;
        // Runs after the arrow has faded out. It resets the crossbow, notifies GameLogic (Smooth,
        // ShowAnimation, parm), then fades the arrow back in and restores its scale.
        Callback fadeDone = delegate ()
        {
            RightShootAnim.enabled = false;

            GameLogic.Instance.Smooth = true;

            GameLogic.Instance.ShowAnimation(true);
            ArrowBuffer.SetActive(false);
            SetArbaletDefaltPos();

            ArrowBuffer.SetActive(true);
            Arrow.SetActive(true);
            Archerer.enabled = true;

            if (!GameLogic.Instance.parm)
            {
                GameLogic.Instance.parm = true;
            }

            Arbalet.transform.localRotation = Quaternion.identity;
            Arrow.transform.localRotation = Quaternion.identity;
            ArrowBuffer.transform.localScale = Vector3.one;
            // Рендерим стрелу заново.
            Callback fadeInDone = delegate ()
            {
                Arrow.transform.localScale = Vector3.one;
            };
            GEffects.Fade(Arrow, 0.5f, 0.0f, 1.0f, 1f, null, fadeInDone);
        };

        GEffects.Fade(Arrow, 0.5f, 1.0f, 0.0f, 0.4f, null, fadeDone);

        print("Set to false");
        // These flags are cleared at once, while the fade callbacks above run later.
        jumping = false;
        StartParabolic = false;

        ArrowBuffer.SetActive(true);
    }
    #endregion

    #region Release
    public void Release()
    {
        // Abandons a shot without the hit sound or the GameLogic callbacks, fading the arrow
        // sprite to transparent over 1 s.
        jumping = false;
        SetArbaletDefaltPos();
        Arrow.GetComponent<SpriteRenderer>().DOFade(0f, 1f);
        jump_time = 0;
        StartParabolic = false;
    }
    #endregion

    #region Process
    /// <summary>
    /// Process every frame
    /// </summary>
    public void Process()
    {
        // Во время выстрела.
        if (!GameLogic.Instance.PausePressed)
        {
            // While paused, jump_time does not advance, so the flight freezes in place.
            if (StartParabolic)
            {
                jump_time += Time.deltaTime;

                // Считаем координату от времени.
                float curX = Mathf.Lerp(jump_start_x, jump_target_x, jump_time / jump_duration);
                float curY = GetHeight(curX);

                ArrowBuffer.transform.position = new Vector2(curX, curY);
                Pop1 = new Vector2(curX, curY);

                // Subtracting 90 turns the heading, measured from +x, into a rotation measured
                // from straight up.
                float angleRad = Mathf.Atan2(Pop1.y - Pop.y, Pop1.x - Pop.x);

                // Угол в градусах
                float angleDeg = Mathf.Rad2Deg * angleRad - 90;

                Pop = Pop1;

                // Сразу же поворачиваем стрелу.
                ArrowBuffer.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angleDeg));

                // The scale falls from 1 to 0.5 over the flight, for example 0.75 at the halfway
                // point.
                float arrowScl = Mathf.Lerp(arrowMaxScale, arrowMinScale, jump_time / jump_duration);
                ArrowBuffer.transform.localScale = new Vector3(arrowScl, arrowScl, arrowScl);
            }

            // This check sits outside the StartParabolic test, but jump_time only grows while that
            // flag is set.
            if (jump_time > jump_duration)
            {
                StopShooting();
            }
        }
    }
    #endregion

    #region Animated
    private void Animated()
    {
        StartParabolic = true;
    }
    #endregion

    #region Miss
    /// <summary>
    /// Turns the crossbow back over 0.3 s and then resets its positions, the same as the aim
    /// tween's second stage.
    /// </summary>
    private void Miss()
    {
        Arbalet.transform.DORotate(Vector3.zero, 0.3f, RotateMode.Fast).OnComplete(() =>
        {
            Arbalet.transform.localPosition = new Vector3(0f, 0f, -0.079f);
            ArbaletAll.transform.position = new Vector3(0, -4.2f, 0);
            ArbaletAll.transform.rotation = Quaternion.identity;
        });
    }
    #endregion

    #region AnimationComplete
    private void AnimationComplete()
    {
        Arbalet.transform.localPosition = new Vector3(0f, 0f, -0.079f);
        ArbaletAll.transform.position = new Vector3(0, -4.2f, 0);
        ArbaletAll.transform.rotation = Quaternion.identity;
    }
    #endregion
}
