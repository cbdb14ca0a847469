/*
 * The in-game HUD: growth progress, elapsed time, health and shield bars, and the first-play guide
 * overlay. Awake subscribes GameEvent to GameManager.gameEvent, which OnDestroy removes, and hands
 * the target arrow and frame to TargetCheck. OnEnable registers this view as GameManager.gameview.
 * On the start event the timer resets and then runs in Update until the finish event, when the
 * elapsed seconds go to GameManager.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Serialization;

public class GameView : BasePanel
{

    private float curLength;
    public Image progress;

    public Text curLengthText;
    public PauseView pause;

    private float targetLength = 1.0f;
    private float timeCount;
    public Text timeText;
    private bool isStart;
    private bool isPause;

    public GameObject joyStick;

    public RectTransform targetArrow, targetFrame;
    public Image arrowSprite, frameSprite;


    [Header("血条相关数据")]
    public float MaxHp;
    public float UseHp;
    public float MaxShield;
    public float UseShield;
    public Slider HpSlider;
    public Slider ShieldSlider;

    public GameObject Baozang;
    public GameObject Warring;
    public GameObject Guide;

    public Button JumpGame;
    private bool IsGuide = false;
    public override void OnEnter()
    {
        base.OnEnter();
    }
    //点击跳过
    public void JumpToGame()
    {

        IsGuide = false;
        Time.timeScale = 1;
        Guide.SetActive(false);
        TGAnalyzeEventHelp.AnalyzeEvent("jumptogame");
    }
    
    public void RefreshHp(float hp,float maxHp)
    {
            // The slider gets hp/maxHp; for example, 30 of 120 gives 0.25.
            HpSlider.value = hp / maxHp;
    }

    public void RefreshShield(float Shield)
    {
        // The shield fraction is taken against DataMgr's current shield value, not against
        // MaxShield.
        ShieldSlider.value = Shield / DataMgr.Instance.GetShield();
    }

    private void OnEnable()
    {
        GameManager.Instance.gameview = this;
    }

    public override void OnExit()
    {
        base.OnExit();
    }

    private void Awake()
	{
        JumpGame.onClick.AddListener(JumpToGame);
        pause.gameObject.SetActive(false);
        GameManager.gameEvent += GameEvent;
        TargetCheck._Instance.targetArrow = targetArrow;
        TargetCheck._Instance.targetFrame = targetFrame;
        TargetCheck._Instance.arrowSprite = arrowSprite;
        TargetCheck._Instance.frameSprite = frameSprite;
    }


    public void ShowBaozang()
	{
        Baozang.SetActive(true);
	}
    public void ShowWarring()
    {
        Warring.SetActive(true);
    }
	private void OnDestroy()
    {
        GameManager.gameEvent -= GameEvent;
    }

    public void PauseBtnClick()
    {
        pause.Enter();
    }

    public void GameEvent(E_GameState state)
    {
        if (state == E_GameState.start)
        {
            // Guide step 0 means first play: the guide overlay shows and time freezes. Here no
            // immediate banner is requested, only the repeating timer, while later plays request
            // one at once. EndView stops this timer.
            if (DataMgr.Instance.GetGuide() == 0)
            {
                //是第一次进入游戏则提示跳过引导区
                Guide.SetActive(true);
                Time.timeScale = 0;
                Debug.Log("????????");
                IsGuide = true;
                TimerManager.AddTimerRepeat("showDownBanner", 30f, (args) =>
                {
                    TJADHelp.ShowDownBanner();
                });
            }
            else
            {
                TJADHelp.ShowDownBanner();
                TimerManager.AddTimerRepeat("showDownBanner", 30f, (args) =>
                {
                    TJADHelp.ShowDownBanner();
                });
            }

            // Level 20 hides both bars.
            if (DataMgr.Instance.CurrentLevel == 20)
			{
                HpSlider.gameObject.SetActive(false);
                ShieldSlider.gameObject.SetActive(false);
            }
			else
			{
                HpSlider.gameObject.SetActive(true);
                ShieldSlider.gameObject.SetActive(true);
            }
            isStart = true;
            isPause = false;
            timeCount = 0;
        }
        else if (state == E_GameState.finish)
        {
            isStart = false;
            isPause = false;
            // The elapsed time is handed to GameManager before the counter is cleared.
            GameManager.Instance.SetGameTime(timeCount);
            timeCount = 0;
        }
    }

    public void SetTargetLength(float value)
    {
        targetLength = value;
        Debug.Log("???");
    }

    public void SetLength(float value)
    {
        curLength = value;
        // The fill is the current length over the target; for example, 0.5 of a 2.0 target gives
        // 0.25. targetLength is 1 until SetTargetLength is called.
        progress.fillAmount = value / targetLength;
        curLengthText.text = curLength.ToString("0.00") + "厘米";
    }

    // Update is called once per frame
    void Update()
    {
        if (isStart&&!isPause)
        {
            // This uses scaled deltaTime, so the clock stops while timeScale is 0, including
            // during the guide.
            timeCount += Time.deltaTime;
            timeText.text = Util.formatTimeFull(timeCount);
        }
        //引导过程中游戏暂停
        if (IsGuide)
        {
            // Re-freezing every frame keeps time stopped while the guide is up. JumpToGame clears
            // IsGuide and sets the time scale back to 1.
            Time.timeScale = 0;
        }
    }
}
