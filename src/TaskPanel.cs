/*
 * Fills one task card with the description, the reward as "+N" and an icon sized to its sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskPanel : MonoBehaviour {

    public Text taskInfoText;
    public Text taskRewardText;

    public Image targetImage;


    public void SetTaskData(TaskData data)
    {
        taskInfoText.text = data.des;
        taskRewardText.text = "+"+data.rewardNum;
        targetImage.sprite = data.iconSprite;
        targetImage.SetNativeSize();

    }
}
