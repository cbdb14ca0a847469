/*
 * Defines the per-level data record and the Level component. Level keeps the stage borders in step
 * with GameManager's stage event. Every 10 seconds it may place one chip prop under a random
 * "prop"-tagged point, but only while a gift-box slot is empty, no prop is out and the budget of
 * three placements per enable is not used up.
 */
using UnityEngine;
using UnityEngine.UI;

public struct LevelData
{
    public int _boy;
    public int _girl;
    public int _badCoin;
    public int ID;
    public GameObject prefab;
    public StageData[] stageData;
    public float goal;
	/// <summary>
	/// Returns the count of boys minus the bad coins.
	/// </summary>
	public int NotHasIceBoy()
	{
		return _boy - _badCoin;
	}
}

/// <summary>
/// 游戏关卡
/// </summary>
public class Level : MonoBehaviour
{
	public GameObject[] Reward;
	public GameObject Prop;
	public int DanCi;
    public void OnEnable()
    {
        // Placement budget: Refresh spawns at most three props between enables.
        DanCi = 3;
        
    }
    static Level instance;
    public static Level _instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType<Level>();
            }
            return instance;
        }
    }
    /// <summary>
    /// 鱼游戏对象
    /// </summary>
    public Fish player;
    /// <summary>
    /// 鱼类父对象
    /// </summary>
    public Transform fishParent;
    /// <summary>
    /// 游戏阶段
    /// </summary>
    public GameObject[] stageBorders;
    /// <summary>
    /// 关卡数据
    /// </summary>
    [HideInInspector]
    public LevelData levelData;
	void Awake()
	{
		// Tagged spawn points are gathered once in Awake; if none exist, Refresh never spawns a
		// prop.
		Reward = GameObject.FindGameObjectsWithTag ("prop");
		Prop =Resources.Load("Chip") as GameObject;
        Debug.Log(Prop);
        // The subscription and the "refesh" timer are undone in OnDestroy, so a destroyed level
        // receives no further stage events or ticks.
        GameManager.gameStage += GameStage;
        TimerManager.AddTimerRepeat ("refesh", 10, (args) => {
            Refresh();
		});
	}
    void OnDestroy()
    {
        TimerManager.Destroy ("refesh");
        GameManager.gameStage -= GameStage;
    }
	/// <summary>
	/// 相机
	/// </summary>
    public Camera[] LevelCamera;
	public bool IsProp;
    /// <summary>
    /// 游戏阶段会引起游戏边界的加载
    /// </summary>
    /// <param name="stage"></param>
    public void GameStage(int stage)
    {
        for (int i = 0; i < stageBorders.Length; i++)
        {
            // Only the border whose index equals the stage is active; a stage outside the array
            // leaves every border off.
            stageBorders[i].SetActive(i == stage);
        }
    }
   

	void Refresh()
	{

        int num = Random.Range(0, 50);
		// HaveNullBox ties spawning to the gift boxes. IsProp stays true after a spawn, which
		// blocks further spawns until it is set back to false.
		if (GiftManager._Instance.HaveNullBox() && Reward.Length!=0 && IsProp == false&&DanCi >0)
		{
			DanCi--;
			int t = Random.Range(0, Reward.Length);
            Debug.Log(Reward.Length);
            GameObject obj = Instantiate(Prop);
			// localPosition is zeroed after parenting so the chip sits exactly on the spawn point.
			obj.transform.SetParent (Reward [t].transform);
			obj.transform.localPosition = Vector3.zero;
			IsProp = true;
			GameManager.Instance.gameview.ShowBaozang ();
			TGAnalyzeEventHelp.AnalyzeEvent ("box_show", null);
		}
	}
}
