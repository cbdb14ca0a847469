/*
 * Runs the energy refill panel. While it is open, a one-second timer named "shua" shows the
 * countdown stored under "EnergyTime". A successful rewarded ad calls gamecontroller's
 * AddEnergyTime.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class TiLiView : BasePanel {
    public Text timeText;

    private Slider timeSlider;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public override void OnEnter()
    {
        base.OnEnter();
        TGAnalyzeEventHelp.AnalyzeEvent("adenergy_show");
        TimerManager.AddTimerRepeat("shua", 1, SyncTime);
    }

    public override void OnExit()
    {
        base.OnExit();
        TimerManager.Destroy("shua");
    }

    public void AdButton()
    {
        TJADHelp.ShowIncent((ok) =>
        {
            if (ok)
            {
                gamecontroller._Instance.AddEnergyTime();
            }
        });
    }

    public void Close()
    {
        OnExit();
    }

    void SyncTime(object[] args)
    {
        // Stored as DateTime ticks. An empty value shows 00:00:00; otherwise the seconds until
        // that moment are formatted.
        string str = PlayerPrefs.GetString("EnergyTime");
        if (string.IsNullOrEmpty(str))
        {
            timeText.text = "00:00:00";
            return;
        }

        long time = UtilTools.LongParse(str);
        int i = (int)(new DateTime(time) - DateTime.Now).TotalSeconds;
        timeText.text = UtilTools.TimeFormatWithoutHour(i);
    }
}
