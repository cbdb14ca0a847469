/*
 * Pops up the speed-boost offer with a scale-in and sets DataMgr.IsADSpeed, either for free or
 * after a rewarded ad, then closes into the task view. A PlayerPrefs flag makes the very first
 * showing free, with no video and no skip button. Later showings need the video and reveal the
 * skip button one second after the pop-in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SpeedView : MonoBehaviour {

	public GameObject panelRoot;
	public GameObject go;
	public GameObject JumpBtn;
	public GameObject Video;

	public int DailySpeed
	{
		get { return PlayerPrefs.GetInt("speedopen", 0); }
		set { PlayerPrefs.SetInt("speedopen", value); }
	}
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void PanelEnter()
	{
		

		go.SetActive(true);
		if(DailySpeed ==0)
		{
			Video.SetActive(false);
		}
        else
        {
			Video.SetActive(true);
		}
		TGAnalyzeEventHelp.AnalyzeEvent("adspeed_show");
		gameObject.SetActive(true);
	
		panelRoot.transform.localScale = Vector3.zero;
		panelRoot.transform.DOScale(Vector3.one, 0.2f).OnComplete(() =>
		{
			// The flag is read again after the 0.2 s scale-in and set to 1 on the first showing,
			// so only that showing is free.
			if (DailySpeed == 0)
			{
                DailySpeed++;
				Video.SetActive(false);
				return;
			}
			else

			{
				Video.SetActive(true);
				StartCoroutine("JumpBtnshow");
				return ;
			}
			
			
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
		panelRoot.transform.localScale = Vector3.zero;
		gameObject.SetActive(false);
		UIManager.Instance.GetPanel(PanelType.LevelView).OnExit();
        UIManager.Instance.GetPanel(PanelType.StartView).OnExit();
        UIManager.Instance.TaskViewEnter();
	}
	public void JumpBtnClick()
	{
		TGAnalyzeEventHelp.AnalyzeEvent("adspeed_jump");
		PnaelExit();
	}

	public void UseSkin()
	{
		if (Video.activeSelf)
		{
			TJADHelp.ShowIncent((ok) =>
			{
				if (ok)
				{
					TGAnalyzeEventHelp.AnalyzeEvent("adspeed");
					DataMgr.Instance.IsADSpeed = true;

				}
				else
				{
					TJApp.ShowToast("暂无视频广告");
				}
			});
			
		}
        else
        {
			TGAnalyzeEventHelp.AnalyzeEvent("adspeed");
			DataMgr.Instance.IsADSpeed = true;
        }
		

        // Runs right after the ad is requested, without waiting for its callback.
        PnaelExit();




    }
}
