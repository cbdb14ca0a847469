/*
 * Turns a ScrollRect into a virtual joystick. Dragging moves the content knob, which is kept
 * within a circle of radius 100. Each drag step sends FishMoveController a direction whose length
 * grows from 0 at the centre to 1 at the rim. Input is ignored until GameManager raises start, and
 * both finish and the end of a drag recentre the knob and stop the fish.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
/// <summary>
/// 虚拟摇杆
/// </summary>
public class JoyStick : ScrollRect
{
    private Vector2 direction;//方向
    private float radius;//摇杆背景的半径
    private float currentRadius;//摇杆当前半径

    public bool isStart;
    protected override void Awake()
    {
        GameManager.gameEvent += GameEvent;
    }
    /// <summary>
    /// 调用父物体的Start函数---Scrollrect的Start函数
    /// </summary>
    protected override void Start()
    {
        base.Start(); direction = Vector2.zero;//进入时默认方向为零
        radius = 100;
    }

    private void OnDestroy()
    {
        base.OnDestroy();
        // Removes the handler from the static event so the destroyed object is no longer called.
        GameManager.gameEvent -= GameEvent;
    }

    /// <summary>
    /// 游戏事件监听
    /// </summary>
    /// <param name="state"></param>
    public void GameEvent(E_GameState state)
    {
        if (state == E_GameState.start)
        {
            this.isStart = true;
        }
        else if (state == E_GameState.finish)
        {
            this.isStart = false;
            content.anchoredPosition = Vector2.zero;//拖动完之后跳转到起始点
            FishMoveController.Instance.StopMove();
        }
    }

    /// <summary>
    /// 开始拖动
    /// </summary>
    /// <param name="eventData"></param>
    public override void OnBeginDrag(PointerEventData eventData)
    {
        if (!this.isStart)
        {
            return;
        }
        base.OnBeginDrag(eventData);
        FishMoveController.Instance.StartMove();
    }

    /// <summary>
    /// 拖动该物体
    /// </summary>
    /// <param name="eventData"></param>
    public override void OnDrag(PointerEventData eventData)
    {
        if (!this.isStart)
        {
            return;
        }
        base.OnDrag(eventData);
        var contentPosition = this.content.anchoredPosition;
        // A knob beyond the rim is pulled back onto it along the same direction.
        if (contentPosition.magnitude > this.radius)   //向量的模大于半径   摇杆还可以移动，但是xy坐标里的只能在圆的边界上，也就是const器规定在背景的范围内
        {
            contentPosition = contentPosition.normalized * this.radius;//使用向量的单位向量然后乘以半径，此时xy坐标值保持在圆的周围
            SetContentAnchoredPosition(contentPosition);   //把这个值赋给摇杆
        }
        // Example: a knob at (30, 40) has magnitude 50, so currentRadius is 0.5 and the direction
        // is (0.3, 0.4). A knob at (150, 0) is clamped to (100, 0) and gives (1, 0).
        currentRadius = Mathf.Clamp(contentPosition.magnitude, 0, radius) / radius;
        direction = contentPosition.normalized * currentRadius;    //新的向量除以半径，得出该向量模长的长度
        FishMoveController.Instance.Move(direction);
    }

    /// <summary>
    /// 结束拖动
    /// </summary>
    /// <param name="eventData"></param>
    public override void OnEndDrag(PointerEventData eventData)
    {
        if (!this.isStart)
        {
            return;
        }
        base.OnEndDrag(eventData);
        content.anchoredPosition = Vector2.zero;//拖动完之后跳转到起始点
        FishMoveController.Instance.StopMove();
    }
}
