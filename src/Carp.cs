/*
 * Swims the fish back and forth across the current stage's camera view. Each target lies at a
 * random height just beyond the left or right edge of that view, and the fish moves straight
 * toward it every physics step. On coming within 10 units, or on touching a Border, it switches
 * side, mirrors its sprite and picks a new target. Each fish gets a small random offset to Speed
 * and CheckDistance at start, so a school does not move in lockstep.
 */
using UnityEngine;

/// <summary>
/// 随机移动的锦鲤
/// </summary>
public class Carp : Fish
{
    private Transform target;
    private Vector3 targetPos;
    private Rigidbody2D rig;
    /// <summary>
    /// 移动方向
    /// </summary>
    public FishDir dir1;
    private void Move()
    {
        Free();
    }
    private void ChangeDir()
    {
        Vector3 v = transform.localScale;
        if (dir1 == FishDir.left)
        {
            // The x scale keeps ScaleSize as its magnitude; only its sign changes, negative when
            // facing left.
            v.x = -1 * ScaleSize;
        }
        else
        {
            v.x = ScaleSize * 1;
        }
        transform.localScale = v;
    }
    /// <summary>
    /// 自由移动
    /// </summary>
    void Free()
    {
        transform.localEulerAngles = Vector3.zero;
        transform.position = Vector3.MoveTowards(transform.position, targetPos, Speed * Time.deltaTime);
        if (Vector3.Distance(transform.position, targetPos) <= 10)
        {
            dir1 = dir1 == FishDir.left ? FishDir.right : FishDir.left;
            ChangeDir();
            SetTarget();
        }
    }
    public override void Start()
    {
        base.Start();
        Speed += UnityEngine.Random.Range(-0.5f, 0.5f);
        CheckDistance += UnityEngine.Random.Range(-1f, 1f);
        rig = GetComponent<Rigidbody2D>();
        target = FishMoveController.Instance.transform;
        if (Random.value > 0.5f)
        {
            dir1 = FishDir.left;
        }
        else
        {
            dir1 = FishDir.right;
        }
        ChangeDir();
        SetTarget();

    }

    void SetTarget()
    {
        // Viewport x of -0.2 or 1.2 lies 20% of the view width past the left or right edge, and y
        // is random over the full height. z is the negated camera z, passed as the distance in
        // front of the camera.
        float x = dir1 == FishDir.left ? -0.2f : 1.2f;
        Vector3 pos = new Vector3(x, Random.value, -Level._instance.LevelCamera[GameManager.Instance.curStage].transform.position.z);
        targetPos = Level._instance.LevelCamera[GameManager.Instance.curStage].ViewportToWorldPoint(pos);
    }

    /// <summary>
    /// 碰撞边界
    /// </summary>
    /// <param name="collision"></param>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Border"))
        {
            dir1 = dir1 == FishDir.left ? FishDir.right : FishDir.left;
            ChangeDir();
            SetTarget();
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Border"))
        {
            dir1 = dir1 == FishDir.left ? FishDir.right : FishDir.left;
            ChangeDir();
            SetTarget();
        }
    }
    public override void FixedUpdate()
    {
        base.FixedUpdate();
        if (Eat)
        {
            return;
        }
        Move();
    }
}
