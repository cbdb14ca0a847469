/*
 * Picks the nearest fish the player can eat each frame and marks it on the UI. After SetLevel
 * supplies the level and player, LateUpdate scans the level's fish and keeps those shorter than
 * the player. It takes the nearest one within a distance window scaled by the player's size. It
 * then points the arrow at that fish from the player's screen position, fits the frame around its
 * collider and passes the arrow angle to the player's TargetDir. With no target, both markers are
 * hidden and TargetDir gets the fallback flag.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
/// <summary>
/// 目标检测
/// </summary>
public class TargetCheck : MonoBehaviour
{
    private List<Fish> canEatList = new List<Fish>();
    private static TargetCheck instance = null;
    
    private Fish player;//玩家
    private Fish targetFish;//目标鱼
    private Transform level;
    public RectTransform targetArrow;//目标箭头
    public RectTransform targetFrame;//目标方框
    private Fish preTargetFish;
    public Image arrowSprite;
    public Image frameSprite;

    /// <summary>
    /// 单例属性的实现
    /// </summary>
    public static TargetCheck _Instance
    {
        // Finds the scene instance on first use and caches it.
        get
        {
            //如果该实例为空
            if (instance == null)
                //查找TargetCheck类型（当前类型）在场景中的实例，并且给instance赋值
                instance = UnityEngine.Object.FindObjectOfType<TargetCheck>();
            //返回实例
            return instance;
        }
    }
    void Start()
    {
    }

    /// <summary>
    /// 设置关卡
    /// </summary>
    /// <param name="level"></param>
    public void SetLevel(Level level)
    {
        this.level = level.transform;
        player = level.player.GetComponent<FishMoveController>();
    }

    /// <summary>
    /// lateUpdate执行
    /// </summary>
    void LateUpdate()
    {
        //没确认关卡及玩家，返回
        if (this.level == null || this.player == null)
        {
            return;
        }
        //获取关卡底下的所有鱼
        List<Fish> fishList = new List<Fish>(this.level.GetComponentsInChildren<Fish>());
        // Only strictly shorter fish count, so a fish of equal length is not a candidate.
        canEatList = fishList.FindAll(delegate (Fish item)
        {
            return item.Length < this.player.Length;
                //获取可以捕食的鱼
            });
        Fish nearFish = null; //获取最近的鱼
        // With no candidates, distance stays 999, which the window check below rejects unless the
        // player's x scale exceeds 33.3.
        float distance = 999;
        for (int i = 0; i < this.canEatList.Count; i++)
        {
            float disTemp = Vector3.Distance(this.canEatList[i].transform.position, this.player.transform.position);
            if (disTemp < distance)
            {
                distance = disTemp;
                nearFish = this.canEatList[i];
            }
        }
        // Example: a player x scale of 0.5 gives a window from 1.5 to 15 units, and a nearest fish
        // outside it is dropped.
        if (distance > player.transform.localScale.x * 30 || distance < player.transform.localScale.x * 3)
            {
                nearFish = null;  //自机体型太大时 吃掉体型小的不能进行追踪
            }
        //获取最近的目标鱼相关信息
        targetFish = nearFish;
        // Frame sizing needs a BoxCollider2D, so a target without one is treated as no target.
        if (targetFish != null && targetFish.GetComponent<BoxCollider2D>())
        {
            targetArrow.gameObject.SetActive(true);
            targetFrame.gameObject.SetActive(true);
            arrowSprite.color = this.targetFish.MarkColor;
            frameSprite.color = this.targetFish.MarkColor;
            // Arrow size grows with the square root of the length ratio, with a floor of 0.3.
            // Lengths 1 and 4 give 0.5, and a ratio of 0.04 gives 0.2, which is raised to 0.3.
            float scale = (this.targetFish.Length / this.player.Length);
            scale = Mathf.Sqrt(scale);
            if (scale < 0.3f)
                scale = 0.3f;
            arrowSprite.transform.localScale = Vector3.one * scale;
            Vector3 fishPosition = targetFish.transform.position;
            Vector3 selfPosition = player.transform.position;
            Vector3 fromVector3 = Vector3.up;
            Vector3 toVector = fishPosition - selfPosition;
            targetArrow.rotation = Quaternion.FromToRotation(fromVector3, toVector);
            player.TargetDir(targetArrow.eulerAngles, false);
            Vector2 arrowPose = Camera.main.WorldToViewportPoint(player.transform.position);
            // Viewport coordinates are shifted so that 0.5 is the parent's centre, then scaled by
            // the parent's size. A viewport x of 0.75 on an 800-wide parent gives 200.
            targetArrow.localPosition = new Vector2((arrowPose.x - 0.5f) * targetArrow.parent.GetComponent<RectTransform>().rect.width,
                (arrowPose.y - 0.5f) * targetArrow.parent.GetComponent<RectTransform>().rect.height);
        
            Vector2 frameArrow = Camera.main.WorldToViewportPoint(targetFish.transform.TransformPoint(targetFish.GetComponent<BoxCollider2D>().offset));
            targetFrame.localPosition = new Vector2((frameArrow.x - 0.5f) * targetFrame.parent.GetComponent<RectTransform>().rect.width,
                (frameArrow.y - 0.5f) * targetFrame.parent.GetComponent<RectTransform>().rect.height);
        
            // Estimates the visible half height and half width at a distance of 10 from the field
            // of view, then expresses the target's half size as a fraction of them.
            float halfFovRad = Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad;
            float aspect = Camera.main.aspect;
            float height = 10f * Mathf.Tan(halfFovRad);
            float width = height * aspect;
            float WidthTarget = Mathf.Abs(targetFish.transform.localScale.x * targetFish.GetComponent<BoxCollider2D>().size.x);
            float HeightTarget = Mathf.Abs(targetFish.transform.localScale.y * targetFish.GetComponent<BoxCollider2D>().size.y);
            float dWidth = WidthTarget / 2f / width;
            float dHeight = HeightTarget / 2f / height;
            // Each frame side is at least 100, plus 10 of padding.
            float dWidthFinal = Mathf.Max(100, dWidth * targetFrame.parent.GetComponent<RectTransform>().rect.width) + 10;
            float dHeightFinal = Mathf.Max(100, dHeight * targetFrame.parent.GetComponent<RectTransform>().rect.height) + 10;
            targetFrame.sizeDelta = new Vector2(dWidthFinal, dHeightFinal);
            targetFrame.eulerAngles = targetFish.transform.eulerAngles;
        }
        else
        {
            targetArrow.gameObject.SetActive(false);
            targetFrame.gameObject.SetActive(false);
            // Passes (0, 0, -90) with the flag set, the value used when there is no target.
            player.TargetDir(Vector3.back * 90, true);
        }
    }
}
