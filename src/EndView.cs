/*
 * An end-of-level summary panel. OnEnter records level progress, clears ad-bought boosts, requests
 * banner and interstitial ads, and fills the time, eat count, star and coin texts from GameManager
 * and TaskManager. The player leaves through BackBtnClick, which pays the base reward, or
 * WatchAdBtnClick, which pays triple on a rewarded video. Both end in OnExit, which routes by
 * guide step, logs the level finish and may trigger the rating prompt.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class EndView : BasePanel
{
    public Text curTimeText;
    public GameObject[] stars;
    public Text eatNumText;
    public static int dailyIn = 1;

    private List<Fish> fishList;
    public Text rewardNumText;
    private int taskRewardCoinNum = 0;
    public GameObject ADController;
    public Text GlodNum;

    public GameObject BackBtn;
    public static int DailLy = 0;

  

    public void BackBtnClick()
    {
        // The repeating banner timer started by GameView is stopped and the banner removed before
        // leaving.
        if (TimerManager.IsHaveTimer("showDownBanner"))
        {
            TimerManager.Destroy("showDownBanner");
            TJADHelp.RemoveBanner();
        }
        //统计：关卡结束 失败
        TGAnalyzeEventHelp.AnalyzeEvent("PTend");
        DataMgr.Instance.CoinNum += taskRewardCoinNum;
        OnExit();
    }

    public void ShowBtn()
    {
        BackBtn.SetActive(true);
    }
    public override void OnEnter()
    {
        BackBtn.SetActive(false);
        // The back button stays hidden until Invoke calls ShowBtn one second later.
        Invoke("ShowBtn",1f);
        DataMgr.Instance.CurSkinIndex = 0;
        //说明广告血量应该是0
        DataMgr.Instance.IsAdHp = false;
        DataMgr.Instance.IsADSpeed= false;
        GlodNum.text = "" + DataMgr.Instance.CoinNum;

        base.OnEnter();
        ADController.SetActive(TJCfgHelp.TJCfgCanShowAD());
        //更新关卡进度
        int cur = DataMgr.Instance.CurrentLevel;
        Debug.Log(cur);
        // Level 20 wraps CurrentLevel to 0 without touching MaxLevel. Otherwise, finishing a level
        // at or above the stored maximum unlocks the next one; for example, clearing level 3 with
        // MaxLevel 3 stores 4.
        if (DataMgr.Instance.CurrentLevel == 20)
        {
            DataMgr.Instance.CurrentLevel = 0;
        }else if(cur >= PlayerPrefs.GetInt("MaxLevel",0))
        {
            PlayerPrefs.SetInt("MaxLevel",cur+1);
        }
        
        TJADHelp.ShowDownBanner();
        // dailyIn starts at 1, so the first visit makes it 2 and shows an interstitial. The
        // counter then resets to 0, so every second end screen shows one.
        dailyIn++;
        if (dailyIn >= 2)
        {
            TJADHelp.ShowNormal();
            dailyIn = 0;
        }

       
        //统计：关卡结束 正常
        TGAnalyzeEventHelp.AnalyzeEvent("end");
        Debug.Log(Util.formatTimeFull(GameManager.Instance.GetLevelTime()));
        curTimeText.text = "时间: "+Util.formatTimeFull(GameManager.Instance.GetLevelTime());
        fishList = GameManager.Instance.GetEatFish();
        eatNumText.text = "累计吞食量: "+(fishList.Count).ToString();
        // A star lights when the level time is under that star's goal time. Stars are matched to
        // goalTimes by index, so goalTimes needs at least as many entries as stars.
        for (int i = 0; i < stars.Length; i++)
        {
            if (GameManager.Instance.GetLevelTime() < GameManager.Instance.GetGoalData().goalTimes[i])
                stars[i].gameObject.SetActive(true);
            else
                stars[i].gameObject.SetActive(false);
        }
        //根据关卡给予拓展任务奖励
        taskRewardCoinNum = 100 + TaskManager.Instance.GetTaskCoinReward();
        // The reward is 100 plus the task bonus. It is paid once on back or on ad failure, and
        // three times over on ad success.
        rewardNumText.text = "+"+taskRewardCoinNum;
    }

    public override void OnExit()
    {
        if (DataMgr.Instance.GetGuide() ==2)
        {
            UIManager.Instance.GetPanel(PanelType.StartView).OnEnter();
            UIManager.Instance.GetPanel(PanelType.GameView).OnExit();
            //统计：第一次耍小丑鱼结束
            TGAnalyzeEventHelp.AnalyzeLevelFinish("level" + (DataMgr.Instance.CurrentLevel + 1));
            TJADHelp.RemoveBanner();
        }
        else
        {
            // The first finished level moves guide step 0 to 1.
            if (DataMgr.Instance.GetGuide() == 0)
            {
                DataMgr.Instance.SetGuide(1);
            }
            UIManager.Instance.GetPanel(PanelType.LevelView).OnEnter();
            UIManager.Instance.GetPanel(PanelType.GameView).OnExit();
            //统计：关卡结束 正常
            TGAnalyzeEventHelp.AnalyzeLevelFinish("level" + (DataMgr.Instance.CurrentLevel+1));
            TJADHelp.RemoveBanner();
        }
        // DailLy only grows, so every exit asks OtherManager, whose own checks limit the prompt to
        // once a day.
        DailLy++;
        if (DailLy >=1)
        {
            Debug.Log("好评引导");
            OtherManager.Instance.EnableCommentPanel();
        }
        base.OnExit();
    }
    public void WatchAdBtnClick()
    {
        TJADHelp.ShowIncent((bool success) =>
        {
            if (success)
            {
                //统计：看广告得积分
                TGAnalyzeEventHelp.AnalyzeEvent("ADend");
                DataMgr.Instance.CoinNum += taskRewardCoinNum*3;
                OnExit();
            }
            else
            {
                TJApp.ShowToast("暂无视频广告");
                DataMgr.Instance.CoinNum += taskRewardCoinNum;
                OnExit();
            }
        });
    }

}
