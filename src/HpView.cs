/*
 * Shows a pop-in offer to watch a rewarded video for a health bonus. PanelEnter grows the panel,
 * and the JumpBtnshow coroutine then reveals the skip button. Skipping and the ad both end in
 * PnaelExit, which closes the level and start panels and opens the task view.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;



public class HpView : MonoBehaviour
{
    public GameObject panelRoot;
    public GameObject JumpBtn;
    public GameObject go;
    void Start()
    {
        
        
    }
    void Update()
    {
       
    }


    public void PanelEnter()
    {
        go.SetActive(true);
        TGAnalyzeEventHelp.AnalyzeEvent("adbllod_show");
        gameObject.SetActive(true);
        panelRoot.transform.localScale = Vector3.zero;
        panelRoot.transform.DOScale(Vector3.one, 0.2f).OnComplete(() =>
        {
            StartCoroutine("JumpBtnshow");
        });
        // The skip button is hidden here and shown only by JumpBtnshow, which starts after the 0.2
        // second tween and then waits 1 second.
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
        panelRoot.transform.localScale = Vector3.zero;
        gameObject.SetActive(false);
        UIManager.Instance.GetPanel(PanelType.LevelView).OnExit();
        UIManager.Instance.GetPanel(PanelType.StartView).OnExit();
        UIManager.Instance.TaskViewEnter();
       
    }

    public void JumpBtnClick()
    {
        TGAnalyzeEventHelp.AnalyzeEvent("adbllod_jump");
        PnaelExit();
    }
    public void UseSkin()
    {
        TJADHelp.ShowIncent((ok) =>
        {
            if (ok)
            {
                TGAnalyzeEventHelp.AnalyzeEvent("adblood");
                DataMgr.Instance.IsAdHp = true;
            }
            else
            {
                TJApp.ShowToast("暂无视频广告");
            }
        });
        // This runs right after the ad request, outside the callback, so the panel closes whatever
        // the ad outcome. IsAdHp is set only when the callback reports success.
        PnaelExit();
    }
   
}
