/*
 * Builds and clears level prefabs and spawns fish per stage. CreateLevel replaces the level under
 * levelParent and hands it to TargetCheck. Each gameStage event starts one spawning coroutine per
 * fish entry of that stage and zooms the camera to suit the stage goal. The finish event stops
 * every spawning coroutine, and recycleLevel destroys the current level object. Listeners are
 * attached in Awake, before any Start runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// 关卡管理
/// </summary>
public class LevelManager : MonoBehaviour
{

    public List<FishType> fishTypes;                                    //列表，显示需要生成的鱼
    private Level curLevel;                                             //当前关卡
    public Transform levelParent;                                       //关卡父物体对象
    public static LevelManager Instance;                      //静态对象
    
   
    /// <summary>
    /// 监听游戏阶段循环
    /// </summary>
    public TargetCheck targetCheck;

    private void Awake()
    {
        Instance = this;    //顺序执行 awake 在 start前
        GameManager.gameEvent += GameEvent;
        GameManager.gameStage += GameStage;
    }

    private void OnDestroy()
    {
        GameManager.gameEvent -= GameEvent;
        GameManager.gameStage -= GameStage;
    }

    /// <summary>
    /// 获取当前lever信息
    /// </summary>
    /// <returns></returns>
    public Level GetLevel()
    {
        return this.curLevel;
    }


    /// <summary>
    /// 游戏阶段变化
    /// </summary>
    /// <param name="stage"></param>
    void GameStage(int stage)
    {
        // The stage index must be within stageData. Stage 0 is raised by GameManager.SetLevelGoal
        // right after CreateLevel.
        StageData data = this.curLevel.levelData.stageData[stage];      //重新赋值   不同阶段-不同游戏场域
        for (int j = 0; j < data.productFish.Length; j++)   //根据阶段产生对应的鱼
        {
            StartCoroutine("CreateFish", data.productFish[j]); //执行产生鱼的命令
            // The zoom bracket depends only on the stage goal, so each fish entry targets the same
            // size, and a stage with no fish entries leaves the camera alone. Example: a stageGoal
            // of 12 tweens orthographicSize to 8 over 0.7 seconds.
            if (data.stageGoal <= 5)
            {
                DOTween.To(()=> Camera.main.orthographicSize, x=> Camera.main.orthographicSize = x, 5, 0.7f).SetEase(Ease.OutBack);
            }
            else if (data.stageGoal <= 15)
            {
                DOTween.To(() => Camera.main.orthographicSize, x => Camera.main.orthographicSize = x, 8, 0.7f)
                    .SetEase(Ease.OutBack);
            }
            else if (data.stageGoal <= 25)
            {
                DOTween.To(() => Camera.main.orthographicSize, x => Camera.main.orthographicSize = x, 11, 0.7f)
                    .SetEase(Ease.OutBack);
            }
            else if (data.stageGoal <= 35)
            {
                DOTween.To(() => Camera.main.orthographicSize, x => Camera.main.orthographicSize = x, 14, 0.7f)
                    .SetEase(Ease.OutBack);
            }
            else if (data.stageGoal <= 45)
            {
                DOTween.To(() => Camera.main.orthographicSize, x => Camera.main.orthographicSize = x, 17, 0.7f)
                    .SetEase(Ease.OutBack);
            }
            else
            {
                DOTween.To(() => Camera.main.orthographicSize, x => Camera.main.orthographicSize = x, 20, 0.7f)
                    .SetEase(Ease.OutBack);
            }
        }
    }

    /// <summary>
    /// 产生鱼
    /// </summary>
    /// <returns></returns>
    IEnumerator CreateFish(ProductFishData data)                  //产生鱼
    {
        int pose = 0;
        int createNum = 0;
        FishData fishData = DataMgr.Instance.GetFishDataByType(data.fish.fishType);
        while (createNum < data.maxNum)                   //根据关卡配置的最多产生数进行循环
        {
            // Spawning is skipped while the global count for this fish ID exceeds maxFishNum. The
            // loop still waits freshTime before checking again, so the coroutine keeps running
            // until maxNum fish have been made.
            if (gamedata.Instance.Fishlist[fishData.FishID] <= data.maxFishNum)    //如果小于需要产生的数量，进行产生
            {
                Fish fish = Instantiate<Fish>(data.fish, this.curLevel.fishParent);
                gamedata.Instance.Fishlist[fishData.FishID]++;
                // pose is incremented before use, so spawns cycle from the second entry. With
                // three poses they use indexes 1, 2, 0, 1 and so on.
                fish.transform.localPosition = new Vector3(data.poses[(++pose) % data.poses.Length].x, data.poses[(pose) % data.poses.Length].y, 0);   //生成位置固定
                // A z of -1 in the pose marks a fish that starts facing left.
                if (data.poses[(pose) % data.poses.Length].z == -1)
                {
                    fish.dir = Vector2.left;
                }
                createNum++;   
            }
            yield return new WaitForSeconds(data.freshTime);
        }
    }

    /// <summary>
    /// 游戏阶段监听
    /// </summary>
    /// <param name="state"></param>
    public void GameEvent(E_GameState state)
    {
        if (state == E_GameState.start)
        {
        }
        else if (state == E_GameState.finish)
        {
            EndGame();
        }
        else if (state == E_GameState.recycleLevel)
        {
            RecycleLevel();
        }
    }

    /// <summary>
    /// 创建关卡
    /// </summary>
    /// <param name="levelIndex"></param>
    public void CreateLevel(int levelIndex)
    {
        //得到关卡数据	根据关卡索引获取关卡数据
        LevelData data = DataMgr.Instance.GetLevelDataById(levelIndex);

        // Only the first child is destroyed, and Destroy takes effect at the end of the frame, so
        // the old level still exists while the new one is instantiated.
        if (this.levelParent.childCount > 0)            //销毁之前的关卡
        {
            Destroy(this.levelParent.GetChild(0).gameObject);
        }

        GameObject prefab = Instantiate<GameObject>(data.prefab, levelParent); //生成新一层关卡
        this.curLevel = prefab.GetComponent<Level>();
        curLevel.levelData = data;
        curLevel.transform.localPosition = Vector3.zero;
        // TargetCheck starts tracking this level and its player from its next LateUpdate.
        targetCheck.SetLevel(this.curLevel);
    }

    /// <summary>
    /// 结束游戏
    /// </summary>
    public void EndGame()
    {
        // Stops every coroutine on this component, which includes all fish spawning.
        this.StopAllCoroutines();
    }

    /// <summary>
    /// 标记清理关卡
    /// </summary>
    public void RecycleLevel()
    {
        if (this.curLevel != null)
        {
            Destroy(this.curLevel.gameObject);
        }
    }
}
