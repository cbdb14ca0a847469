/*
 * Drives one reward-box slot in the UI. A box tag and an unlock time are saved in PlayerPrefs
 * under keys suffixed with the slot's Grid value, so a box survives restarts. AddGift stores the
 * tag, and AddTime computes and saves the end time. RefreshGift then starts a one-second repeating
 * timer whose callback, SyscTime, recomputes the countdown, the diamond price and the button
 * states. Once time runs out CanOpen becomes true and OpenBox rolls a reward by tier, while
 * DiamondOpen skips the wait for a price in diamonds; both hand the amounts to GiftView.ShowReward
 * and then ClearBox resets the slot to empty.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public enum BoxTag
{
    Lv1=1,
	Lv2,
	Lv3,
	/// <summary>
	/// n follows Lv3 and so equals 4; HasBox returns it as the default when a slot has no stored
	/// tag, which is how empty slots are detected.
	/// </summary>
	n//an empty slot
}
public class GiftBox : MonoBehaviour
{
    public BoxTag boxTag;
    public int BoxTime;
    public Text TimeText;
    public Button BoxOpenBtn;
    public Image BoxImage;
    public BoxGrid Grid;
    public GameObject OpenText;
    /// <summary>
    /// Set to true only by SyscTime once the stored end time has passed, and cleared on opening or
    /// by ClearBox; OpenBox uses it to choose between the timed reward and the ad reward.
    /// </summary>
    public bool CanOpen;
	public Text NeedDiaText;
	/// <summary>
	/// Diamond price for skipping the wait: one diamond per started ten seconds left, rewritten
	/// every second by SyscTime.
	/// </summary>
	public int Dia;
	public Button DiaButton;
    public GameObject Video;
	// Use this for initialization
	void Start ()
    {
        BoxOpenBtn.onClick.AddListener(OpenBox);
		DiaButton.onClick.AddListener(DiamondOpen);
	}
	

    

    /// <summary>
    /// The order matters: AddTime must save the end time before RefreshGift starts the timer,
    /// because SyscTime reads that stored value on each tick.
    /// </summary>
    public void AddGift(BoxTag tag)
    {
        Debug.Log("添加宝箱" + tag);
        AddTime(tag);
        TimeText.text = UtilTools.TimeFormatWithoutHour(BoxTime);
		// The saved tag is what HasBox and InitBox read back; any value other than n marks the
		// slot as occupied.
		PlayerPrefs.SetInt ("hasbox" + (int)Grid, (int)tag); 
		BoxImage.sprite = GiftManager._Instance.BoxImage [(int)tag];
		DiaButton.gameObject.SetActive (true);
        RefreshGift();

    }
    public void ClearBox()
    {
        Debug.Log("清除宝箱s" + boxTag);
        // Stopping this slot's timer first keeps SyscTime from overwriting the free-state texts
        // set below.
        TimerManager.Destroy("shuaixn" + (int)Grid);
        PlayerPrefs.SetInt("hasbox" + (int)Grid, (int)BoxTag.n);
        // An empty end-time string is the marker AddTime uses to start a fresh countdown instead
        // of extending an existing one.
        PlayerPrefs.SetString("BoxGrid" + (int)Grid, "");
        BoxImage.sprite = GiftManager._Instance.BoxImage[3];
        TimeText.gameObject.SetActive(true);
        OpenText.gameObject.SetActive(false);
		DiaButton.gameObject.SetActive (false);
        TimeText.text = "免费";
        Video.SetActive(true);
		CanOpen = false;
    }

    public void RefreshGift()
    {
        Debug.Log("刷新时间");
		
        // The timer name is unique per slot, so several boxes can count down at once and OnDisable
        // or ClearBox can stop just this one.
        TimerManager.AddTimerRepeat("shuaixn"+(int)Grid,1,(
                (args)=>
                {
                    SyscTime();
                }));
		Video.SetActive(false);
    }

    void OnDisable()
    {
        TimerManager.Destroy("shuaixn"+(int)Grid);
    }
    public void SyscTime()
	{
		string endtime =  PlayerPrefs.GetString ("BoxGrid" + (int)Grid);
        if (string.IsNullOrEmpty(endtime))
        {
            TimeText.text = "免费";
            Video.SetActive(true);
            TimeText.gameObject.SetActive(true);
            OpenText.gameObject.SetActive(false);
            DiaButton.gameObject.SetActive(false);
        }
        // The stored value is a DateTime tick count written by AddTime; it is parsed back with 0
        // as the fallback argument.
        long value = UtilTools.LongParse(endtime, 0);
		DateTime endDate = new DateTime(value);
        // Seconds left until unlock; zero or negative means the box is ready.
        int timeOffset = (int)(endDate - DateTime.Now).TotalSeconds;
		TimeText.text = UtilTools.TimeFormatWithoutHour (timeOffset);
        if (timeOffset <= 0)
        {
            CanOpen = true;
            TimeText.gameObject.SetActive (false);
			OpenText.gameObject.SetActive (true);
			DiaButton.gameObject.SetActive (false);
        }else
        {
            CanOpen = false;
            DiaButton.gameObject.SetActive(true);
            // Price example: 45 seconds left gives 45 / 10 + 1 = 5 diamonds, and one second left
            // still costs 1.
            Dia = timeOffset / 10 + 1;
			NeedDiaText.text= "-" + Dia;
            TimeText.gameObject.SetActive (true);
            OpenText.gameObject.SetActive (false);
        }
	}
    public int HasBox()
	{
        Debug.Log((int)Grid+"是否已存在");
		return PlayerPrefs.GetInt ("hasbox"+(int)Grid, (int)BoxTag.n);
	}
	/// <summary>
	/// Computes the unlock duration for the tier and writes the new end time as a tick string under
	/// the slot's BoxGrid key.
	/// </summary>
	public void AddTime(BoxTag tag)
	{
        boxTag = tag;
        Debug.Log("添加时间");
		string savedEnd = PlayerPrefs.GetString ("BoxGrid" + (int)Grid);
		switch (tag)
		{
		case BoxTag.Lv1:
			// Durations are Lv1 60 s, Lv2 120 s and Lv3 180 s; the n tag keeps the previous
			// BoxTime.
			BoxTime = 60;
			TGAnalyzeEventHelp.AnalyzeEvent("box1_show",null);
			break;
		case BoxTag.Lv2:
			BoxTime = 120;
			TGAnalyzeEventHelp.AnalyzeEvent("box2_show",null);
			break;
		case BoxTag.Lv3:
			BoxTime = 180;
			TGAnalyzeEventHelp.AnalyzeEvent("box3_show",null);
			break;
		default:
			break;
		}
            // The first price uses the full duration, e.g. Lv3: 180 / 10 + 1 = 19 diamonds, until
            // the first SyscTime tick replaces it.
            Dia = BoxTime / 10 + 1;
        NeedDiaText.text = "-" + Dia;
        Debug.Log("时间长度"+BoxTime);
		if (string.IsNullOrEmpty (savedEnd))
		{
			PlayerPrefs.SetString ("BoxGrid" + (int)Grid, DateTime.Now.AddSeconds (BoxTime).Ticks.ToString ());
		}else
		{
			long value = UtilTools.LongParse (savedEnd,0);
			DateTime endtime = new DateTime (value);
			// If a saved end time has already passed, the countdown restarts from now. If it still
			// lies ahead, the new duration is added on top, so 30 s left plus a Lv1 box gives 90
			// s.
			if ((endtime - DateTime.Now).TotalSeconds < 0)
			{
				endtime = DateTime.Now.AddSeconds (BoxTime);
			}else
			{
				endtime = endtime.AddSeconds (BoxTime);
			}
			PlayerPrefs.SetString ("BoxGrid" + (int)Grid, endtime.Ticks.ToString ());
		}
		
	}
    /// <summary>
    /// Called by GiftManager at start to rebuild the slot from PlayerPrefs. An empty slot shows the
    /// free state, while a stored tag restores its sprite and boxTag and restarts the countdown.
    /// </summary>
    public void InitBox()
    {
        Debug.Log("初始化");
        if (HasBox()==(int)BoxTag.n)
        {
            BoxImage.sprite = GiftManager._Instance.BoxImage[3];
            TimeText.text = "免费";
            Video.SetActive(true);
            TimeText.gameObject.SetActive(true);
            OpenText.gameObject.SetActive(false);
            DiaButton.gameObject.SetActive(false);
        }
        else
        {
            int type = PlayerPrefs.GetInt("hasbox" + (int)Grid);
            BoxImage.sprite = GiftManager._Instance.BoxImage[type];
            boxTag = (BoxTag)type;
            RefreshGift();
        }
    }
	public void OpenBox()
	{
        // Amounts are rolled per tier. Unity's integer Random.Range excludes the upper bound, so
        // Range(40, 61) yields 40 to 60.
        int Glod = 0; int Diamond = 0; int SkillChip = 0; int MapChip = 0;
        if (CanOpen == false)
        {
            HintMgr.Instance.ShowToast("免费宝箱");
            // When the box is not ready, the free option is an incentive ad. On success it grants
            // Lv2-range amounts with box style 1, and the return leaves the slot and its countdown
            // untouched.
            TJADHelp.ShowIncent((bool ok) => {

                if (ok)
                {
                    Glod = UnityEngine.Random.Range(70, 90);
                    Diamond = UnityEngine.Random.Range(9, 12);
                    SkillChip = UnityEngine.Random.Range(4, 7);
                    MapChip = UnityEngine.Random.Range(1, 3);
                    Debug.Log("Glod" + Glod
                    + "Diamond" + Diamond
                    + "SkillChip" + SkillChip
                    + "MapChip" + MapChip);
                    GiftView.Instance.ShowReward(Glod, SkillChip, Diamond, MapChip, 1);
                }
            });
            return;
           
        }
		TGAnalyzeEventHelp.AnalyzeEvent("openbox",null);
        Debug.Log("boxTag"+ boxTag);
		// Ranges by tier are as follows. Lv1: gold 40–60, diamonds 4–6, skill chips 2–4, map chips
		// 0–1. Lv2: 70–89, 9–11, 4–6, 1–2. Lv3: 100–120, 14–16, 6–8, 2–3. The last ShowReward
		// argument picks box style 0, 1 or 2.
		switch (boxTag)
		{
		case BoxTag.Lv1:
			TGAnalyzeEventHelp.AnalyzeEvent("box1_task",null);
                Debug.Log("1级宝箱");
                    Glod = UnityEngine.Random.Range(40, 61);
                    Diamond = UnityEngine.Random.Range(4, 7);
                    SkillChip = UnityEngine.Random.Range(2, 5);
                    MapChip = UnityEngine.Random.Range(0, 2);
                    Debug.Log("Glod" + Glod
                    + "Diamond" + Diamond
                    + "SkillChip" + SkillChip
                    + "MapChip" + MapChip);
                    GiftView.Instance.ShowReward(Glod, SkillChip, Diamond, MapChip, 0);
                break;
		case BoxTag.Lv2:
			TGAnalyzeEventHelp.AnalyzeEvent("box2_task",null);
                Debug.Log("2级宝箱");
                    Glod = UnityEngine.Random.Range(70, 90);
                    Diamond = UnityEngine.Random.Range(9, 12);
                    SkillChip = UnityEngine.Random.Range(4, 7);
                    MapChip = UnityEngine.Random.Range(1, 3);
                    Debug.Log("Glod" + Glod
                    + "Diamond" + Diamond
                    + "SkillChip" + SkillChip
                    + "MapChip" + MapChip);
                    GiftView.Instance.ShowReward(Glod, SkillChip, Diamond, MapChip, 1);
                    break;
		case BoxTag.Lv3:
			TGAnalyzeEventHelp.AnalyzeEvent("box3_task",null);
                Debug.Log("3级宝箱");
                    Glod = UnityEngine.Random.Range(100, 121);
                    Diamond = UnityEngine.Random.Range(14, 17);
                    SkillChip = UnityEngine.Random.Range(6, 9);
                    MapChip = UnityEngine.Random.Range(2, 4);
                    Debug.Log("Glod" + Glod
                    + "Diamond" + Diamond
                    + "SkillChip" + SkillChip
                    + "MapChip" + MapChip);
                    GiftView.Instance.ShowReward(Glod, SkillChip, Diamond, MapChip, 2);
                break;
		// With the n tag no reward is shown, but the slot is still cleared below.
		default:
			break;
		}
		CanOpen = false;
		ClearBox ();
	}
	public void DiamondOpen()
	{
		// Moving the guide from step 1 to step 2 here is what lets GiftView.CloseReward grant the
		// guide's map chips after this reward closes.
		if (DataMgr.Instance.GetGuide () == 1)
		{
			DataMgr.Instance.SetGuide (2);
		}
        // Dia holds whatever AddTime or the last SyscTime tick set, so the price matches the
        // countdown shown on screen.
        if(Dia>DataMgr.Instance.DiamondNum)
        {
            HintMgr.Instance.ShowToast("钻石不足");
            return;
        }
        // Diamonds are paid before the reward is rolled; the switch below mirrors OpenBox's ranges
        // but fires its own analytics events.
        DataMgr.Instance.DiamondNum-= Dia;
        int Glod = 0;  int Diamond = 0;  int SkillChip = 0; int  MapChip=0;
		switch (boxTag)
		{
		case BoxTag.Lv1:
			TGAnalyzeEventHelp.AnalyzeEvent("dia_box1_task",null);
            Debug.Log("1级宝箱");
            Glod = UnityEngine.Random.Range(40, 61);
            Diamond = UnityEngine.Random.Range(4, 7);
            SkillChip = UnityEngine.Random.Range(2, 5);
            MapChip = UnityEngine.Random.Range(0, 2);
            Debug.Log("Glod" + Glod
            + "Diamond" + Diamond
            + "SkillChip" + SkillChip
            + "MapChip" + MapChip);
            GiftView.Instance.ShowReward(Glod, SkillChip, Diamond, MapChip, 0);
            break;
		case BoxTag.Lv2:
			TGAnalyzeEventHelp.AnalyzeEvent("dia_box2_task",null);
            Debug.Log("2级宝箱");
            Glod = UnityEngine.Random.Range(70, 90);
            Diamond = UnityEngine.Random.Range(9, 12);
            SkillChip = UnityEngine.Random.Range(4, 7);
            MapChip = UnityEngine.Random.Range(1, 3);
            Debug.Log("Glod" + Glod
            + "Diamond" + Diamond
            + "SkillChip" + SkillChip
            + "MapChip" + MapChip);
            GiftView.Instance.ShowReward(Glod, SkillChip, Diamond, MapChip, 1);
            break;
		case BoxTag.Lv3:
			TGAnalyzeEventHelp.AnalyzeEvent("dia_box3_task",null);
                Debug.Log("3级宝箱");
                    Glod = UnityEngine.Random.Range(100, 121);
                    Diamond = UnityEngine.Random.Range(14, 17);
                    SkillChip = UnityEngine.Random.Range(6, 9);
                    MapChip = UnityEngine.Random.Range(2, 4);
                    Debug.Log("Glod" + Glod
                    + "Diamond" + Diamond
                    + "SkillChip" + SkillChip
                    + "MapChip" + MapChip);
                    GiftView.Instance.ShowReward(Glod, SkillChip, Diamond, MapChip, 2);
                    break;
		default:
			break;
		}
		ClearBox ();
	}
}
