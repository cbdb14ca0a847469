/*
 * A panel offering free gold for a rewarded video. The money display appears one second after
 * opening, the close button exits, and a successful ad adds AddCoinNum coins, 450 by default.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GoldView : BasePanel
{

    private CoinShow coin;
    public int AddCoinNum = 450;
    public GameObject ShowManey;
    public Button CloseBtn, ADButton;
    public override void OnEnter()
    {
        ShowManey.SetActive(false);
        base.OnEnter();
        TGAnalyzeEventHelp.AnalyzeEvent("goldshow");
        Invoke("ShowBtn",1f);
    }
    public void ShowBtn()
    {
        ShowManey.SetActive(true);
    }
    public override void OnExit()
    {
        base.OnExit();
    }

    private void Awake()
    {
        CloseBtn.onClick.AddListener(ClosePnael);
        ADButton.onClick.AddListener(WatchAdBtnClick);
    }

    private void ClosePnael()
    {
        OnExit();
    }
    public void WatchAdBtnClick()
    {
        // In the Windows editor the coins are added directly, without an ad.
        if (Application.platform==RuntimePlatform.WindowsEditor)
        {
            DataMgr.Instance.CoinNum += AddCoinNum;
            return;
        }
        TJADHelp.ShowIncent((bool success) =>
        {
            if (success)
            {
                TGAnalyzeEventHelp.AnalyzeEvent("ADgold");
                DataMgr.Instance.CoinNum += AddCoinNum;
            }
            else
            {
                // A failed or missing ad shows a toast and grants nothing.
                TJApp.ShowToast("暂无视频广告");
            }
        });
    }

    
}
