/*
 * Keeps a coin counter label in step with DataMgr.CoinNum. While enabled, it listens to
 * DataMgr.coinEvent. Each event reads the recorded old/new coin pair, clears it, and tweens the
 * label from old to new, playing a coin effect on gains. Awake finds the Coin, Add and ValueText
 * children and shows the add button according to TJCfgHelp.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CoinShow : MonoBehaviour
{
	private Transform coinTrans;
	private Button addBtn;
	private Text coinNumText;
	// Use this for initialization
	void Awake()
	{
		coinTrans = transform.Find("Coin");
		addBtn = transform.Find("Add").GetComponent<Button>();
        addBtn.gameObject.SetActive(TJCfgHelp.TJCfgCanShowAD());
		coinNumText = transform.Find("ValueText").GetComponent<Text>();
		coinNumText.text = DataMgr.Instance.CoinNum.ToString();
	}
	void Start()
	{
		addBtn.onClick.AddListener(AddCoinBtnClick);
	}
	void OnDestroy()
	{
		addBtn.onClick.RemoveListener(AddCoinBtnClick);
	}

	/// <summary>
	/// Subscribing on enable and replaying CoinEvent at once animates any change recorded while the
	/// label was hidden.
	/// </summary>
	void OnEnable()
	{
		addCoin();
	}

	void OnDisable()
	{
		DisCoin();
	}

	public void addCoin()
	{
		DataMgr.coinEvent += CoinEvent;
		CoinEvent();
	}

	private void DisCoin()
	{
		DataMgr.coinEvent -= CoinEvent;
	}
	/// <summary>
	/// If CoinNum goes from 100 to 150, the pair is (100, 150) and the label counts up over 2
	/// seconds, ignoring timescale. Clearing the pair means a later reader, including another
	/// handler on the same event, sees (0, 0) and does nothing.
	/// </summary>
	private void CoinEvent()
	{
		int[] changeValue = DataMgr.Instance.CheckHasCoinAni();
		DataMgr.Instance.PlayCoinAni();
		//播放动画
		if (changeValue[0] < changeValue[1] || changeValue[0] > changeValue[1])
		{
			int coinValue = changeValue[0];
			DOTween.To(
				() => coinValue, x => coinValue = x,
				changeValue[1],
				2.0f)
			  .OnUpdate(() =>
			  {
					  //更新控件显示的数字
					  coinNumText.text = coinValue.ToString();
			  }).SetUpdate(true).SetEase(Ease.OutExpo);
			// Only increases fly a coin effect from the origin to the coin icon, whose position is
			// built from the icon's and its parent's local positions.
			if (changeValue[0] < changeValue[1])
			{
				EffectMgr.Instance.PlayCoinEffect(Vector3.zero, coinTrans.parent.localPosition + coinTrans.localPosition);
			}
		}
	}

	public void AddCoinBtnClick()
    {
		TGAnalyzeEventHelp.AnalyzeEvent("goldshow");
	}
}
