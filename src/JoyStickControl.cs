/*
 * Drives fish movement from an AnalogicKnob and manages a speed-boost gauge. The knob's touch
 * events call FishMoveController, reading the direction from the named input axes, but only
 * between GameManager's start event and its finish, fail or recycleLevel events. Those same events
 * show and hide the stick. While boosting, FixedUpdate drains SpeedTimeUse and turns the boost off
 * when it runs out. After StopAddSpeed the gauge refills, and the image fill shows the fraction
 * left.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using LeoLuz.PlugAndPlayJoystick;

public class JoystickControl : MonoBehaviour
{
    public string HorizontalAxis = "Horizontal", VerticalAxis = "Vertical";

    public Image SpeedTimeShow;
    public float SpeedTimeMax;

    /// <summary>
    /// Remaining boost, from 0 up to SpeedTimeMax.
    /// </summary>
    public float SpeedTimeUse = 0f;
    public AnalogicKnob analogicKnob;

    public GameObject stickJoy;
    public bool isStart;
    public bool isSpeedUp;
    public static JoystickControl Instance;

    /// <summary>
    /// 记录JoyS类中，是否SpeedUp commond 的开关
    /// </summary>
    private bool isSpeedUpReleased = false;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        // Each enable starts with a full gauge at the current maximum from DataMgr.
        SpeedTimeMax = DataMgr.Instance.GetSpeedMax();
        SpeedTimeUse = SpeedTimeMax;
        this.isSpeedUpReleased = true;

        // These subscriptions are paired with removals in OnDisable, so re-enabling never adds
        // duplicate handlers.
        GameManager.gameEvent += GameEvent;

        //添加事件
        analogicKnob.OnTouchBegan.AddListener(TouchBegan);
        analogicKnob.OnTouchMove.AddListener(TouchMove);
        analogicKnob.OnTouchEnd.AddListener(TouchEnd);
    }

    void OnDisable()
    {
        GameManager.gameEvent -= GameEvent;
        //移除事件
        analogicKnob.OnTouchBegan.RemoveListener(TouchBegan);
        analogicKnob.OnTouchMove.RemoveListener(TouchMove);
        analogicKnob.OnTouchEnd.RemoveListener(TouchEnd);
    }

    /// <summary>
    /// 刷新速度条
    /// </summary>
    public void Refresh()
    {
        this.SpeedTimeUse = this.SpeedTimeMax;
        this.SpeedTimeShow.fillAmount = SpeedTimeUse / SpeedTimeMax;
    }

    /// <summary>
    /// 游戏事件监听
    /// </summary>
    /// <param name="state"></param>
    public void GameEvent(E_GameState state)
    {
        if (state == E_GameState.start)
        {
            this.isStart = true;
            this.isSpeedUp = false;
            stickJoy.SetActive(true);
        }
        else if (state == E_GameState.recycleLevel)
        {
            this.isStart = false;
            this.isSpeedUp = false;
            stickJoy.SetActive(false);
        }
        else if (state == E_GameState.finish)
        {
            this.isStart = false;
            this.isSpeedUp = false;
            stickJoy.SetActive(false);
            FishMoveController.Instance.StopMove();
        }
        else if (state == E_GameState.fail)
        {
            this.isStart = false;
            this.isSpeedUp = false;
            stickJoy.SetActive(false);
            FishMoveController.Instance.StopMove();
        }
    }

    void FixedUpdate()
    {
        // The gauge is greyed whenever it is below full, even before the game starts.
        if (SpeedTimeShow.fillAmount < 1)
        {
            SpeedTimeShow.color = Color.grey;
        }
        else
        {
            SpeedTimeShow.color = Color.white;
        }

        if (!this.isStart)
        {
            return;
        }
        if (isSpeedUp)
        {
            // While the IsADSpeed bonus is set, the gauge neither drains nor refills.
            if (!DataMgr.Instance.IsADSpeed)
            {

                if (SpeedTimeUse > 0)
                {
                    // Drains 20 units per second, so a gauge of 100 lasts 5 seconds. The last step
                    // can take it below zero, and the next tick ends the boost.
                    this.SpeedTimeUse -= Time.fixedDeltaTime * 20;
                    this.SpeedTimeShow.fillAmount = SpeedTimeUse / SpeedTimeMax;//百分比
                }
                else
                {
                    this.isSpeedUp = false;
                }
            }
        }
        else
        {
            // Refills 6 units per second, so going from 0 to 100 takes about 16.7 seconds, and it
            // only refills once the button has been released.
            if (!DataMgr.Instance.IsADSpeed && this.isSpeedUpReleased && SpeedTimeUse < SpeedTimeMax)
            {
                this.SpeedTimeUse += Time.fixedDeltaTime * 6;
                this.SpeedTimeShow.fillAmount = SpeedTimeUse / SpeedTimeMax;
            }

        }

    }

    /// <summary>
    /// 按下
    /// </summary>
    void TouchBegan()
    {
        if (!this.isStart)
        {
            return;
        }
        FishMoveController.Instance.StartMove();
    }
    /// <summary>
    /// 滑动
    /// </summary>
    void TouchMove()
    {
        if (!this.isStart)
        {
            return;
        }
        // The direction comes from the configured input axes, not from the knob's position
        // directly.
        Vector2 direction = new Vector2(Input.GetAxis(HorizontalAxis), Input.GetAxis(VerticalAxis));
        FishMoveController.Instance.Move(direction);
    }
    /// <summary>
    /// 结束
    /// </summary>
    void TouchEnd()
    {
        if (!this.isStart)
        {
            return;
        }
        FishMoveController.Instance.StopMove();
    }

    public void AddSpeed()
    {

        TGAnalyzeEventHelp.AnalyzeEvent("speedup_rate");

        this.isSpeedUp = true;
        // Blocks refilling until StopAddSpeed is called.
        this.isSpeedUpReleased = false;
    }

    public void StopAddSpeed()
    {
        this.isSpeedUpReleased = true;
        this.isSpeedUp = false;
    }

}
