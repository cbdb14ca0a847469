/*
 * Drives the level-select screen. Buttons are enabled up to the saved MaxLevel. While the panel is
 * open, a repeating one-second timer keeps the coin text and the box icon current. Starting a
 * level either opens one of the pre-level offers (skin or speed) or, when ad config forbids ads,
 * goes straight to the task view. OnEnter creates the "Refresh1" timer and OnExit destroys it, so
 * the two bracket its life.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
public class LevelView : BasePanel
{
    public Button[] Level;//选关按钮
    public Button BackBtn;
    public Button BoxOpenBtn;//打开箱子
    public GameObject BoxGuide;//打开箱子引导手
    public Text GoldText;
    public SkinChange skin;
    public HpView Hp;
    public SpeedView Speed;
    public GoalPanel goalPanel;
    public void BoxOpen()
    {
        BoxGuide.gameObject.SetActive(false);
        GiftView.Instance.OnEnter();
        // The box gift is added only at guide step 1, the same step in which OnEnter shows the
        // guide hand.
        if (DataMgr.Instance.GetGuide()==1)
        {
            GiftManager._Instance.AddBoxGift((int)BoxTag.Lv2);
        }
        TGAnalyzeEventHelp.AnalyzeEvent("mainbox_show");
    }
    void Awake()
    {
        BackBtn.onClick.AddListener(BackToMain);
        BoxOpenBtn.onClick.AddListener(BoxOpen);//打开宝箱
    }
    public override void OnEnter()
    {
        TimerManager.AddTimerRepeat("Refresh1", 1, (args) => {
            Refresh();
        });
        DataMgr.Instance.IsADSpeed = false;
       
        DataMgr.Instance.CurrentLevel = 0;
        // The event names the next unplayed level, so a MaxLevel of 2 gives "levelshow3".
        TGAnalyzeEventHelp.AnalyzeEvent("levelshow" + (PlayerPrefs.GetInt("MaxLevel", 0) + 1));
        base.OnEnter();
        if (DataMgr.Instance.GetGuide()==1)
        {
            BoxGuide.SetActive(true);
        }
        RefreshLevel();
    }
    public void Refresh()
    {
        GoldText.text = "" + DataMgr.Instance.CoinNum;
        // Exactly one of the first two children is active: child 1 when CanOpen is true, child 0
        // otherwise.
        if (GiftManager._Instance.CanOpen())
        {
            BoxOpenBtn.transform.GetChild(1).gameObject.SetActive(true);
            BoxOpenBtn.transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            BoxOpenBtn.transform.GetChild(0).gameObject.SetActive(true);
            BoxOpenBtn.transform.GetChild(1).gameObject.SetActive(false);
        }
    }
    public void StartBtnClick(int level)//开始闯关 
    {
        
        // Zeroes every fish count but keeps the list length, so a new level starts from empty
        // counts.
        for (int i = 0; i < gamedata.Instance.Fishlist.Count; i++)
        {
            gamedata.Instance.Fishlist[i] = 0;
        }
        DataMgr.Instance.CurrentLevel = level;
        if (TJCfgHelp.TJCfgCanShowAD())
        {
            // The int overload excludes the upper bound, so a is 1 to 10. A value of 1 (10%) opens
            // the skin offer when UnlockSkin returns at least one entry, otherwise the speed
            // offer. Values 2 to 10 always open the speed offer.
            int a = UnityEngine.Random.Range(1, 11);
            if (a==1)
            {
                if (DataMgr.Instance.UnlockSkin().Count>0)
                {
                    skin.PanelEnter();
                }
                else
                {
                    Speed.PanelEnter();
                }
            }
            else if (a>=2)
            {
                Speed.PanelEnter();
            }
        }
        else
        {
            UIManager.Instance.GetPanel(PanelType.LevelView).OnExit();
            UIManager.Instance.GetPanel(PanelType.StartView).OnExit();
            UIManager.Instance.TaskViewEnter();
        }
    }
    public void RefreshLevel()//刷新关卡
    {
        for (int i = 0; i < Level.Length; i++)
        {
            //在通过的关数（已打开）
            if (i <= PlayerPrefs.GetInt("MaxLevel", 0))
            {
                Level[i].interactable = true;
            }
            else//未打开
            {
                Level[i].interactable = false;
            }
        }
    }
    public void BackToMain()//返回首页
    {
        OnExit();
        UIManager.Instance.GetPanel(PanelType.StartView).OnEnter();
    }
    public override void OnExit()
    {
        // Stops the timer started in OnEnter, so Refresh no longer touches the UI after the panel
        // closes.
        TimerManager.Destroy("Refresh1");
        base.OnExit();
    }

}
