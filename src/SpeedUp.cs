/*
 * Tracks whether the speed button is held. SpeedPointDown and SpeedPointUp set isSpeedUp only
 * between GameManager's start and finish events, and both of those events clear it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
/// <summary>
/// 加速
/// </summary>
public class SpeedUp : MonoBehaviour
{
    bool isStart;
    public static SpeedUp Instance;
    public bool isSpeedUp;
    void Awake()
    {
        Instance = this;
        GameManager.gameEvent += GameEvent;
    }

    void OnDestroy()
    {
        GameManager.gameEvent -= GameEvent;
    }

    /// <summary>
    /// 游戏监听事件
    /// </summary>
    /// <param name="state"></param>
    public void GameEvent(E_GameState state)
    {
        if (state == E_GameState.start)
        {
            this.isStart = true;
            this.isSpeedUp = false;
        }
        else if (state == E_GameState.finish)
        {
            this.isStart = false;
            this.isSpeedUp = false;
        }
    }

    /// <summary>
    /// Before start or after finish, the press is ignored.
    /// </summary>
    public void SpeedPointDown()
    {
        if (!isStart)
        {
            return;
        }
        isSpeedUp = true;
    }

    public void SpeedPointUp()
    {
        if (!isStart)
        {
            return;
        }
        this.isSpeedUp = false;
    }
}
