/*
 * The level's three tasks: one per kind of fish the level spawns (filled up from the other tasks
 * when the level has fewer kinds), their eaten counts and their coin rewards.
 */
using System;
using System.Collections.Generic;

public class TaskManager
{
    private static TaskManager instance;

    public static TaskManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new TaskManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// (task index, eaten so far, needed) each time a task's count goes up.
    /// </summary>
    public static event Action<int, int, int> taskEvent;

    const int TaskCount = 3;

    private List<TaskData> tasks = new List<TaskData>();
    private List<int> counts = new List<int>();

    public void CreateTask()
    {
        tasks.Clear();
        counts.Clear();

        // The kinds the current level spawns, in stage order.
        List<FishType> kinds = new List<FishType>();
        LevelData level = DataMgr.Instance.GetLevelDataById(DataMgr.Instance.CurrentLevel);
        if (level.stageData != null)
        {
            foreach (StageData stage in level.stageData)
            {
                if (stage == null || stage.productFish == null)
                {
                    continue;
                }
                foreach (ProductFishData product in stage.productFish)
                {
                    if (product != null && product.fish != null && !kinds.Contains(product.fish.fishType))
                    {
                        kinds.Add(product.fish.fishType);
                    }
                }
            }
        }

        List<TaskData> all = DataMgr.Instance.taskDataList;
        // One task per kind...
        foreach (FishType kind in kinds)
        {
            TaskData task = all.Find(t => t.fishType == kind);
            if (task != null && tasks.Count < TaskCount)
            {
                tasks.Add(task);
            }
        }
        // ...then the other tasks in list order.
        foreach (TaskData task in all)
        {
            if (tasks.Count < TaskCount && !tasks.Contains(task))
            {
                tasks.Add(task);
            }
        }

        for (int i = 0; i < tasks.Count; i++)
        {
            counts.Add(0);
        }
    }

    public List<TaskData> GetTask()
    {
        return tasks;
    }

    /// <summary>
    /// 吃到一条鱼：counts it toward every unfinished task of its kind.
    /// </summary>
    public void GetFish(FishType type)
    {
        for (int i = 0; i < tasks.Count; i++)
        {
            if (tasks[i].fishType == type && counts[i] < tasks[i].fishNum)
            {
                counts[i]++;
                if (taskEvent != null)
                {
                    taskEvent(i, counts[i], tasks[i].fishNum);
                }
            }
        }
    }

    /// <summary>
    /// 已完成任务的金币奖励之和
    /// </summary>
    public int GetTaskCoinReward()
    {
        int sum = 0;
        for (int i = 0; i < tasks.Count; i++)
        {
            if (counts[i] >= tasks[i].fishNum)
            {
                sum += tasks[i].rewardNum;
            }
        }
        return sum;
    }
}
