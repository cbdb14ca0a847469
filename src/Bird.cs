/*
 * Moves the fish horizontally along dir at Speed in world space on every physics step, unless it
 * has been eaten. On touching any object tagged Border, by trigger or by collision, it turns
 * around.
 */
using UnityEngine;

public class Bird : Fish
{
    private bool Enter = true;
    public override void FixedUpdate()
    {
        base.FixedUpdate();
        if (Eat)
        {
            return;
        }
        Move();
    }
    void ChangeDirection()
    {
        dir = dir == Vector2.right ? Vector2.left : Vector2.right;
        //修改朝向
        Vector3 v = transform.localScale;
        v.x = -v.x;
        transform.localScale = v;
        if (dir == Vector2.right)
        {
            transform.position += Vector3.up;
        }
        else
        {
            transform.position -= Vector3.up;
        }
    }

    void Move()
    {
        // Speed times deltaTime gives world units per step; inside FixedUpdate, deltaTime equals
        // the fixed timestep.
        transform.Translate(dir * Speed * Time.deltaTime, Space.World);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Border"))
        {
            ChangeDireciotn();
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Border"))
        {
            ChangeDireciotn();
        }
    }

    /// <summary>
    /// Swaps dir between left and right and negates the x scale so the sprite mirrors to face the
    /// new heading; the next Border contact swaps it back.
    /// </summary>
    void ChangeDireciotn()
    {
        if (Enter)
        {
            dir = dir == Vector2.right ? Vector2.left : Vector2.right;
            //修改朝向
            Vector3 v = transform.localScale;
            v.x = -v.x;
            transform.localScale = v;
            Enter = true;
        }
        else
        {
            Enter = false;
        }
    }
}
