/*
 * Upgrade screen for three stats (shield, health and stamina). Each upgrade costs four chips plus
 * coins. Refresh copies the coin total into the Glod field and redraws counts, levels and prices.
 * The three upgrade methods test against Glod, so their check is only as current as the last
 * Refresh. OnEnter, Add and each successful upgrade call it. At guide step 3, OnEnter grants a
 * one-time starter kit and points to the shield upgrade. OnExit then reopens the start or gift
 * view based on GameManager flags.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SkillView : BasePanel
{
    public Text GlodText;
    public Button ShieldButton;//护盾
    public Button HpButton;//血量
    public Button SpeedButton;//耐力
    public Button Close;

    public Text Shieldchip;//护盾  芯片
    public Text HpChip;//血量  芯片
    public Text SpeedChip;//耐力  芯片

    public Text ShieldLevel;//护盾  等级
    public Text HpLevel;//血量  等级
    public Text SpeedLevel;//耐力  等级

    public Text ShieldGlod;//护盾  金币
    public Text HpGlodl;//血量  金币
    public Text SpeedGlod;//耐力  金币



    public GameObject Guide;
    public GameObject Guide1;
    /// <summary>
    /// A cached copy of CoinNum set in Refresh. Affordability checks compare the price against this
    /// copy, not against the live value.
    /// </summary>
    private float Glod;
    public Button AddGlod;
    void OpenGoldView()
    {
        UIManager.Instance.GetPanel(PanelType.GoldView).OnEnter();
    }

    public void Add()
    {
        // The int bounds give 1, 2 or 3 with equal odds, so exactly one chip type gains one chip,
        // and 150 coins are always added.
        int ChipIndex = UnityEngine.Random.Range(1, 4);
        switch (ChipIndex)
        {
            case 1:
                DataMgr.Instance.HpChip++;
                break;
            case 2:
                DataMgr.Instance.ShieldChip++;
                break;
            case 3:
                DataMgr.Instance.SpeedChip++;
                break;
        }
        DataMgr.Instance.CoinNum += 150;
        Refresh();
    }
    void Start()
    {
        // The add-coins button is visible only when the ad config allows ads.
        AddGlod.gameObject.SetActive(TJCfgHelp.TJCfgCanShowAD());
        AddGlod.onClick.AddListener(OpenGoldView);
        ShieldButton.onClick.AddListener(SheildUpGrade);//升级护盾
        HpButton.onClick.AddListener(HpUpgrade);//升级
        SpeedButton.onClick.AddListener(SpeedUpGrade);//升级耐力
        Close.onClick.AddListener(OnExit);
    }
    public override void OnEnter()
    {
        Guide.SetActive(false);
        Guide1.SetActive(false);
        base.OnEnter();
        TGAnalyzeEventHelp.AnalyzeEvent("skill");
        GlodText.text = "" +  DataMgr.Instance.CoinNum;
        Debug.Log("?????" + DataMgr.Instance.GetGuide());

        if (DataMgr.Instance.GetGuide() == 3)
        {
            // the starter kit is granted on the first opening only
            if (PlayerPrefs.GetInt("SkillGuideKit", 0) == 0)
            {
                PlayerPrefs.SetInt("SkillGuideKit", 1);
                DataMgr.Instance.ShieldChip += 4;
                DataMgr.Instance.HpChip += 4;
                DataMgr.Instance.SpeedChip += 4;
                // Four chips of each type cover one upgrade of every stat. The 150 coins cover one
                // level-0 upgrade price.
                DataMgr.Instance.CoinNum += 150;
            }
            Refresh();
            Debug.Log("11111111111111");
            Guide.SetActive(true);
        }
        else
        {
            TJADHelp.ShowNormal();
        }
      
            Refresh();
    }
    public override void OnExit()
    {
        base.OnExit();
        // When GameManager.skillView is set, closing reopens the start view and clears the flag,
        // so later closes skip this step.
        if (GameManager.Instance.skillView)
        {
            UIManager.Instance.GetPanel(PanelType.StartView).OnEnter();
            GameManager.Instance.skillView = false;
        }
        // GiftViewIsOn is read but not cleared here, so every close reopens the gift view while it
        // stays set.
        if (GameManager.GiftViewIsOn)
        {
            GiftView.Instance.OnEnter();
        }
    }
    public void Refresh()
    {
        Glod = DataMgr.Instance.CoinNum;
        GlodText.text = "" + DataMgr.Instance.CoinNum;
        Shieldchip.text = "" + DataMgr.Instance.ShieldChip + "/4";
        HpChip.text = "" + DataMgr.Instance.HpChip + "/4";
        SpeedChip.text = "" + DataMgr.Instance.SpeedChip + "/4";
        ShieldLevel.text = "护盾等级" + DataMgr.Instance.ShieldMaxNum;
        HpLevel.text = "血量等级" + DataMgr.Instance.HpMaxNum;
        SpeedLevel.text = "耐力等级" + DataMgr.Instance.SpeedMaxNum;
        // Price is 150 + 50 × level, so level 0 costs 150 and level 4 costs 350.
        ShieldGlod.text = "" + (150 + 50 * DataMgr.Instance.ShieldMaxNum);
        HpGlodl.text = "" + (150 + 50 * DataMgr.Instance.HpMaxNum);
        SpeedGlod.text = "" + (150 + 50 * DataMgr.Instance.SpeedMaxNum);
        // The button is enabled when there are at least 4 chips and the cached coins cover the
        // price. At level 20 or above it is labelled MAX and disabled again.
        if (DataMgr.Instance.ShieldChip >= 4&&(150+50 * DataMgr.Instance.ShieldMaxNum)<=Glod)
        {
            ShieldButton.interactable = true;
            if (DataMgr.Instance.ShieldMaxNum>=20)
            {
                ShieldButton.transform.GetChild(0).GetComponent<Text>().text = "MAX";
                ShieldButton.interactable = false;
            }
        }
        if (DataMgr.Instance.HpChip >= 4 && (150 + 50 * DataMgr.Instance.HpMaxNum) <=Glod)
        {
            HpButton.interactable = true;
            if(DataMgr.Instance.HpMaxNum >=20)
            {
                HpButton.transform.GetChild(0).GetComponent<Text>().text = "MAX";
                HpButton.interactable = false;
            }
        }
        if (DataMgr.Instance.SpeedChip >= 4 && (150 + 50 * DataMgr.Instance.SpeedMaxNum) <= Glod)
        {
            SpeedButton.interactable = true;
            if (DataMgr.Instance.SpeedMaxNum >= 20)
            {
                SpeedButton.transform.GetChild(0).GetComponent<Text>().text = "MAX";
                SpeedButton.interactable = false;
            }
        }
    }

    public void SheildUpGrade() //护盾升级
    {
        TGAnalyzeEventHelp.AnalyzeEvent("armor_task");
        // The first guided shield tap hides the first hand, moves the step to 4 and shows the
        // second hand. This runs before the purchase check, so the step advances even when the
        // upgrade is unaffordable.
        if (DataMgr.Instance.GetGuide()==3)
        {
            Guide.SetActive(false);
            DataMgr.Instance.SetGuide(4);
            Guide1.SetActive(true);
        }
        if (DataMgr.Instance.ShieldChip >= 4&&(150 + 50 * DataMgr.Instance.ShieldMaxNum)<=Glod)
        {
            // At level 2 the price is 250: coins drop by 250, chips drop by 4 and the level
            // becomes 3. Refresh then shows the next price as 300.
            DataMgr.Instance.CoinNum -= (150 + 50 * DataMgr.Instance.ShieldMaxNum);
            DataMgr.Instance.ShieldChip -= 4;
            DataMgr.Instance.ShieldMaxNum++;
            Refresh();
        }
        else
        {
            // When chips or cached coins fall short, the Gold2View panel opens instead of the
            // upgrade.
            UIManager.Instance.GetPanel(PanelType.Gold2View).OnEnter();
        }
    }

    public void HpUpgrade() //血量升级
    {
        TGAnalyzeEventHelp.AnalyzeEvent("blood_task");
        // Applies the same chip and price rule as the shield upgrade, with no guide step.
        if (DataMgr.Instance.HpChip >= 4 && (150 + 50 * DataMgr.Instance.HpMaxNum)<=Glod)
        {
            DataMgr.Instance.CoinNum -= (150 + 50 * DataMgr.Instance.HpMaxNum);
            DataMgr.Instance.HpChip -= 4;
            DataMgr.Instance.HpMaxNum++;
            Refresh();
        }
        else
        {
            UIManager.Instance.GetPanel(PanelType.Gold2View).OnEnter();
        }
    }

    public void SpeedUpGrade() //速度升级
    {
        TGAnalyzeEventHelp.AnalyzeEvent("speed_task");
        // Applies the same chip and price rule, using the stamina chip count and level.
        if (DataMgr.Instance.SpeedChip>=4 && (150 + 50 * DataMgr.Instance.SpeedMaxNum)<=Glod)
        { 
            DataMgr.Instance.CoinNum -= (150 + 50 * DataMgr.Instance.SpeedMaxNum);
            DataMgr.Instance.SpeedChip -= 4;
            DataMgr.Instance.SpeedMaxNum++;
            Refresh();
        }
        else
        {
            UIManager.Instance.GetPanel(PanelType.Gold2View).OnEnter();
        }
    }
}
