/*
 * Moves the fish in a straight line at Speed along the direction it faces at spawn, reverses it on
 * Border collisions, and calls OnDestroyCreateFish from Fish when destroyed.
 */
using UnityEngine;

public class Carb : Fish
{
    public Rigidbody2D rigidbody;
    bool enter = false;

    public override void Start()
    {
        base.Start();
        // dir is fixed from the spawn rotation, so a rotated instance travels along its own x axis
        // rather than world x.
        dir = transform.right;
    }

    public override void FixedUpdate()
    {
        base.FixedUpdate();
        transform.Translate(dir * Time.deltaTime * (Speed), Space.World);
    }

    private void OnDestroy()
    {
        OnDestroyCreateFish();
    }



    //碰撞到障碍物
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Border"))
        {
            ChangeDireciotn();
        }
    }
    /// <summary>
    /// 持续碰撞
    /// </summary>
    /// <param name="collision"></param>
    private void OnCollisionStay2D(Collision2D collision)
    {

        if (collision.gameObject.tag.Equals("Border"))
        {
            
        }
    }

    /// <summary>
    /// 改变方向
    /// </summary>
    void ChangeDireciotn()
    {
        if (canRote)
        {
            // The first Border contact while canRote is true only sets enter; each later contact
            // negates dir.
            if (enter)
            {
                Vector3 v = transform.localScale;
                transform.localScale = v;
                dir = -dir;
            }
            else
            {
                enter = true;
            }
        }
    }
}
