/*
 * An ad-funded gift box panel: OpenBox plays a rewarded video and, only on success, rolls random
 * rewards and hands them to GiftView. OnEnter and OnExit fade a CanvasGroup over 0.2 s and toggle
 * raycast blocking, so the hidden panel does not catch taps.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class ADBoxView : MonoBehaviour
{

    public CanvasGroup CG;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OpenBox()
    {
        TJADHelp.ShowIncent((bool ok) =>
        {
            if (ok)
            {
                int Gold = 0, Diamoond = 0, SkillChip = 0, SkinChip = 0;
                // The upper bounds are exclusive: gold is 70-89, diamonds 9-11, skill chips 4-6
                // and skin chips 1-2.
                Gold = UnityEngine.Random.Range(70,90);
                Diamoond = UnityEngine.Random.Range(9, 12);
                SkillChip = UnityEngine.Random.Range(4,7);
                SkinChip = UnityEngine.Random.Range(1, 3);
                Debug.Log("Glod"+ Gold + "Diamond" + Diamoond+ "SkillChip" + SkillChip + "MapChip" + SkinChip);
                GiftView.Instance.ShowReward(Gold, SkillChip, Diamoond, SkinChip, 1);
            }
        });
    }
    
    public void OnEnter()
    {
        CG.DOFade(1, .2f);
        CG.blocksRaycasts = true;
    }
    public void OnExit()
    {
        CG.DOFade(0, .2f);
        CG.blocksRaycasts = false;
    }
}
