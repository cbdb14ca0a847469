/*
 * Runs the gift panel. It fades in and out through a CanvasGroup, shows the chip, map-chip and
 * diamond counts, and plays the reward reveal. Box code calls ShowReward, which scales the reward
 * view in and then runs the Ani coroutine; Ani reveals each amount in turn and finishes with
 * GetReward, which adds the stored amounts to DataMgr. Guide step 1 gives a one-time diamond grant
 * and a live price hint, and guide step 2 adds four map chips when the reward closes. Four map
 * chips start the special level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System;
public class GiftView : MonoBehaviour
{

    public Button CloseRewardBtn;
    public Button BackToMain;
    public CanvasGroup CG;
    static GiftView _Instance;
	public Sprite[] Image;
	public  GameObject[] Rewards;
	public GameObject[] Maps;
	public Text DiamondText;
	public Button StartBtn;
	public Text HpChipText;
	public Text SheildChipText;
	public Text SpeedChipText;
	public Text MapChipText;
	public Transform RewardView;
	public GameObject Guide;
	public GameObject Guide2;
    public Button SkillBtn;
	public GameObject Native;
    public ADBoxView ADBox;
    public GameObject GuBox;
    public GameObject AuBox;
    public GameObject AgBox;
    public static GiftView Instance
    {
        get
        {
            if(_Instance==null)
            {
                _Instance = FindObjectOfType<GiftView>();
            }
            return _Instance;
        }
    }
	public void OnEnter()
	{
		if (Native != null) {
			Native.SetActive (TJApp.channel=="oppo");
		}
        // blocksRaycasts is toggled together with the fade so the hidden panel does not catch
        // clicks.
        CG.DOFade(1, 0.2f);
        CG.blocksRaycasts = true;
		CloseRewardBtn.gameObject.SetActive (false);
		if (DataMgr.Instance.GetGuide () == 1)
		{
			// the guide's diamonds are granted on the first opening only
			if (PlayerPrefs.GetInt ("BoxGuideDiamond", 0) == 0)
			{
				PlayerPrefs.SetInt ("BoxGuideDiamond", 1);
				DataMgr.Instance.DiamondNum += 20;
			}
			OpenGuide ();
		}
		// This flag is cleared again by Close and by StartSpecialLevel.
		GameManager.GiftViewIsOn = true;
        Refresh();
	}
    public void SkillButton()
    {
        UIManager.Instance.GetPanel(PanelType.LevelView).OnExit();
        UIManager.Instance.GetPanel(PanelType.SkillView).OnEnter();
        OnExit();
    }
    public void ADBoxViewEnter()
    {
        ADBox.OnEnter();
    }
    public void Close()
    {
        UIManager.Instance.GetPanel(PanelType.LevelView).OnEnter();
        OnExit();
        GameManager.GiftViewIsOn = false;
    }
    public void OnExit()
	{
		Guide2.SetActive(false);
		CLoseGuide ();
        CG.DOFade(0, 0.2f);
        CG.blocksRaycasts = false;
		if (Native != null)
		{
			Native.SetActive (false);     
		}

    }
    // Use this for initialization
    void Start()
    {
        StartBtn.onClick.AddListener(StartSpecialLevel);
        BackToMain.onClick.AddListener(Close);
        CloseRewardBtn.onClick.AddListener(CloseReward);
        SkillBtn.onClick.AddListener(SkillButton);
        Refresh();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    int glod;
    int skillChip;
    int diamond;
    int mapChip;
    /// <summary>
    /// The counters are zeroed first so that amounts from a previous reveal are not granted again
    /// when one of the new amounts is zero.
    /// </summary>
    public void ShowReward(int Glod,int SkillChip,int Diamond,int MapChip,int Box)
	{
		for (int i = 0; i < Rewards.Length; i++)
		{
		     Rewards[i].SetActive(false);
		}
		RewardView.localScale = Vector3.zero;
		RewardView.gameObject.SetActive (true);
		glod = skillChip = diamond = mapChip = 0;
		CloseRewardBtn.gameObject.SetActive (false);
        // The reveal coroutine starts only after the 0.2 s scale-in completes.
        RewardView.DOScale(Vector3.one, 0.2f).OnComplete(() => {
            StartCoroutine(Ani(Glod, SkillChip, Diamond, MapChip,Box));
        }

        );
	}
    /// <summary>
    /// Uses WaitForSecondsRealtime, so the reveal keeps its pace even when the time scale is zero.
    /// Each revealed amount is copied into its matching field, and only those fields reach
    /// GetReward.
    /// </summary>
    IEnumerator Ani(int Glod, int SkillChip, int Diamond, int MapChip, int box)
    {
        // box values 0, 1 and 2 activate GuBox, AgBox and AuBox respectively.
        GuBox.SetActive(box == 0);
        AgBox.SetActive(box == 1);
        AuBox.SetActive(box == 2);
        yield return new WaitForSecondsRealtime(0.5f);
		yield return new WaitForSecondsRealtime (Glod > 0 ? 0.3f:0);
		if (Glod > 0)
        {
			Rewards [0].transform.localScale = Vector3.zero;
			Rewards [0].SetActive (true);
            Rewards[0].transform.DOScale (1, 0.2f).SetEase (Ease.OutBack);
			Rewards [0].transform.GetChild(0).GetComponent<Text> ().text = "+" + Glod;
            glod = Glod;
        }
		yield return new WaitForSecondsRealtime (SkillChip >0 ? 0.3f:0);
		if (Diamond > 0)
        {
			Rewards [1].transform.localScale = Vector3.zero;
			Rewards [1].SetActive (true);
            Rewards[1].transform.DOScale (1, 0.2f).SetEase (Ease.OutBack);
			Rewards [1].transform.GetChild(0).GetComponent<Text> ().text = "+" + Diamond;
            diamond = Diamond;
        }
		yield return new WaitForSecondsRealtime (Diamond >0 ? 0.3f:0);
		if (SkillChip > 0)
        {
			Rewards [2].transform.localScale = Vector3.zero;
			Rewards [2].SetActive (true);
            Rewards[2].transform.DOScale (1, 0.2f).SetEase (Ease.OutBack);
			Rewards [2].transform.GetChild(0).GetComponent<Text> ().text = "+" + SkillChip;
            skillChip = SkillChip;
        }
		yield return new WaitForSecondsRealtime (MapChip >0 ? 0.3f:0);
		if (MapChip > 0)
        {
			Rewards [3].transform.localScale = Vector3.zero;
			Rewards [3].SetActive (true);
            Rewards[3].transform.DOScale (1, 0.2f).SetEase (Ease.OutBack);
			Rewards [3].transform.GetChild(0).GetComponent<Text> ().text ="+" + MapChip;
            mapChip = MapChip;
        }
		// The close button stays hidden until the whole sequence has run.
		CloseRewardBtn.gameObject.SetActive (true);
        GetReward();
	}
	/// <summary>
	/// Applies the fields set by Ani: gold, map chips and diamonds are added directly, while each
	/// skill chip becomes one randomly chosen chip type.
	/// </summary>
	public void GetReward()
	{
        DataMgr.Instance.CoinNum += glod;
        for (int i = 0; i < skillChip; i++)
        {
            // Range(0, 3) gives 0, 1 or 2; 1 adds an Hp chip, 2 a Shield chip and 0 a Speed chip.
            int type = UnityEngine.Random.Range(0, 3);
            if (type == 1)
            {
                DataMgr.Instance.HpChip++;
            }
            else if (type == 2)
            {
                DataMgr.Instance.ShieldChip++;
            }
            else
            {
                DataMgr.Instance.SpeedChip++;
            }
        }
        DataMgr.Instance.MapChip += mapChip;
        DataMgr.Instance.DiamondNum += diamond;
        Refresh();
	}
	/// <summary>
	/// Shows every map piece, then hides one per owned map chip for at most the first four; for
	/// example, 2 chips hide pieces 0 and 1.
	/// </summary>
	public void Refresh()
	{
		for (int i = 0; i < Maps.Length; i++)
		{
			Maps [i].SetActive (true);
		}
		for (int i = 0; i < DataMgr.Instance.MapChip; i++)
		{
			if (i < 4)
			{
				Maps [i].SetActive (false);
			}
		}
		HpChipText.text =""+ DataMgr.Instance.HpChip;
		SheildChipText.text = "" + DataMgr.Instance.ShieldChip;
		SpeedChipText.text = "" + DataMgr.Instance.SpeedChip;
		MapChipText.text = "拼图数量：" + DataMgr.Instance.MapChip;
		DiamondText.text =""+ DataMgr.Instance.DiamondNum;
	}
	/// <summary>
	/// Spends four map chips to enter level 20, zeroing every Fishlist entry before the task view
	/// opens; with fewer chips only a toast is shown.
	/// </summary>
	public void StartSpecialLevel()
	{
		if (DataMgr.Instance.MapChip >= 4)
		{
			TGAnalyzeEventHelp.AnalyzeEvent("map_task",null);
			DataMgr.Instance.MapChip -= 4;
            DataMgr.Instance.CurrentLevel = 20;
            Debug.Log(DataMgr.Instance.CurrentLevel);
            for (int i = 0; i < gamedata.Instance.Fishlist.Count; i++)
            {
                gamedata.Instance.Fishlist[i] = 0;
            }
            GameManager.GiftViewIsOn = false;
            UIManager.Instance.TaskViewEnter();
            OnExit();
		}else
		{
			HintMgr.Instance.ShowToast ("地图未解锁");
		}
	}
	public void CloseReward()
	{
		RewardView.gameObject.SetActive (false);
		// Guide step 2 is set by GiftBox.DiamondOpen. Here it shows the second guide and grants
		// four map chips, enough for StartSpecialLevel.
		if (DataMgr.Instance.GetGuide () == 2)
		{
			Guide2.SetActive (true);
			DataMgr.Instance.MapChip += 4;
			Refresh ();
		}
	}
	public Text GuideText;
	public void CLoseGuide()
	{
		Guide.SetActive(false);
		TimerManager.Destroy ("DiaMond");
	}
	/// <summary>
	/// Every second the guide text shows the first slot's current diamond price; CLoseGuide stops
	/// this timer by the same name.
	/// </summary>
	public void OpenGuide()
	{
		Guide.SetActive(true);
		TimerManager.AddTimerRepeat ("DiaMond", 1, (args) => {
			GuideText.text = "-"+GiftManager._Instance.Boxs[0].Dia;
		});
	}
}
