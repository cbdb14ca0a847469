/*
 * Keeps the camera on the player. GameManager's static events supply the current level on start
 * and the border of each new stage. Each LateUpdate then eases toward the player's position
 * clamped to that border and sets field of view from the player's scale.
 */
using UnityEngine;

/// <summary>
/// 相机跟随
/// </summary>
public class CameraFollow : MonoBehaviour
{
    bool isStart = false;
    Level curLevel;
    StageData levelBorder;
    void Awake()
    {
        GameManager.gameEvent += GameEvent;
        GameManager.gameStage += GameStage;
    }
    public void GameStage(int stage)
    {
        levelBorder = LevelManager.Instance.GetLevel().levelData.stageData[stage];
    }

    private void OnDestroy()
    {
        GameManager.gameEvent -= GameEvent;
        GameManager.gameStage -= GameStage;
    }
    public void GameEvent(E_GameState state)
    {
        switch (state)
        {
            case E_GameState.start:
                curLevel = LevelManager.Instance.GetLevel();
                isStart = true;
                break;
            case E_GameState.finish:
                isStart = false;
                break;
            default:
                break;
        }
    }
    // Update is called once per frame
    void LateUpdate()
    {
        if (!isStart||curLevel==null|| levelBorder==null)
        {
            return;
        }
        Vector3 newPos = transform.position;
        // Lerp by 0.5 closes half of the remaining gap each frame: a camera at 0 with a clamped
        // target at 8 goes to 4, then 6, then 7.
        newPos.x = Mathf.Lerp( transform.position.x,Mathf.Clamp(curLevel.player.transform.position.x, levelBorder.border_left, levelBorder.border_right),0.5f);
        newPos.y = Mathf.Lerp(transform.position.y,Mathf.Clamp(curLevel.player.transform.position.y, levelBorder.border_down, levelBorder.border_up),0.5f);
    
        transform.position = newPos;
        // Field of view follows the player's scale to the power 0.37: a scale of 1 gives about 71,
        // a scale of 0.5 about 55.
        Camera.main.fieldOfView= Mathf.Pow(100000 * curLevel.player.transform.localScale.x, 0.3703703703703704f);
    }
}
