/*
 * Base of every fish and of the player: the data the level and the eater read, and being eaten.
 */
using DG.Tweening;
using UnityEngine;

public class Fish : MonoBehaviour
{
    public FishType fishType;
    public int ID;
    /// <summary>
    /// 长度：一条鱼只能吃不比自己长的鱼
    /// </summary>
    public float Length;
    /// <summary>
    /// 被吃后给吃者增加的长度
    /// </summary>
    public float AddLength;
    public float Speed;
    public float CheckDistance;
    public float ScaleSize;
    public float Hp;
    public float MaxHp;
    public float Shield;
    public bool Eat;
    public bool canRote;
    public Color MarkColor = Color.white;
    public Vector2 dir = Vector2.right;

    public virtual void Start()
    {
        // The prefab's scale is the fish's base size.
        ScaleSize = Mathf.Abs(transform.localScale.x);
    }

    public virtual void FixedUpdate()
    {
    }

    /// <summary>
    /// Does nothing for a fish; the player overrides it to turn its eyes toward dir.
    /// </summary>
    public virtual void TargetDir(Vector3 dir, bool isLocal = false)
    {
    }

    /// <summary>
    /// 被吃：游进嘴里并销毁
    /// </summary>
    public void WasEat(Transform mouth)
    {
        Eat = true;
        transform.DOMove(mouth.position, 0.2f);
        transform.DOScale(0, 0.2f).OnComplete(() =>
        {
            if (this != null)
            {
                Destroy(gameObject);
            }
        });
    }

    /// <summary>
    /// Frees this fish's place in its kind's live count, so the level may spawn another.
    /// </summary>
    public void OnDestroyCreateFish()
    {
        FishData data = DataMgr.Instance.GetFishDataByType(fishType);
        if (data == null)
        {
            return;
        }
        var list = gamedata.Instance.Fishlist;
        if (data.FishID < list.Count && list[data.FishID] > 0)
        {
            list[data.FishID]--;
        }
    }
}
