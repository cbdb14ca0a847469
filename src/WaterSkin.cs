/*
 * Runs a paged skin shop. Each page index is a water skin, and a locked skin unlocks once its
 * per-index counter in PlayerPrefs reaches SkinUseADNum for that index. Ad views (ADButtonClick)
 * and skin shards (UseSkinChip) each add one to the same counter, so they combine: a need of 3 is
 * met by one ad plus two shards. Every page move or purchase goes back through OnPageChange, which
 * hides all buttons and then shows the ones for that page's state. curIndex is the page shown, and
 * DataMgr.WaterSkinViewSkinIndex is the chosen skin.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaterSkin: MonoBehaviour
{
    /// <summary>
    /// Holds the count needed for each skin index. It needs an entry for every page except the
    /// last, since OnPageChange never looks up the last page.
    /// </summary>
    public int[] SkinUseADNum;
    public GameObject[] skins;
    /// <summary>
    /// Entries may be null, so the unlock code checks before hiding one.
    /// </summary>
    public GameObject[] locks;
    public GameObject leftArrowBtn;
    public GameObject rightArrowBtn; 
    
    private int curIndex;
    public PageView pageView;
    /// <summary>
    /// Needs at least five entries, because OnPageChange shows indices 0 to 4 depending on the
    /// page's state.
    /// </summary>
    public GameObject[] buttons;
    private int HasNum;
    private int WatchedNum;

    public Text SkinChipText;
    public Text AdNumPrice;
    public Text NumText;
    void Start()
    {
        curIndex = DataMgr.Instance.WaterSkinViewSkinIndex;
        pageView.onChangeEvent.AddListener(OnPageChange);
        pageView.pageTo(curIndex);        
    }

    public void OnPageChange(int index)
    {
        GameManager.Instance.ChangeWaterMaterial();
        
        CloseButton();
        curIndex = index;
        FreshArrowBtn();
     
        // The last page always shows button 2 and skips all unlock checks.
        if (index == skins.Length - 1)
        {
            ShowButton(2);
            return;
        }
        
        // A locked page always shows button 4, and shows button 3 only when ads may be shown. Both
        // progress texts read "(count/needed)", for example "(1/3)".
        if (!DataMgr.Instance.IsWaterUnlock(index))
        {
            if (TJCfgHelp.TJCfgCanShowAD())
            {
                ShowButton(3);
                ShowButton(4);
                
            }
            else
            {
                ShowButton(4);
            }

            HasNum = PlayerPrefs.GetInt("ADWaterNum" + index, 0);
            AdNumPrice.text = "("+ HasNum + "/" + SkinUseADNum[index] + ")";
            NumText.text = "(" + HasNum + "/" + SkinUseADNum[index] + ")";
            SkinChipText.text = "" + DataMgr.Instance.SkinChip;
        }
        else
        {
         
            // An unlocked page shows button 0 if it isn't the chosen skin, and button 1 if it is.
            if (DataMgr.Instance.WaterSkinViewSkinIndex != index)
            {
                ShowButton(0);
            }
            else
            {
                ShowButton(1);
            }

            
        }
    }

    private void ShowButton(int index)
    {
        buttons[index].SetActive(true);
    }

    void Update()
    {
        
    }
    void CloseButton()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].SetActive(false);
        }
    }
    public void OnEnter()
    {
        OnPageChange(DataMgr.Instance.WaterSkinViewSkinIndex);
        pageView.pageTo(curIndex);
    }

    /// <summary>
    /// Resets to the chosen skin each time the object is enabled.
    /// </summary>
    public void OnEnable()
    {
        curIndex = DataMgr.Instance.WaterSkinViewSkinIndex;
    }

    public void LeftBtnClick()
    {
        // There is no bounds check here. FreshArrowBtn hides the left arrow at page 0 and the
        // right arrow at the last page.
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

    public void FreshArrowBtn()
    {
        leftArrowBtn.SetActive(curIndex != 0);
        
        rightArrowBtn.SetActive(curIndex != skins.Length-1);
    }
    
    public void ADButtonClick()
    {
        if (!DataMgr.Instance.IsWaterUnlock(curIndex))
        {
            // Only a successful view adds to the counter. When the counter reaches the need, the
            // skin is unlocked and chosen at once.
            TJADHelp.ShowIncent((ok) => {
                if (ok)
                {
                    TGAnalyzeEventHelp.AnalyzeEvent("adskinwaterget");
                    WatchedNum = PlayerPrefs.GetInt("ADWaterNum" + curIndex);
                    WatchedNum++;
                    PlayerPrefs.SetInt("ADWaterNum" + curIndex,WatchedNum);
                    Debug.Log("已经观看的" + PlayerPrefs.GetInt("ADWaterNum" + curIndex) + "需要的" + SkinUseADNum[curIndex]);
                    if (PlayerPrefs.GetInt("ADWaterNum" + curIndex) >= SkinUseADNum[curIndex])
                    {
                        DataMgr.Instance.UnlockWater(curIndex);
                        DataMgr.Instance.WaterSkinViewSkinIndex = curIndex;
                        if(locks[curIndex] != null)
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
        // Spends one shard and adds one to the same counter that ad views use.
        if (DataMgr.Instance.SkinChip > 0)
        {
            TGAnalyzeEventHelp.AnalyzeEvent("skin_sea");
            WatchedNum = PlayerPrefs.GetInt("ADWaterNum" + curIndex);
            WatchedNum++;
            DataMgr.Instance.SkinChip -= 1;
            PlayerPrefs.SetInt("ADWaterNum" + curIndex,WatchedNum);
            Debug.Log("已经观看的" + PlayerPrefs.GetInt("ADWaterNum" + curIndex) + "需要的" + SkinUseADNum[curIndex]);
            if (PlayerPrefs.GetInt("ADWaterNum" + curIndex) >= SkinUseADNum[curIndex])
            {
                DataMgr.Instance.UnlockWater(curIndex);
                DataMgr.Instance.WaterSkinViewSkinIndex = curIndex;
                if(locks[curIndex] != null)
                {
                    locks[curIndex].SetActive(false);
                }
            }

            OnPageChange(curIndex);
        }
        else
        {
            HintMgr.Instance.ShowToast("碎片不足");
        }
    }

    public void ChooseBtnClick()
    {
        if (DataMgr.Instance.IsWaterUnlock(curIndex))
        {
            DataMgr.Instance.WaterSkinViewSkinIndex = curIndex;
            OnPageChange(curIndex);
        }
    }
}
