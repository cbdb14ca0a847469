/*
 * Runs the skin shop carousel, where one page index selects a skin prefab, a price, a lock overlay
 * and an ad-or-chip target. Entering, swiping, the arrows, buying, ads, chips and choosing all end
 * in OnPageChange, which rebuilds the preview and turns on only the action buttons that fit that
 * skin. Unlocks and the equipped index live in DataMgr. Per-skin ad and chip progress is kept in
 * PlayerPrefs under "ADSkionNum" plus the index. skins, skinPrices, locks and SkinUseADNum all
 * share that index.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinView : BasePanel
{
    public PageView pageView;

    public int[] skinPrices;

    public GameObject[] skins;
    public GameObject[] locks;

    public Transform skinParent;

    /// <summary>
    /// Static, so the count outlives closing the panel. Starting at 1, the first OnEnter reaches 2,
    /// shows an interstitial and resets to 0, so after that every second entry shows one.
    /// </summary>
    public static int dailyIn = 1;



    public Text buySkinPriceText;

    public Text AdNumPrice;

    public GameObject[] buttons;

    public GameObject leftArrowBtn;

    public GameObject rightArrowBtn;


    public int[] SkinUseADNum;

    private int HasNum;

    private int WatchedNum;

    private int curIndex = -1;

    public Text Gold;

    public Button AddGlod;

    public Text NumText;

    public Text SkinChipText;

    public Button SkinButton;

    public Button WaterButton;

    public GameObject Go1;
    public GameObject Go2;

    void Awake()
	{
      AddGlod.onClick.AddListener(GlodAdd);
    }

    void GlodAdd()
	{
      UIManager.Instance.GetPanel(PanelType.GoldView).OnEnter();
    }

    public override void OnEnter()
    {

        Go1.SetActive(true);
        Go2.SetActive(true);
        Gold.text = DataMgr.Instance.CoinNum + "";

        SkinChipText.text = DataMgr.Instance.SkinChip + "";
        base.OnEnter();
        TJADHelp.ShowDownBanner();
        dailyIn++;
        if(dailyIn >= 2)
		{
            TJADHelp.ShowNormal();
            dailyIn = 0;
		}
        
        TGAnalyzeEventHelp.AnalyzeEvent("skinshow");
        CloseButton();
        // Opens on the equipped skin and moves the pager to the same page.
        OnPageChange(DataMgr.Instance.SkinViewSkinIndex);
        pageView.pageTo(curIndex);

        // Lock overlays mirror DataMgr's unlock state; a null entry means that skin simply has no
        // overlay.
        for (int i = 0; i < locks.Length; i++)
        {
            if (locks[i] != null)
            {
                locks[i].SetActive(!DataMgr.Instance.IsSkinUnlock(i));
            }
        }

    }


    public override void OnExit()
    {
        base.OnExit();
        TJADHelp.RemoveBanner();
    }

    void Start()
    {
        // Swiping feeds the new page index into the same refresh the arrow buttons use.
        pageView.onChangeEvent.AddListener((x) => {
            OnPageChange(x);
        });
    }


    public void BackBtnClick()
    {
        OnExit();
    }


    public void ShowSkin(int index)
    {
        // Only the first child is destroyed. Destroy takes effect at the end of the frame, so the
        // old and new previews briefly share skinParent.
        if (skinParent.childCount > 0)
        {
            Destroy(skinParent.GetChild(0).gameObject);
        }
        Instantiate(skins[index], skinParent);
    }

    

    public void ChooseBtnClick()
    {
        // Only an unlocked skin can be equipped. The refresh then shows button 2 instead of 1,
        // because the equipped index now equals curIndex.
        if (DataMgr.Instance.IsSkinUnlock(curIndex))
        {
            //使用
            DataMgr.Instance.SkinViewSkinIndex = curIndex;
            OnPageChange(curIndex);
        }
    }

    public void QiDaiBtnClick()
    {
        HintMgr.Instance.ShowToast("拼命开发中...");

    }

    public void BuyBtnClick()
    {
        TGAnalyzeEventHelp.AnalyzeEvent("goldskinkick");
        if (DataMgr.Instance.IsSkinUnlock(curIndex) == false)
        {
            if (DataMgr.Instance.CoinNum >= skinPrices[curIndex])
            {
                TGAnalyzeEventHelp.AnalyzeEvent("skinbuy");
                //购买->使用
                DataMgr.Instance.CoinNum -= skinPrices[curIndex];
                DataMgr.Instance.UnlockSkin(curIndex);
                DataMgr.Instance.SkinViewSkinIndex = curIndex;
                OnPageChange(curIndex);

                Gold.text = DataMgr.Instance.CoinNum + "";
                if (locks[curIndex] != null)
                {
                    locks[curIndex].SetActive(false);
                }

                return;
            }
            else
            {
               // When ads are allowed, a shortfall opens the gold panel instead; the toast appears
               // only when ads are off.
               if(TJCfgHelp.TJCfgCanShowAD())
				{
                    UIManager.Instance.GetPanel(PanelType.GoldView).OnEnter();
                    TGAnalyzeEventHelp.AnalyzeEvent("goldshow");
                    return;
                }
                HintMgr.Instance.ShowToast("金币不足");
            }
        }
    }

    public void ADButtonClick()
    {
        if (DataMgr.Instance.IsSkinUnlock(curIndex) == false)
        {
            TJADHelp.ShowIncent((ok) =>
            {
                if (ok)
                {
                    TGAnalyzeEventHelp.AnalyzeEvent("adskinget");

                    // Progress counts only when the rewarded ad reports success.
                    WatchedNum = PlayerPrefs.GetInt("ADSkionNum" + curIndex);
                    WatchedNum++;
                    PlayerPrefs.SetInt("ADSkionNum" + curIndex, WatchedNum);
                    Debug.Log("已经观看的" + PlayerPrefs.GetInt("ADSkionNum" + curIndex) + "需要的" + SkinUseADNum[curIndex]);
                    // For example, with SkinUseADNum 3, the third success brings the stored count
                    // to 3 and unlocks and equips the skin. The refresh below runs either way, so
                    // the (n/m) labels update.
                    if (PlayerPrefs.GetInt("ADSkionNum" + curIndex) >= SkinUseADNum[curIndex])
                    {
                        DataMgr.Instance.UnlockSkin(curIndex);

                        DataMgr.Instance.SkinViewSkinIndex = curIndex;
                        if (locks[curIndex] != null)
                        {
                            locks[curIndex].SetActive(false);
                        }
                    }
                    OnPageChange(curIndex);
                }
                else
                {
                    TJApp.ShowToast("暂无视频广告");
                }
            });

        }
    }

    public void UseSkinChip()
    {
        if (DataMgr.Instance.SkinChip <= 0)
        {
            HintMgr.Instance.ShowToast("碎片不足");
            return;
        }
        TGAnalyzeEventHelp.AnalyzeEvent("skin_an");
        // A chip counts as one ad view on the same PlayerPrefs counter, so ads and chips add up
        // toward SkinUseADNum.
        WatchedNum = PlayerPrefs.GetInt("ADSkionNum" + curIndex);
        WatchedNum++;
        DataMgr.Instance.SkinChip -= 1;
        PlayerPrefs.SetInt("ADSkionNum" + curIndex, WatchedNum);
        Debug.Log("已经观看的" + PlayerPrefs.GetInt("ADSkionNum" + curIndex) + "需要的" + SkinUseADNum[curIndex]);
        if (PlayerPrefs.GetInt("ADSkionNum" + curIndex) >= SkinUseADNum[curIndex])
        {
            DataMgr.Instance.UnlockSkin(curIndex);

            DataMgr.Instance.SkinViewSkinIndex = curIndex;

            if (locks[curIndex] != null)
            {
                locks[curIndex].SetActive(false);
            }
        }
        OnPageChange(curIndex);
    }


    //皮肤改变时触发
    public void OnPageChange(int index)
    {
        // Clears every button first, because the branches below only switch buttons on.
        CloseButton();


        curIndex = index;

        ShowSkin(curIndex);
        FreshArrowBtn();
        // The last index is checked before the lock state, so it always gets button 3.
        if (index == skinPrices.Length - 1)
        {
            ShowButton(3);
        }
        else if (DataMgr.Instance.IsSkinUnlock(index) == false)
        {
            ShowButton(0);
            // A locked skin always gets button 0. Its second button is 4 when ads are allowed and
            // no chips are left, otherwise 5.
            if (TJCfgHelp.TJCfgCanShowAD()&&DataMgr.Instance.SkinChip <= 0)
            {

                ShowButton(4);
            }
            else
            {
                ShowButton(5);
            }
            buySkinPriceText.text = skinPrices[index].ToString();
            HasNum = PlayerPrefs.GetInt("ADSkionNum" + index, 0);
            // For example, 2 ads or chips of 5 needed reads "(2/5)".
            AdNumPrice.text = "(" + HasNum + "/" + SkinUseADNum[index] + ")";
            NumText.text = "(" + HasNum + "/" + SkinUseADNum[index] + ")";
            SkinChipText.text = DataMgr.Instance.SkinChip + "";
        }
        else if (DataMgr.Instance.SkinViewSkinIndex != index)
        {
            ShowButton(1);
        }
        else
        {
            ShowButton(2);
        }
    }

    void ShowButton(int index)
    {
        buttons[index].SetActive(true);
    }

    //关闭所有按钮
    void CloseButton()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].SetActive(false);
        }
    }



    public void FreshArrowBtn()
    {
        // Hiding the arrows at index 0 and at the last index keeps LeftBtnClick and RightBtnClick
        // inside the arrays.
        leftArrowBtn.SetActive(curIndex != 0);
        rightArrowBtn.SetActive(curIndex != skinPrices.Length - 1);
    }


    public void LeftBtnClick()
    {
        curIndex--;
        OnPageChange(curIndex);
        pageView.pageTo(curIndex);
    }

    public void RightBtnClick()
    {
        curIndex++;
        OnPageChange(curIndex);
        pageView.pageTo(curIndex);
    }
}
