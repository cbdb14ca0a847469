/*
 * A Fish subclass that swims back and forth across the current stage's camera view. Start jitters
 * speed and check distance, picks a random side, and sets a target just past that edge. Each
 * FixedUpdate, unless Eat is true, Free moves the fish toward the target. On arrival, or on
 * touching a Border, it flips dir1, mirrors the sprite and targets the far edge. IsDanger1 adds a
 * random proximity check against FishMoveController.Instance.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Shrimp : Fish
{
	/// <summary>
	/// Toggles dir between right and left and mirrors the sprite by negating its x scale, whatever
	/// the root's y scale.
	/// </summary>
	private void ChangeDirection()
	{
		if (FishMoveController.Instance.transform.root.localScale.y <0)
        {
			dir = dir == Vector2.right ? Vector2.left : Vector2.right;
			Vector3 scale = transform.localScale;
			scale.x = -scale.x;
			transform.localScale = scale;
		}
        else
        {
			dir = dir == Vector2.right ? Vector2.left : Vector2.right;
			Vector3 scale = transform.localScale;
			scale.x = -scale.x;
			transform.localScale = scale;
		}


	}

	private bool Danger;

	
	/// <summary>
	/// True only when target is within CheckDistance + 3, a 30% roll passes, and this Length is
	/// below FishMoveController's. target is set in Start, so call this only after Start.
	/// </summary>
	public bool IsDanger1()
    {
		if (Vector3.Distance(transform.position, target.position) < CheckDistance+3f && Random.value < 0.3f)
		{
			if (Length < FishMoveController.Instance.Length)
			{
				return true;
			}
		}

		return false;
	}


	private void RunAway()
	{
		ChangeDir();
		SetTarget();
	}



    /// <summary>
    /// Mirrors relative to the current scale, unlike ChangeDir, which sets an absolute sign from
    /// dir1.
    /// </summary>
    private void Idle(bool turnDir)
	{
		if (turnDir)
		{
			dir = dir == Vector2.right ? Vector2.left : Vector2.right;
			Vector3 scale = transform.localScale;
			scale.x = -scale.x;
			transform.localScale = scale;
		}
	}

	public float TotalSeconds { get; private set; }

	private Vector2 targetDir;
	private bool Enter;

	/// <summary>
	/// A Border touch, as a trigger or a collision, reverses the course the same way arrival does
	/// in Free.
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



	private void OnTriggerStay2D(Collider2D collision)
	{
		if (collision.tag.Equals("Border"))
        {
			
		}
	}

	private bool danger;

	public FishDir dir1;

	private void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.gameObject.tag.Equals("Border"))
		{
			dir1 = dir1 == FishDir.left ? FishDir.right : FishDir.left;
			ChangeDir();
			SetTarget();
		}
	}

	private void OnCollisionStay2D(Collision2D collision)

	{
		if (!collision.gameObject.tag.Equals("Border"))
		{
			if (!collision.gameObject.tag.Equals("Fish"))
			{
				int striker = collision.gameObject.layer;
				int collitionLayer = LayerMask.NameToLayer("Default");
			}

		}
	}






	Transform target;

	private void OnDestroy()
	{
		OnDestroyCreateFish();
	}


	private void Move()
    {
		Free();
	}

	/// <summary>
	/// Sets scale.x to -ScaleSize for left and +ScaleSize for right, so repeated calls never
	/// compound.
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

	private Vector3 targetPos;
	Rigidbody2D rig;
	private void Free()
    {
		transform.localEulerAngles = Vector3.zero;
		// This runs from FixedUpdate, where Time.deltaTime is the fixed step, so Speed is in world
		// units per second.
		transform.position = Vector3.MoveTowards(transform.position, targetPos, Speed * Time.deltaTime);
		// Targets lie off screen, so coming within 10 world units counts as arrival and triggers
		// the turn.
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
		// The jitter applies after base.Start: up to ±0.5 on Speed and up to ±1 on CheckDistance.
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

	private void SetTarget()
    {

        // Viewport x of -0.2 or 1.2 lies a fifth of a screen past the left or right edge, at a
        // random height. z is the negated camera z, so an unrotated camera at z -10 maps the point
        // onto world z 0.
        float x = dir1 == FishDir.left ? -0.2f : 1.2f;
        Vector3 pos = new Vector3(x, Random.value, -Level._instance.LevelCamera[GameManager.Instance.curStage].transform.position.z);
		targetPos = Level._instance.LevelCamera[GameManager.Instance.curStage].ViewportToWorldPoint(pos);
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
