/*
 * Decides whether to show the once-a-day rating prompt and opens it through the UI manager.
 * EnableCommentPanel is the entry point: it returns early unless TJCfg.adOpen is set, then asks
 * IsCanComment. IsCanComment reads PlayerPrefs keys for an already-given rating, a first-run flag
 * and the last stored day. The first check only stores today's date and declines, so the prompt
 * can first appear on a later calendar day. The stored date string is shared between IsCanComment
 * and the public RecordCommentTime.
 */
using System;
using UnityEngine;
//other功能管理器，用于处理体验相关功能
public class OtherManager : MonoBehaviour
{
    private string commentTime = "-";//如果为-说明没有记录过评论时间

    private bool HasCommit
    {
        get => PlayerPrefs.GetInt("GameHasComment",0) == 1;
        set => PlayerPrefs.SetInt("GameHasComment",1);
    }
    
    private static OtherManager _Instance;

    public static OtherManager Instance
    {
        get
        {
            // The scene is searched with FindObjectOfType whenever the cache is null, so with no
            // OtherManager present every access searches again and returns null.
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<OtherManager>();
            }

            return _Instance;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //弹出评论面板
    public void EnableCommentPanel()
    {
        Debug.Log("屏蔽状态："+TJCfg.adOpen);
        if (!TJCfg.adOpen)
        {
            return;
        }
        
        //是否可以评论
        if (IsCanComment())
        {
            Debug.Log("弹出平林");
            CommitMainBtnClick();
        }
        
    }
    
    //点击首页的主评论按钮
    private void CommitMainBtnClick()
    {
        //以新的面板打开app评论界面
        UIManager.Instance.GetPanel(PanelType.HaopingView).OnEnter();
    }
    

    /// <summary>
    /// 是否可以评论
    /// </summary>
    /// <returns>true:允许  false:不允许</returns>
    private bool IsCanComment()
    {
        //如果已经评论过了不允许弹出
        if (HasCommit)
        {
            return false;
        }
        
        //如果没安装过，则不弹
        if (PlayerPrefs.GetInt("TodayIsComment", 0) == 0)
        {
            //记录一下评论日期
            Debug.Log("TodayIsComment");
            // On the very first check the current date is stored and the prompt is held back, so
            // it can appear no earlier than the next day.
            RecordCommentTime();
            return false;
        }
        
        //如果以前弹过
        //获取以前评论的日期
        commentTime = PlayerPrefs.GetString("CommentTime");
        Debug.Log("---commentTime---:"+commentTime);
        if (commentTime == "-")
        {
            return false;
        }

        //分割时间
        var str = commentTime.Split(',');
        // The stored string is year,month,day as written by RecordCommentTime, and parsing expects
        // three integer parts.
        var year = int.Parse(str[0]);
        var month = int.Parse(str[1]);
        var day = int.Parse(str[2]);
        
        //对比时间，如果已经到了第二天，把评论弹窗激活
        if (DateTime.Now.Year > year)
        {
            return true;
        }

        // If the year is not later, a later month and then a later day allow the prompt. For
        // example, stored day 5 and today day 6 in the same month pass at the day check, while the
        // same day falls through to false.
        if (DateTime.Now.Month > month)
        {
            return true;
        }

        if (DateTime.Now.Day > day)
        {
            return true;
        }
        
        Debug.Log("今天已弹出过评论");
        return false;
    }

    /// <summary>
    /// 记录评论时间
    /// </summary>
    public void RecordCommentTime()
    {
        // Writes the date as comma-joined year, month and day, the format IsCanComment splits, and
        // sets the first-run flag so that later checks compare dates.
        commentTime = DateTime.Now.Year + "," + DateTime.Now.Month + "," + DateTime.Now.Day;
        PlayerPrefs.SetString("CommentTime",commentTime);
        PlayerPrefs.SetInt("TodayIsComment",1);
    }

    
}
