/*
 * Pre-level offer that shows a random unlocked skin and lets the player watch rewarded videos
 * toward it. ChangeSkin picks the skin and loads its watch count from PlayerPrefs. UseSkin plays
 * an ad; on success it equips the skin, adds one to the count and calls UnlockSkin once the count
 * reaches five. Skipping and the ad both end in PnaelExit, which closes the offer and opens the
 * task view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class SkinChange : MonoBehaviour
{
    public GameObject skinChangePanel;
    public GameObject panelRoot;
    public GameObject[] skins;
    private int CurrentSkin;
    public Text ADNum;
    public GameObject JumpBtn;
    private int WatchedNum;
    public GameObject go;
    void Start()
    {
        
        
    }

    void Update()
    {
        // Releasing the M key picks a new random skin.
        if (Input.GetKeyUp(KeyCode.M))
        {
            ChangeSkin();
        }
    }
    public void PanelEnter()
    {
        go.SetActive(true);
        ChangeSkin();
        gameObject.SetActive(true);
        panelRoot.transform.localScale = Vector3.zero;
        panelRoot.transform.DOScale(Vector3.one, 0.2f).OnComplete(() =>
        {
            StartCoroutine("JumpBtnshow");
        });
        JumpBtn.SetActive(false);
    }
    
    IEnumerator JumpBtnshow()
    {
        yield return new WaitForSeconds(1);
        JumpBtn.SetActive(true);
    }
    public void PnaelExit()
    {
        JumpBtn.SetActive(false);
        skinChangePanel.SetActive(false);
        panelRoot.transform.localScale = Vector3.zero;
        gameObject.SetActive(false);
        UIManager.Instance.GetPanel(PanelType.LevelView).OnExit();
        UIManager.Instance.GetPanel(PanelType.StartView).OnExit();
        UIManager.Instance.TaskViewEnter();
       
    }

    public void JumpBtnClick()
    {
        TGAnalyzeEventHelp.AnalyzeEvent("skinchargeout");
        PnaelExit();
    }
    public void ChangeSkin()
    {
        // The int overload excludes Count, so a is a valid list index whenever the list is
        // non-empty. LevelView opens this panel only in that case.
        int a = Random.Range(0, DataMgr.Instance.UnlockSkin().Count);
        CurrentSkin = DataMgr.Instance.UnlockSkin()[a];

        // Activates only the skin object whose array index equals the chosen skin id and hides all
        // the others.
        for (int i = 0; i < skins.Length; i++)
        {
            if (i == CurrentSkin)
            {
                skins[i].SetActive(true);
            }
            else
            {
                skins[i].SetActive(false);
            }
        }
        Debug.Log("当前皮肤" + CurrentSkin);
        // The key combines a fixed prefix with the skin id, so each skin keeps its own count. A
        // missing key reads 0 and shows "(0/5)".
        WatchedNum = PlayerPrefs.GetInt("ADSkionNum" + CurrentSkin);
        ADNum.text = "(" + WatchedNum + "/5)";
    }
    public void UseSkin()
    {
        Debug.Log("当前皮肤" + CurrentSkin);
        TJADHelp.ShowIncent((ok) =>
        {
            if (ok)
            {
                TGAnalyzeEventHelp.AnalyzeEvent("adskin");
                Debug.Log(CurrentSkin);
                DataMgr.Instance.CurSkinIndex = CurrentSkin;
               
                // The count is saved on every successful watch. Reaching 5 calls UnlockSkin, and
                // any later success calls it again.
                WatchedNum++;
                PlayerPrefs.SetInt("ADSkionNum" + CurrentSkin, WatchedNum);
                Debug.Log(DataMgr.Instance.CurSkinIndex);
                if (WatchedNum>=5)
                {
                    DataMgr.Instance.UnlockSkin(CurrentSkin);
                }
            }
            else
            {
                TJApp.ShowToast("暂无视频广告");
            }
        });
        
        // This runs right after the ad request, outside the callback, so the offer closes whatever
        // the ad outcome.
        PnaelExit();
    }
}
