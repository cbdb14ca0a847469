/*
 * A Fish subclass that drifts left and right across the active stage camera's view. Start
 * randomizes speed, check distance and starting side, then aims past one view edge. Each
 * FixedUpdate, when Eat is false, moves it toward that point. Reaching it, or touching a Border,
 * flips dir1, mirrors the sprite and aims past the other edge.
 */
using DG.Tweening;
using UnityEngine;

public class shuimu : Fish
{
    public FishDir dir1;

    Transform target;

    private void Move()
    {
        Free();
    }

    /// <summary>
    /// The sign of scale.x follows dir1: left gives -ScaleSize and right gives +ScaleSize.
    /// </summary>
    private void ChangeDir()
    {
        Vector3 scale = transform.localScale;
        if (dir1 == FishDir.left)
        {
            scale.x = -1 * ScaleSize;
        }
        else
        {
            scale.x = ScaleSize * 1f;
        }
        transform.localScale = scale;
    }

    private void Free()
    {
        transform.localEulerAngles = Vector3.zero;
        transform.position = Vector3.MoveTowards(transform.position, targetPos, Speed * Time.deltaTime);
        // Once within 10 world units of the off-screen target, the heading toggles and a new
        // target is picked on the opposite side.
        if (Vector3.Distance(transform.position, targetPos) <= 10f)
        {
            dir1 = dir1 == FishDir.left ? FishDir.right : FishDir.left;
            ChangeDir();
            SetTarget();
        }
    }

    public override void Start()
    {
        base.Start();
        // The offsets are added after base.Start: Speed varies by up to 0.5 and CheckDistance by
        // up to 1.
        Speed += UnityEngine.Random.Range(-0.5f, 0.5f); //差点
        CheckDistance += UnityEngine.Random.Range(-1f, 1f);
        rig = GetComponent<Rigidbody2D>();
        target = FishMoveController.Instance.transform;
        if (Random.value > 0.5)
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

    private Vector3 targetPos;

    private void SetTarget()
    {

        // -0.2 and 1.2 in viewport x sit just outside the view. The y is random, and z is the
        // negated camera z.
        float x = dir1 == FishDir.left ? -0.2f : 1.2f;
        Vector3 pos = new Vector3(x, Random.value, -Level._instance.LevelCamera[GameManager.Instance.curStage].transform.position.z);
        targetPos = Level._instance.LevelCamera[GameManager.Instance.curStage].ViewportToWorldPoint(pos);

    }
    Rigidbody2D rig;
    /// <summary>
    /// Both trigger and collision contact with a Border reverse the course.
    /// </summary>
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
