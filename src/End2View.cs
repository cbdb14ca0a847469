/*
 * An end-of-run reward panel that shows random totals of gold, diamonds, fish chips and
 * skill chips. GetReward grants them, then OnExit leaves to the start or level screen depending on
 * the guide step.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class End2View : BasePanel
{
    public int GlodNum;
    public int Diamond;
    public int FishChip;
    public int SkillChip;

	public Text GlodText;
	public Text DiamondText;
	public Text FishText;
	public Text SkillChipText;
	public Text GlodValueText;
    public override void OnEnter()
    {
        // The banner request and the current coin text are set before the base panel shows, then
        // Refresh rolls this visit's rewards.
        TJADHelp.ShowDownBanner();
        GlodValueText.text = "" + DataMgr.Instance.CoinNum;

        base.OnEnter();
        Refresh();
    }

    public override void OnExit()
    {
        // Guide step 2 is advanced to 3 and leads back to the start screen; any other step opens
        // level select. Both paths close the game view.
        if (DataMgr.Instance.GetGuide() ==2)
        {
            DataMgr.Instance.SetGuide(3);
            UIManager.Instance.GetPanel(PanelType.StartView).OnEnter();
            UIManager.Instance.GetPanel(PanelType.GameView).OnExit();
            
            base.OnExit();
            
        }
        else
        {
            UIManager.Instance.GetPanel(PanelType.LevelView).OnEnter();
            UIManager.Instance.GetPanel(PanelType.GameView).OnExit();
            base.OnExit();
        }
    }
    public void Refresh()
    {
        // Each call rolls this visit's gold 250-349, diamonds 40-59, fish chips 0 or 1 and skill
        // chips 8-10.
        GlodNum = UnityEngine.Random.Range(250, 350);
        GlodText.text = ""+GlodNum;
        Diamond = UnityEngine.Random.Range(40, 60);
        DiamondText.text = "" + Diamond;
        FishChip = UnityEngine.Random.Range(0, 2);
        FishText.text = "" + FishChip;
        SkillChip = UnityEngine.Random.Range(8, 11); 
        SkillChipText.text = "" + SkillChip;
    }
    public void GetReward()
    {
        DataMgr.Instance.CoinNum += GlodNum;
        DataMgr.Instance.DiamondNum += Diamond;
        // Each skill chip goes to HP, shield or speed with equal one-in-three odds.
        for (int i = 0; i < SkillChip; i++)
        {
            int r = UnityEngine.Random.Range(1,4);
            if (r==1)
            {
                DataMgr.Instance.HpChip += 1;
            }else if(r == 2)
            {
                DataMgr.Instance.ShieldChip += 1;
            }else
            {
                DataMgr.Instance.SpeedChip += 1;
            }
        }
        DataMgr.Instance.SkinChip += FishChip;

        OnExit();
    }
}
