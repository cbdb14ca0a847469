/*
 * Rating prompt panel. When ads are enabled, CommentToChannel opens the platform rating flow,
 * grants 100 coins, closes the panel and records that a comment was made.
 */
using UnityEngine;
using System;


public class HaopingView : BasePanel
{
	/// <summary>
	/// The setter ignores the assigned value and always stores 1, so the flag can only be turned
	/// on.
	/// </summary>
	bool HasCommit
	{
		get
		{
			return  PlayerPrefs.GetInt("GameHasComment",0)==1;
		}
		set
		{
			PlayerPrefs.SetInt("GameHasComment",1);
		}
	}
    string commentTime = "-";
    /// <summary>
    /// 进入
    /// </summary>
    public override void OnEnter()
    {
        base.OnEnter();
    }
    /// <summary>
    /// 退出
    /// </summary>
    public override void OnExit()
    {
        base.OnExit();
    }
    // Update is called once per frame
    void Update()
    {

    }
    public void Pingjia()
    {

    }
    public void Jump()
    {
        OnExit();
    }
    public void CommentToChannel()
    {
        // With TJCfg.adOpen false nothing happens and no coins are given.
        if (!TJCfg.adOpen) return;
        RateApp.RateGame();
        Debug.Log("好评奖励 200金币");
        DataMgr.Instance.CoinNum += 100;
        HintMgr.Instance.ShowToast("恭喜获得100金币");
        OnExit();
        RecordCommentTime();
		HasCommit = true;
    }

    public void RecordCommentTime()
    {
        // Stored as year, month and day joined by commas without zero padding; TodayIsComment is
        // set alongside it.
        commentTime = (System.DateTime.Now.Year).ToString()+','
        +(System.DateTime.Now.Month).ToString()+','
        +(System.DateTime.Now.Day).ToString();
        PlayerPrefs.SetString("CommentTime",commentTime);
        PlayerPrefs.SetInt("TodayIsComment", 1);
    }
}
