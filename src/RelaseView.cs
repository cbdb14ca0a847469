/*
 * Revive screen shown after a failed run. Each entry bumps the shared GameManager.DailyFuhuo
 * counter. When ads are allowed, entries alternate between a revive offer with a five-second
 * countdown and the fail page. Close ends the game and returns to a menu chosen by the guide step.
 * ADButton plays a rewarded video and, on success, calls Recover to continue the run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RelaseView : BasePanel
{
    public Text Timetext;
    private int timeLeft;

    public GameObject TimeOut;
    public GameObject FailGame;//失败页面
    public override void OnEnter()
    {
        TJADHelp.ShowDownBanner();
        base.OnEnter();
        TGAnalyzeEventHelp.AnalyzeEvent("adagain_show");
        GameManager.DailyFuhuo++;
        if (TJCfgHelp.TJCfgCanShowAD())
        {
            // The counter goes 0 to 1 on a failure, which offers the revive. On the next failure
            // it goes 1 to 2, which shows the fail page and resets it to 0. So with ads on, a
            // revive is offered every other failure.
            if (GameManager.DailyFuhuo>1)
            {
                TimeOut.SetActive(false);
                FailGame.SetActive(true);
                GameManager.DailyFuhuo = 0;
            }
            else
            {
                TimeOut.SetActive(true);
                FailGame.SetActive(false);
                timeLeft = 5;
                Timetext.text = "" + timeLeft;
                // TimeCut is started by name so that ADButton can stop it with StopCoroutine using
                // the same string.
                StartCoroutine("TimeCut");
            }
        }
        else
        {
            TimeOut.SetActive(false);
            FailGame.SetActive(true);
            GameManager.DailyFuhuo = 0;
        }
    }
    public override void OnExit()
    {
        
        
        base.OnExit();


    }
    IEnumerator TimeCut ()
    {
        while (timeLeft > 0)
        {
            // A real-time wait keeps the countdown running even when timeScale is 0. Starting from
            // 5, five ticks show 4 down to 0, and then the fail page replaces the countdown.
            yield return new WaitForSecondsRealtime(1f);
            timeLeft--;
            Timetext.text = "" + timeLeft;
        }
        TimeOut.SetActive(false);
        FailGame.SetActive(true);
        
    }

    public void Close()
    {
        TGAnalyzeEventHelp.AnalyzeEvent("backtomain");
        // Guide step 2 goes back to the start screen. Any other step goes to level select, and
        // step 0 also moves to 1.
        if (DataMgr.Instance.GetGuide() == 2)
        {
            UIManager.Instance.GetPanel(PanelType.StartView).OnEnter();
            UIManager.Instance.GetPanel(PanelType.GameView).OnExit();
            TGAnalyzeEventHelp.AnalyzeLevelFinish("level" + (DataMgr.Instance.CurrentLevel + 1));
            TJADHelp.RemoveBanner();
        }
        else
        {
            if (DataMgr.Instance.GetGuide() == 0)
            {
                DataMgr.Instance.SetGuide(1);
            }
            UIManager.Instance.GetPanel(PanelType.LevelView).OnEnter();
            UIManager.Instance.GetPanel(PanelType.GameView).OnExit();
            TGAnalyzeEventHelp.AnalyzeLevelFinish("level" + (DataMgr.Instance.CurrentLevel + 1));
            TJADHelp.RemoveBanner();
        }
        GameManager.Instance.GameOver();
        OnExit();
    }

    public void ADButton()
    {
        TJADHelp.ShowIncent((ok) =>
        {
            if (ok)
            {
                // The countdown is stopped first so it cannot switch to the fail page after the
                // revive.
                StopCoroutine("TimeCut");
                FishMoveController.Instance.Recover();
                TGAnalyzeEventHelp.AnalyzeEvent("adagain");
                OnExit();
            }
            else
            {
                OnExit();
                StopCoroutine("TimeCut");
                TimeOut.SetActive(false);
                FailGame.SetActive(true);
            }
        });
    }
}
