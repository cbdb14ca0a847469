/*
 * Runs the task screen shown before a level. On entering, it has TaskManager create tasks, lays
 * out one to three cards and swings the outer cards in with a tween. StartGame builds the level
 * goal from DataMgr's level list and starts play. Guide steps 0 and 4 replace the current level
 * with fixed tutorial levels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TaskView : BasePanel
{

    public TaskPanel[] taskPanels;

    public Transform[] taskCenters;

    public override void OnEnter()
    {
        GameManager.Instance.ChangeWaterMaterial();
        base.OnEnter();
        TJADHelp.ShowDownBanner();
        InitTaskData();
        ShowAni();


    }


    public override void OnExit()
    {
        base.OnExit();
        TJADHelp.RemoveBanner();
    }


    void InitTaskData()
    {
        TaskManager.Instance.CreateTask();
        List<TaskData> gs = TaskManager.Instance.GetTask();
        // One task uses the middle slot, two use the outer slots, and three or more use all three.
        if(gs.Count == 1)
        {
            taskCenters[0].gameObject.SetActive(false);
            taskCenters[1].gameObject.SetActive(true);
            taskCenters[2].gameObject.SetActive(false);
        }
        else if(gs.Count ==2)
        {
            taskCenters[0].gameObject.SetActive(true);
            taskCenters[1].gameObject.SetActive(false);
            taskCenters[2].gameObject.SetActive(true);
        }
        else
        {
            taskCenters[0].gameObject.SetActive(true);
            taskCenters[1].gameObject.SetActive(true);
            taskCenters[2].gameObject.SetActive(true);
        }

        // the tasks fill the shown panels in order
        int n = 0;
        // For example, with two tasks slot 0 gets gs[0], slot 1 is skipped and slot 2 gets gs[1].
        // taskPanels and taskCenters must share indices.
        for (int i = 0; i < taskPanels.Length; i++)
        {
            if (taskCenters[i].gameObject.activeSelf) taskPanels[i].SetTaskData(gs[n++]);
        }
    }
    /// <summary>
    /// 左 0 右1
    /// </summary>
    /// <param name="type"></param>
    public void ShowAni(int type = 0)
    {

        if (type == 0)
        {

            // Vector3.zero * 9 is still zero, so the cards start flat. The left card then tips to
            // +9° and the right to -9° around z, overshooting with OutBack.
            taskCenters[0].localEulerAngles = Vector3.zero * 9;
            taskCenters[1].localEulerAngles = Vector3.zero * 9;
            taskCenters[2].localEulerAngles = Vector3.zero * 9;

            // SetUpdate(true) lets these tweens run even while Time.timeScale is zero.
            taskCenters[0].DORotate(Vector3.forward * 9, 0.5f).SetUpdate(true).SetDelay(0.1f).SetEase(Ease.OutBack); ;
            taskCenters[2].DORotate(Vector3.back * 9, 0.5f).SetUpdate(true).SetDelay(0.1f).SetEase(Ease.OutBack); ;

        }
        else if (type == 1)
        {
            taskCenters[1].localEulerAngles = Vector3.forward * 9;
            taskCenters[2].localEulerAngles = Vector3.forward * 9;

            taskCenters[1].DORotate(Vector3.zero, 0.5f).SetUpdate(true).SetDelay(0.1f).SetEase(Ease.OutBack);
            taskCenters[2].DORotate(Vector3.back * 9, 0.8f).SetUpdate(true).SetDelay(0.3f).SetEase(Ease.OutBack);
        }
    }

    public void StartGame()
    {
        Debug.Log(DataMgr.Instance.CurrentLevel);
        GoalData goal = new GoalData();

		Debug.Log(DataMgr.Instance.GetGuide());
        goal.weight = DataMgr.Instance.levelDataList[DataMgr.Instance.CurrentLevel].goal;
        goal.levelIndex = DataMgr.Instance.CurrentLevel;
        goal.weight = DataMgr.Instance.levelDataList[ DataMgr.Instance.CurrentLevel].goal;
 
        if (DataMgr.Instance.GetGuide()==0)
        {
            goal.levelIndex =0;
            DataMgr.Instance.CurrentLevel =0;
            goal.weight = DataMgr.Instance.levelDataList[0].goal;
        }
        else if(DataMgr.Instance.GetGuide()==4)
        {
            goal.levelIndex = 1;
            DataMgr.Instance.CurrentLevel = 1;
            goal.weight = DataMgr.Instance.levelDataList[1].goal;
            // Moving the guide to step 5 makes the level-1 override happen only once.
            DataMgr.Instance.SetGuide(5);
        }
        // Every level gets the same three goal times.
        goal.goalTimes = new float[3] { 150, 180, 300 };
        GameManager.Instance.SetLevelGoal(goal);

        GameView gameView = (GameView)UIManager.Instance.GetPanel(PanelType.GameView);
        gameView.SetTargetLength(goal.weight);
        GameManager.Instance.GameStart();
        OnExit();
        // The analytics name is 1-based: CurrentLevel 1 reports "level2".
        TGAnalyzeEventHelp.AnalyzeLevelStart("level" + (DataMgr.Instance.CurrentLevel + 1));

    }
}
