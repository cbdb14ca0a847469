/*
 * Drives the player fish, exposed through the static Instance. Move turns joystick input into
 * rigidbody velocity and skin rotation, and leaving the Water trigger hands the fish to gravity
 * until it re-enters. Touching a Fish-tagged object compares Length: an equal or smaller fish is
 * eaten and grows the player through ChangeSize, while a larger one calls Hit. Hit takes damage
 * from shield first, then HP, behind a 1.5 s cooldown. The finish event stops movement and eating.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家运动控制器
/// </summary>
public class FishMoveController : Fish
{

    public static FishMoveController Instance;
    Rigidbody2D rig;

    public bool isOutWater = false;
    public bool hasFinish = false;

    //斜面运动
    Vector3 prePos;
    Vector3 offsetPos;
    //是否碰到障碍物
    bool isEnter = false;
    public float Hunt;
    public bool ISHurt = false;
    private void OnEnable()
    {
        // Registers a repeating one-second timer under the key HpCut; OnDestroy removes it by the
        // same key, so the two strings must match.
        TimerManager.AddTimerRepeat("HpCut", 1f, (args) =>
        {
            HpCut();
        });
    }
    void Awake()
    {
        Instance = this;
        rig = GetComponent<Rigidbody2D>();
        GameManager.gameEvent += GameEvent;
    }


    public override void Start()
    {
        base.Start();
        // MaxHp is the stored HP, doubled when IsAdHp is set: a stored 50 gives 100.
        MaxHp = DataMgr.Instance.GetHp()*(DataMgr.Instance.IsAdHp?2:1);
        Hp = MaxHp;
        Shield = DataMgr.Instance.GetShield();
        GameManager.Instance.RefreshPlayerShield(Shield);
        // Starting Length is the stageGoal of stage 0 of the current level; ChangeSize then
        // derives the starting scale from it.
        Length = DataMgr.Instance.levelDataList[DataMgr.Instance.CurrentLevel].stageData[0].stageGoal;
        ChangeSize();
        var ls = GetComponentsInChildren<SpriteRenderer>();
        foreach (var item in ls)
        {
            item.sortingOrder += 10;
        }
    }
    /// <summary>
    /// 回复血量
    /// </summary>
    public void Recover()
    {
        //恢复关卡
        GameManager.Instance.GameContinue();
        Hp = MaxHp;
        JoystickControl.Instance.Refresh();
        
        GameManager.Instance.RefreshPlayerShield(Shield);
        GameManager.Instance.RefreshPlayerHp(Hp, MaxHp);
    }
    /// <summary>
    /// 扣血
    /// </summary>
    public void HpCut()
    {
       
    }
    private void OnDestroy()
    {
        TimerManager.Destroy("HpCut");
        GameManager.gameEvent -= GameEvent;
    }

    public void GameEvent(E_GameState state)
    {
        switch (state)
        {
            case E_GameState.start:
                break;
            case E_GameState.finish:
                hasFinish = true;
                break;
            default:
                break;
        }
    }

    public void Move(Vector2 dir)
    {
        if (isOutWater || hasFinish)
        {
            return;
        }
        SetRotate(dir);
        // Speed scales with body size: Speed 5, scale 2 and speed-up on gives 5 × 0.6 × 2 × 1.6 =
        // 9.6 times the input vector.
        rig.velocity = dir*Speed *0.6f* transform.localScale.x * (JoystickControl.Instance.isSpeedUp ? 1.6f : 1);
    }
    public override void FixedUpdate()
    {
        if (isOutWater)
        {
            // While airborne, the skin turns to face the current velocity, so it follows its arc.
            SetRotate(rig.velocity);
        }
    }
    /// <summary>
    /// 鱼动画开启
    /// </summary>
    public void StartMove()
    {
        if (hasFinish)
        {
            return;
        }

        PlayerSkinMgr.Instance.Run();
    }
    /// <summary>
    /// 鱼动画结束
    /// </summary>
    public void StopMove()
    {
        if (hasFinish)
        {
            return;
        }
        StartCoroutine(IStopMove());
        PlayerSkinMgr.Instance.Idle();
    }
    
    /// <summary>
    /// 停止移动
    /// </summary>
    /// <returns></returns>
    IEnumerator IStopMove()
    {
        // Each frame moves velocity 3% of the way to zero until its magnitude is 0.1 or less;
        // leaving the water ends the loop so gravity is not damped.
        while (rig.velocity.magnitude > 0.1f)
        {
            if (isOutWater)
            {
                yield break;
            }
            rig.velocity = Vector2.Lerp(rig.velocity, Vector2.zero, 0.03f);
            yield return 1;
        }
    }
    /// <summary>
    /// 设置玩家朝向
    /// </summary>
    /// <param name="dir"></param>
    private void SetRotate(Vector2 dir)
    {
        // The signed angle from up, negated and offset by 90, makes a rightward input give 0 and
        // an upward input give 90.
        float rz = -(Vector2.Angle(Vector2.up, dir) * (dir.x >= 0 ? 1 : -1) - 90);
        
        PlayerSkinMgr.Instance.curSkin.transform.eulerAngles = new Vector3(0, 0, rz);
        // eulerAngles reads back in 0 to 360. For input (0, 1), rz and cha are 90 and y is
        // positive, so y scale becomes -1; for (1, 0) both are 0, giving 1.
        var cha = Mathf.Abs(PlayerSkinMgr.Instance.curSkin.transform.eulerAngles.z) % 180f;
        if (dir.y >= 0)
        {

            float f = cha >= 89f ? -1 : 1;
            PlayerSkinMgr.Instance.curSkin.transform.localScale = new Vector3(1, f, 1);
        }
        else
        {
            float f = cha >= 89f ? 1 : -1;
            PlayerSkinMgr.Instance.curSkin.transform.localScale = new Vector3(1, f, 1);
        }
    }
    public override void TargetDir(Vector3 dir, bool isLocal = false)
    {
        base.TargetDir(dir);
        if (PlayerSkinMgr.Instance.curSkin.transform.localScale.y < 0)
        {
            dir += Vector3.forward * 180;
        }
        if (!isLocal)
        {
            PlayerSkinMgr.Instance.curSkin.eyeTrans.eulerAngles = dir;
        }
        else
        {
            PlayerSkinMgr.Instance.curSkin.eyeTrans.localEulerAngles = dir;
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag.Equals("Water"))
        {
            SoundManger.Instance.PlaySound("splash11");
            // Gravity and the out-of-water flag are cleared only after 0.1 s, so the fish keeps
            // falling briefly into the water before StopMove damps it.
            StartCoroutine(wait());
        }
        if (other.gameObject.tag.Equals("Fish") && !hasFinish)
        {
            Fish f = other.gameObject.GetComponent<Fish>();
            if (f != null && f.Eat == false)
            {
                // Equal Length counts as edible here. This trigger path never calls Hit, so a
                // larger fish touched by trigger has no effect.
                if (f.Length <= Length)
                {
                    // Removing the prey's collider first stops further trigger or collision
                    // callbacks for it while it is being eaten.
                    Destroy(other.gameObject.GetComponent<Collider2D>());
                    PlayerSkinMgr.Instance.EatFish();
                    // Length must grow before ChangeSize, which reads it for the new scale and the
                    // level-goal check.
                    Length += f.AddLength;
                    ChangeSize();
                    f.WasEat(PlayerSkinMgr.Instance.curSkin.mouth);
                    GameManager.Instance.EatFish(f);
                }
                
            }
            else
            {
                Debug.Log("null");
            }

            
        }
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(0.1f);
        rig.gravityScale = 0;
        isOutWater = false;
        StopMove();
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag.Equals("Water"))
        {
            // Out of water, gravity grows with size: a scale of 1.5 gives a gravity scale of 12.
            rig.gravityScale = transform.localScale.x*8;
            isOutWater = true;
            SoundManger.Instance.PlaySound("splashout1");
        }
    }

    bool ishungry = true;
    /// <summary>
    /// 大小改变
    /// </summary>
    private void ChangeSize()
    {
        // The ishungry flag lets HungryChange restart at most once per 2 s of real time; growth in
        // between skips it.
        if (ishungry)
        {
            ishungry = false;
            StopCoroutine("HungryChange");
            StartCoroutine("HungryChange");
        }
        // Each growth heals 2 while Hp is below the stored HP from DataMgr, not MaxHp. With the ad
        // bonus, this healing stops near half of MaxHp, and Hp can pass the stored value by less
        // than 2.
        if (Hp < DataMgr.Instance.GetHp())
        {
            Hp += 2;
        }
        GameManager.Instance.RefreshPlayerHp(Hp, MaxHp);
        GameManager.Instance.CheckLevelGoal(Length,Hp);
        // Scale is linear in Length: Length 4.96 gives 0.3, and Length 20 gives about 1.21.
        ScaleSize = Length * 0.3f / 4.96f;
        transform.localScale = ScaleSize * Vector2.one;
    }

    IEnumerator HungryChange()
    {
        yield return new WaitForSecondsRealtime(2f);
        ishungry = true;
    }
    /// <summary>
    /// 碰撞
    /// </summary>
    /// <param name="other"></param>
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (hasFinish)
        {
            return;
        }
        rig.angularVelocity = 0;
        if (other.gameObject.tag.Equals("Fish"))
        {
            Fish f = other.gameObject.GetComponent<Fish>();
            if (f != null && f.Eat == false)
            {
                // Strictly larger fish deal damage; equal or smaller ones are eaten the same way
                // as in the trigger handler.
                if (f.Length > Length)
                {
                    Hit(f);
                }
                else
                {
                    Destroy(other.gameObject.GetComponent<Collider2D>());
                    PlayerSkinMgr.Instance.EatFish();
                    Length += f.AddLength;
                    ChangeSize();
                    f.WasEat(PlayerSkinMgr.Instance.curSkin.mouth);
                    GameManager.Instance.EatFish(f);
                }

            }
            else
            {
                Debug.Log("null");
            }

            
        }
    }
    private void OnCollisionStay2D(Collision2D other)
    {
        isEnter = true;
        rig.angularVelocity = 0;
        if (other.gameObject.tag.Equals("Fish") && !hasFinish)
        {
            Fish f = other.gameObject.GetComponent<Fish>();
            // Damage is checked every physics step while touching a larger fish, but ISHurt from
            // HurtCD limits it to once per 1.5 s.
            if (f != null && f.Eat == false && f.Length > Length)
            {
                Hit(f);
            }
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        rig.angularVelocity = 0;
    }

    public void Hit(Fish fish)
    {
        if (!ISHurt)
        {
            // Fish with ID 28 or higher always deal 10. Others deal more as the player grows, from
            // 4 below Length 10 up to 10 from Length 40 on.
            if (fish.ID >= 28)
            {
                Hunt = 10;
            }
            else
            {
                if (Length < 10)
                {
                    Hunt = 4;
                }
                else if (Length < 15)
                {
                    Hunt = 4.5f;
                }
                else if (Length < 20)
                {
                    Hunt = 5;
                }
                else if (Length < 25)
                {
                    Hunt = 6;
                }
                else if (Length < 30)
                {
                    Hunt = 7;
                }
                else if (Length < 40)
                {
                    Hunt = 9;
                }
                else
                {
                    Hunt = 10;
                }

            }

            // The coroutine runs up to its first yield before StartCoroutine returns, so ISHurt is
            // already true for any later Hit in the same step.
            StartCoroutine("HurtCD");
            if (Shield > 0)
            {
                // Shield absorbs damage first, and any excess comes off HP in full: Shield 3
                // against Hunt 5 leaves Shield 0 and Hp 2 lower. Without a shield, only half the
                // damage is taken.
                var shieldLeft = Shield - Hunt;
                if (shieldLeft < 0)
                {
                    Hp += shieldLeft;
                    Shield = 0;
                }
                else
                {
                    Shield -= Hunt;
                }
            }
            else
            {
                Hp -= Hunt/2;
            }
            
            
            GameManager.Instance.RefreshPlayerShield(Shield);
            GameManager.Instance.RefreshPlayerHp(Hp, MaxHp);
        }
    }

    private void Update()
    {
        // Holding P adds 20 to Length every rendered frame, which changes later eat and hit
        // comparisons; scale is recomputed only on the next ChangeSize.
        if (Input.GetKey(KeyCode.P))
        {
            Length += 20;
        }
    }
    IEnumerator HurtCD()
    {
        ISHurt = true;
        // Shows the warning and keeps ISHurt true for 1.5 s of scaled time, blocking further Hit
        // damage.
        GameManager.Instance.gameview.ShowWarring();
        Debug.Log(ISHurt);
        yield return new WaitForSeconds(1.5f);
        Debug.Log(ISHurt);
        ISHurt = false;
    }
}
