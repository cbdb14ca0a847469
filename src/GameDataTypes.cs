/*
 * The level data types: the kinds of fish, each stage's spawns and borders, and the tasks.
 */
using System;
using UnityEngine;

/// <summary>
/// 鱼的种类
/// </summary>
public enum FishType
{
    Shrimp,
    Carp,
    Tynny,
    shuimu,
    Carb,
    Bird,
    StarFish,
    Boom,
}

/// <summary>
/// A kind of fish and its slot in gamedata.Fishlist.
/// </summary>
[Serializable]
public class FishData
{
    public FishType type;
    public int FishID;
}

/// <summary>
/// 关卡阶段：reaching stageGoal length starts the stage, which spawns productFish and sets the
/// camera's borders.
/// </summary>
[Serializable]
public class StageData
{
    public float stageGoal;
    public ProductFishData[] productFish;
    public float border_left;
    public float border_right;
    public float border_up;
    public float border_down;
}

/// <summary>
/// 产鱼配置：spawns up to maxNum of fish in all, one every freshTime seconds while no more than
/// maxFishNum are alive, at poses in turn (z = -1 swims left).
/// </summary>
[Serializable]
public class ProductFishData
{
    public Fish fish;
    public int maxNum;
    public int maxFishNum;
    public Vector3[] poses;
    public float freshTime;
}

/// <summary>
/// 任务：eat fishNum fish of fishType for rewardNum coins.
/// </summary>
[Serializable]
public class TaskData
{
    public FishType fishType;
    public int fishNum;
    public string des;
    public int rewardNum;
    public Sprite iconSprite;
}
