/*
 * A level briefing panel: SetGoalData fills the level number, best time, goal times and stars, and
 * keeps the GoalData. StartBtnClick then passes that GoalData on to start the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoalPanel : MonoBehaviour
{
    public Text levelText, bestTimeText;
    public Text[] goalTimeTexts;
    public Transform[] stars;

    private GoalData goalData;
  
    public void ShowPanel()
    {
        gameObject.SetActive(true);
        
    }

    public void ClosePanel()
	{
        gameObject.SetActive(false);
	}

    public void SetGoalData(GoalData goalData, float bestTime)
    {
        levelText.text = string.Format("第 {0} 关", goalData.levelIndex + 1);
        bestTimeText.text = "最高记录: " + Util.formatTimeFull(bestTime);

        for (int i = 0; i < goalData.goalTimes.Length; i++)
        {
            // A star shows when the best time beats that goal, so stars and goalTimeTexts need at
            // least goalTimes.Length entries.
            if (bestTime < goalData.goalTimes[i]) stars[i].gameObject.SetActive(true);
            else stars[i].gameObject.SetActive(false);

            goalTimeTexts[i].text = Util.formatTimeFull(goalData.goalTimes[i]);
        }

        this.goalData = goalData;
    }

    public void StartBtnClick()
    {
        ClosePanel();
        GameManager.Instance.SetLevelGoal(goalData);
        // The goal weight becomes the game view's target length before GameStart is called.
        UIManager.Instance.GetPanel(PanelType.GameView).GetComponent<GameView>().SetTargetLength(goalData.weight);
        GameManager.Instance.GameStart();
        TGAnalyzeEventHelp.AnalyzeEvent("start");
    }

}
