/*
 * Central game-flow controller. A single scene instance, published through Instance in Awake,
 * moves a level through create, start, finish or fail, and recycle. Each step is announced through
 * the static gameEvent and gameStage events, which the level, joystick and speed-up components
 * subscribe to. SetLevelGoal builds the level and raises createLevel and stage 0, and
 * CheckLevelGoal raises later stages and calls GameFinish at the goal weight. RefreshPlayerHp
 * calls GameFail at zero health. Finish and fail each slow time and open a result panel from a
 * coroutine, but only the finish path recycles the level itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public delegate void OnDataChange();

public delegate void TimeChange(int second);

public delegate void OnLengthChange(float longth);

public delegate void GameEventHandler(E_GameState state);

public delegate void GameStageHandler(int stage);

public delegate void OnInput(EventTrigger et, BaseEventData data);

/// <summary>
/// GameManager script
/// </summary>
public class GameManager : MonoBehaviour
{

    public GameView gameview;
    public static bool GiftViewIsOn = false;//判断礼包界面是否打开

    /// <summary>
    /// Raised with every state change. It is static, so subscribers must remove their handlers when
    /// destroyed or the event keeps them referenced.
    /// </summary>
    public static event GameEventHandler gameEvent;

    public static event GameStageHandler gameStage;

    public static GameManager Instance;

    //游戏状态
    public bool isStart;//游戏是否开始

    /// <summary>
    /// Set by GameFail and cleared by GameStart and GameContinue, so a second zero-health update
    /// does not trigger GameFail again.
    /// </summary>
    public bool Isfail;
    //关卡信息
    private GoalData goalData;//目标数据
    private float curLevelTime;//当前关卡的时间

    /// <summary>
    /// Index of the highest stage reached. It is reset to 0 in SetLevelGoal and only ever raised by
    /// CheckLevelGoal.
    /// </summary>
    public int curStage;//目前关卡
    //能否复活：
    public static int DailyFuhuo = 0;
    public Texture[] WaterTex;
    public Material Water2D;
    public bool skillView;

    private void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// 刷新自机的Hp血条
    /// </summary>
    /// <param name="hp"></param>
    /// <param name="MaxHp"></param>
    public void RefreshPlayerHp(float hp = 0, float MaxHp = 100.0f)
    {
        // Level 20 ignores health, so the player cannot fail there through this path.
        if (DataMgr.Instance.CurrentLevel == 20)
        {
            return;
        }
        if (gameview != null)
        {
            // Fails only once, because Isfail blocks repeat calls while health stays at or below
            // zero.
            if (hp <= 0 && Isfail == false)
            {
                TGAnalyzeEventHelp.AnalyzeEvent("death");

                GameFail();
            }

            gameview.RefreshHp(hp, MaxHp);
        }
    }

    /// <summary>
    /// 刷新自机的Shield血条
    /// </summary>
    /// <param name="shield"></param>
    public void RefreshPlayerShield(float shield = 0)
    {
        if (DataMgr.Instance.CurrentLevel == 20)
        {
            return;
        }
        if (gameview != null)
        {
            gameview.RefreshShield(shield);
        }
    }


    // Use this for initialization
    void Start()
    {
        SoundManger.Instance.PlayMenuMusic();
        GameMenu();

    }
    // Update is called once per frame
    void Update()
    {
        // Editor-only shortcut: A adds 100 coins and D removes 100.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {

            if (Input.GetKeyDown(KeyCode.A))
            {
                DataMgr.Instance.CoinNum += 100;
            }
            else if (Input.GetKeyDown(KeyCode.D))
            {
                DataMgr.Instance.CoinNum -= 100;
            }

        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            TJApp.Quit();
        }
        if (Input.GetKeyUp(KeyCode.N))
        {
            ChangeWaterMaterial();
        }
    }

    /// <summary>
    /// 设置每节关卡的初始数据，例如目标长度
    /// </summary>
    /// <param name="data"></param>
    public void SetLevelGoal(GoalData data)
    {
        this.goalData = data;

        // The level is built before createLevel is raised, so listeners can already read
        // LevelManager's current level.
        LevelManager.Instance.CreateLevel(data.levelIndex);

        if (gameEvent != null)
        {
            gameEvent(E_GameState.createLevel);
        }
        // Raising stage 0 makes LevelManager start stage 0's fish spawning and camera zoom.
        curStage = 0;
        if (gameStage != null)
        {
            gameStage(curStage);
        }
    }

    /// <summary>
    /// 获取关卡目标数据
    /// </summary>
    /// <returns></returns>
    public GoalData GetGoalData()
    {
        return goalData;
    }
    /// <summary>
    /// 玩家吃到鱼
    /// </summary>
    /// <param name="fish"></param>
    private List<Fish> eatFishList = new List<Fish>();
    public void EatFish(Fish fish)
    {
        this.eatFishList.Add(fish);
        TaskManager.Instance.GetFish(fish.fishType);
    }
    /// <summary>
    /// 游戏过程中吃过的鱼列表
    /// </summary>
    /// <returns></returns>
    public List<Fish> GetEatFish()
    {
        return this.eatFishList;
    }
    /// <summary>
    /// 获取关卡目前计时
    /// </summary>
    /// <returns></returns>
    public float GetLevelTime()
    {
        return this.curLevelTime;
    }
    /// <summary>
    /// 检测关卡数据，自动展示
    /// </summary>
    /// <param name="weight"></param>
    public void CheckLevelGoal(float weight, float Hp = 100.0f)
    {
        ((GameView)UIManager.Instance.GetPanel(PanelType.GameView)).SetLength(weight);
        // Reopens the game view if it was closing, so a length update always leaves it shown.
        if (UIManager.Instance.GetPanel(PanelType.GameView).Closing)
        {
            UIManager.Instance.GetPanel(PanelType.GameView).OnEnter();
        }

        //获取的总质量 到达某个阶段目标则发起委托
        var stages = LevelManager.Instance.GetLevel().levelData.stageData;

        // Stages are checked in order and curStage only increases, so one call can raise several
        // stages. Example: goals 0, 10 and 20 with curStage 0 and weight 25 raise stage 1, then
        // stage 2.
        for (int i = 0; i < stages.Length; i++)
        {
            if (weight >= stages[i].stageGoal && this.curStage < i)
            {
                this.curStage = i;
                if (gameStage != null)
                {
                    gameStage(curStage);
                }
            }
        }

        // Reaching the goal weight ends the level through GameFinish, after any stage changes for
        // this weight have been raised.
        if (weight >= this.goalData.weight)
        {  //可以展示过关了
            GameFinish();
        }


    }

    /// <summary>
    /// 设置游戏的时间
    /// </summary>
    /// <param name="time"></param>
    public void SetGameTime(float time)
    {
        this.curLevelTime = time;

        // Lower times are better, so the stored time is replaced only when the new time beats it.
        if (DataMgr.Instance.GetTimeOfLevel(goalData.levelIndex) > time)
        {
            //设置玩家的记录
            DataMgr.Instance.SetTimeOfLevel(goalData.levelIndex, time);
        }
    }

    public void GameMenu()
    {
    }

    public void GameSelect()
    {
    }

    public void GameStart()
    {
        this.eatFishList.Clear();
        this.curLevelTime = 0;
        this.isStart = true;
        this.Isfail = false;

        if (gameEvent != null)
        {
            //设置游戏的状态
            gameEvent(E_GameState.start);
        }

        SoundManger.Instance.PlayGameMusic();

    }

    public void GameFinish()
    {
        this.isStart = false;

        if (gameEvent != null)
        {
            gameEvent(E_GameState.finish);
        }

        SoundManger.Instance.PlaySound(9);
        // The coroutine is started by name, so the string must match the EndView method name
        // exactly.
        StartCoroutine("EndView");
    }
    public void GameContinue()
    {
        Isfail = false;
        Time.timeScale = 1;
        if (gameEvent != null)
        {
            gameEvent(E_GameState.start);
        }

        SoundManger.Instance.PlayGameMusic();
    }

    public void GameFail()
    {
        this.isStart = false;
        Isfail = true;
        if (gameEvent != null)
        {
            gameEvent(E_GameState.fail);
        }

        SoundManger.Instance.PlaySound(9);
        StartCoroutine("RelaseView");
    }
    /// <summary>
    /// WaitForSecondsRealtime keeps the one-second delay in real time while the game runs at half
    /// speed. Time is then frozen while the end panel opens, restored to 1, and the level is
    /// recycled.
    /// </summary>
    private IEnumerator EndView()
    {
        Time.timeScale = 0.5f;
        yield return new WaitForSecondsRealtime(1f);
        Time.timeScale = 0f;
        if (DataMgr.Instance.CurrentLevel == 20)
        {
            UIManager.Instance.GetPanel(PanelType.End2View).OnEnter();
        }
        else
        {
            UIManager.Instance.GetPanel(PanelType.EndView).OnEnter();
        }
        TGAnalyzeEventHelp.AnalyzeEvent("endshow");

        SoundManger.Instance.PlayMenuMusic();
        Time.timeScale = 1;
        GameRecycle();
    }
    /// <summary>
    /// Same slow-down as EndView, but it leaves Time.timeScale at 0 and does not recycle, so the
    /// level stays until GameContinue or GameOver.
    /// </summary>
    private IEnumerator RelaseView()
    {
        Time.timeScale = 0.5f;
        yield return new WaitForSecondsRealtime(1f);
        Time.timeScale = 0f;
        UIManager.Instance.GetPanel(PanelType.RelaseView).OnEnter();
        TGAnalyzeEventHelp.AnalyzeEvent("endshow");

        SoundManger.Instance.PlayMenuMusic();
    }

    /// <summary>
    /// Ends a run without the result coroutine: it raises finish, restores normal time and recycles
    /// immediately.
    /// </summary>
    public void GameOver()
    {
        this.isStart = false;
        if (gameEvent != null)
        {
            gameEvent(E_GameState.finish);
        }

        SoundManger.Instance.PlayMenuMusic();
        Time.timeScale = 1;
        GameRecycle();

    }

    public void GameRecycle()
    {
        // Clears the two ad-granted bonuses before listeners recycle the level.
        DataMgr.Instance.IsAdHp = false;
        DataMgr.Instance.IsADSpeed = false;
        if (gameEvent != null)
        {
            gameEvent(E_GameState.recycleLevel);
        }
    }
    public void ChangeWaterMaterial()
    {
        // The selected skin index must be within WaterTex's bounds.
        Water2D.SetTexture("_MainTex", WaterTex[DataMgr.Instance.WaterSkinViewSkinIndex]);
    }
}
