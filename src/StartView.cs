/*
 * Serves as the main menu: it wires the menu buttons to other panels and shows the tutorial hint
 * for the current guide step. While the panel is open, a one-second repeating timer keeps the
 * energy, gold and refill countdown labels current. Start opens the level panel. During guide
 * steps 0 and 4 it instead goes straight to the task view on a fixed tutorial level.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StartView : BasePanel
{

    public Button StartBtn;
    public Button SkinShopBtn;
    public Button SettingBtn;
    public Button GlodAddBtn;
    public Button SkillBtn;
    public Button addBtn;

    public Text timeText;
    public Text EnergyText;
    public Text GlodValue;
    private int EnergyMax;
    private int EnergyNow;


    public GameObject Guide;
    public GameObject Guide1;
    public GameObject Gameo;
    public Text GoldText;
    public void Awake()
    {
        StartBtn.onClick.AddListener(StartBtnClick);
        SkinShopBtn.onClick.AddListener(SkinBtnClick);
        SettingBtn.onClick.AddListener(SettingBtnClick);
        GlodAddBtn.onClick.AddListener(GlodAddClick);
        SkillBtn.onClick.AddListener(SkilClick);

        // The add button appears only if the ad config allows ads, checked once in Awake.
        addBtn.gameObject.SetActive(TJCfgHelp.TJCfgCanShowAD());
    }
    /// <summary>
    /// 进入此界面
    /// </summary>
    public override void OnEnter()
    {
        Debug.Log("进入主界面");

		// Level 20 wraps back to 0 on returning to the menu.
		if(DataMgr.Instance.CurrentLevel == 20)
		{
            DataMgr.Instance.CurrentLevel = 0;
		}
        // Guide steps 0 and 4 show the start hint; step 3 shows the skill hint.
        if (DataMgr.Instance.GetGuide() == 0)
        {
            Guide1.SetActive(true);

        }
        if(DataMgr.Instance.GetGuide() == 4)
		{
            
            Guide1.SetActive(true);

        }
        
		if(DataMgr.Instance.GetGuide()==3)
		{
			Guide.SetActive(true);
            
        }

        EnergyMax = DataMgr.Instance.MaxEnergy;
        EnergyNow = DataMgr.Instance.Energy;


		if (EnergyNow>=EnergyMax)
		{
			timeText.gameObject.SetActive(false);
		}
        else
        {
			timeText.gameObject.SetActive(true);
		}

		EnergyText.text = EnergyNow + "/" + EnergyMax;
		GoldText.text = DataMgr.Instance.CoinNum + "" ;

		// Fills the labels at once instead of waiting for the first tick. OnExit destroys the
		// timer by the same name.
		SyncTime(null);
        TimerManager.AddTimerRepeat("EnergyTime", 1, SyncTime);
        base.OnEnter();
        TJADHelp.RemoveBanner();
        TJADHelp.ShowUpBanner();
    }

    public override void OnExit()
    {
        TimerManager.Destroy("EnergyTime");
        base.OnExit();
        TJADHelp.RemoveBanner();
    }

    public void StartBtnClick()
    {
        UIManager.Instance.GetPanel(PanelType.LevelView).OnEnter();
        Guide1.SetActive(false);
        TGAnalyzeEventHelp.AnalyzeEvent("start");
		// Every fish count is zeroed before each start.
		for (int i = 0; i < gamedata.Instance.Fishlist.Count; i++)
		{
			gamedata.Instance.Fishlist[i] = 0;
		}
		if (DataMgr.Instance.GetGuide()==0|| DataMgr.Instance.GetGuide()==4)
		{
			// In these tutorial steps the speed flag is granted and the level is fixed, at 1 for
			// step 4 and otherwise 0.
			DataMgr.Instance.IsADSpeed = true;
			DataMgr.Instance.CurrentLevel = DataMgr.Instance.GetGuide() == 4 ? 1 : 0;
			UIManager.Instance.TaskViewEnter();
			OnExit();
			return ;

			
		}

	}

	public void Clear()
    {
        // Wipes every PlayerPrefs key, including guide progress and the per-skin ad counters.
        PlayerPrefs.DeleteAll();
    }

    public void SettingBtnClick()
    {
        Debug.Log("进入设置");
        UIManager.Instance.GetPanel(PanelType.SettingView).OnEnter();

    }

    public void SkinBtnClick()
    {
        Debug.Log("进入皮肤商店");
        UIManager.Instance.GetPanel(PanelType.SkinView).OnEnter();

    }

    public void GlodAddClick()
    {
        Debug.Log("进入金币购买");
        UIManager.Instance.GetPanel(PanelType.GoldView).OnEnter();

    }
    public void SkilClick()
    {
		GameManager.Instance.skillView = true;
        Guide.SetActive(false);
        Debug.Log("进入技能升级");
        UIManager.Instance.GetPanel(PanelType.SkillView).OnEnter();
    }

    public void AddEnergy()
    {
        Debug.Log("进入补充体力");
        TGAnalyzeEventHelp.AnalyzeEvent("enery");
        UIManager.Instance.GetPanel(PanelType.EnergyView).OnEnter();
    }

    void SyncTime(object[] args)
    {
        GlodValue.text = DataMgr.Instance.CoinNum.ToString();
        string str = PlayerPrefs.GetString("TiliTime");
        if (string.IsNullOrEmpty(str))
        {
            timeText.text = "00:00";
        }
        else
        {
            // The stored value is read as DateTime ticks, and the seconds from now to that moment
            // are formatted.
            long time = UtilTools.LongParse(str);
            int i = (int)(new DateTime(time) - DateTime.Now).TotalSeconds;
            timeText.text = UtilTools.TimeFormatWithoutHour(i);
        }
        // EnergyMax is the value cached in OnEnter.
        EnergyText.text = DataMgr.Instance.Energy + "/" + EnergyMax;
    }
}
