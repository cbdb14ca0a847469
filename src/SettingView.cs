/*
 * Settings panel that toggles sound effects and music through SoundManger and shows paired on/off
 * indicators. It also redeems gift codes typed in the input field. A code is a five-letter prefix
 * followed by a number. ExchangeGift chooses the reward by prefix, checks the number's range, and
 * records the grant in a PlayerPrefs-backed flag, so each gift is granted only while its flag is
 * unset. Entering the panel swaps in the bottom banner, and exiting swaps back to the top banner.
 */
using UnityEngine;
using UnityEngine.UI;
public class SettingView : BasePanel
{
    /// <summary>
    /// Index 0 is the indicator shown when the setting is on and index 1 the one shown when it is
    /// off. The Fresh methods keep exactly one of them active.
    /// </summary>
    public GameObject[] soundDot;
    public GameObject[] musicDot;

    public Button MusicChangeBtn;
    public Button MusicTexChangeBtn;//音效
    public Button GetRewwardBtn;//兑换
    public Button ClosePanelBtn;
    public InputField Input;
    void Awake()
    {

        MusicChangeBtn.onClick.AddListener(SwitchMusicBtnClick);//音乐
        MusicTexChangeBtn.onClick.AddListener(SwitchSoundBtnClick);//音效
        GetRewwardBtn.onClick.AddListener(ExchangeGift);//兑换
        ClosePanelBtn.onClick.AddListener(ClosePanel);
    }
    public override void OnEnter()
    {
        base.OnEnter();
        TJADHelp.RemoveBanner();
        TJADHelp.ShowDownBanner();
        gameObject.SetActive(true);

        // Both indicators are resynced from SoundManger on every open.
        FreshSoundState(false);
        FreshMusicState(false);
    }
    public void ClosePanel()
    {
        OnExit();
    }
    public override void OnExit()
    {
        base.OnExit();
        TJADHelp.RemoveBanner();
        TJADHelp.ShowUpBanner();
    }


    /// <summary>
    /// 刷新音理状态
    /// </summary>
    /// <param name="hasAni"></param>
    void FreshSoundState(bool hasAni = true)
    {
        soundDot[0].SetActive(SoundManger.Instance.IsSoundOpen());
        // Index 1 reads the activeSelf just set on index 0, so it always shows the opposite state.
        soundDot[1].SetActive(!soundDot[0].activeSelf);
    }
    /// <summary>
    /// 刷新音乐状态
    /// </summary>
    /// <param name="hasAni"></param>
    void FreshMusicState(bool hasAni = true)
    {
        musicDot[0].SetActive(SoundManger.Instance.IsMusicOpen());
        musicDot[1].SetActive(!musicDot[0].activeSelf);
    }

    public void SwitchSoundBtnClick()
    {
        // Flips the current state; the refresh below then redraws the indicators from the new
        // state.
        if (SoundManger.Instance.IsSoundOpen())
        {
            SoundManger.Instance.closeSound();
        }
        else
        {
            SoundManger.Instance.openSound();
        }
        FreshSoundState(true);
    }

    public void SwitchMusicBtnClick()
    {
        if (SoundManger.Instance.IsMusicOpen())
        {
            SoundManger.Instance.closeMusic();
        }
        else
        {
            SoundManger.Instance.openMusic();
        }
        FreshMusicState(true);
    }

    #region 按钮事件
    public void AddCoinBtnClick()//充值按钮
    {
        Debug.Log("AddCoinBtnClick");
    }

    /// <summary>
    /// Trims whitespace before parsing, so " 42 " gives 42. Null, empty or non-numeric text such as
    /// "12a" returns defaultValue. So does a number beyond the int range, because TryParse fails on
    /// overflow.
    /// </summary>
    public static int IntParse(string value, int defaultValue = 0)//int转换 如果转换不了 会默认转换为0
    {
        if (string.IsNullOrEmpty(value))
        {
            return defaultValue;
        }
        value = value.Trim();
        int result;
        if (int.TryParse(value, out result))
        {
            return result;
        }
        return defaultValue;
    }
    public void ExchangeGift()//礼物兑换
    {
        Debug.Log("输入的值是：" + Input.text);
        int giftCount = 0;
        string InputNum = Input.text;
        string Txt = Input.text;
        // Codes shorter than nine characters are rejected before any prefix check. With a
        // five-letter prefix, that means at least four characters must follow it.
        if (Txt.Length<9)
        {
            HintMgr.Instance.ShowToast("输入兑换码错误");
            return;
        }
        if (string.IsNullOrEmpty(Input.text))
        {
            HintMgr.Instance.ShowToast("请输入兑换码");
            return;
        }
        if (Txt.StartsWith("ASBYX"))
        {
             // Replace strips the prefix and leaves the number part, so the prefix plus "1234"
             // gives 1234. A remainder outside 1 to 999999, or one that cannot be parsed, skips
             // every branch and the method ends with no toast.
             giftCount = IntParse(InputNum.Replace("ASBYX", ""));
            if (giftCount >= 1 && giftCount <= 999999)
            {
                // The claimed-flag check comes only after the number is accepted, so an invalid
                // number never reports the gift as already claimed.
                if (HasGive_200_CoinGift)
                {
                    HintMgr.Instance.ShowToast("您已兑换过此礼包");
                    return;
                }
                else
                {
                    // Adds 100 coins and calls UnlockSkin with 1, then sets the flag so a second
                    // valid code of this prefix only shows the already-claimed toast.
                    DataMgr.Instance.CoinNum += 100;
                    DataMgr.Instance.UnlockSkin(1);
                    HintMgr.Instance.ShowToast("100金币兑换成功");
                    HintMgr.Instance.ShowToast("皮肤获取成功");
                    HasGive_200_CoinGift = true;
                    return;
                }
            }
        }
        else if (Txt.StartsWith("BSBYX"))
        {
             giftCount = IntParse(InputNum.Replace("BSBYX", ""));
            if (giftCount >= 1 && giftCount <= 999999)
            {
                if (HasGive_300_CoinGift)
                {
                    HintMgr.Instance.ShowToast("您已兑换过此礼包");
                    return;
                }
                else
                {
                    // Grants the same coins and skin as the first prefix, but records them under a
                    // separate flag.
                    DataMgr.Instance.CoinNum += 100;
                    DataMgr.Instance.UnlockSkin(1);

                    HintMgr.Instance.ShowToast("100金币兑换成功");
                    HintMgr.Instance.ShowToast("皮肤获取成功");
                    HasGive_300_CoinGift = true;
                    return;
                }
            }

        }
        else if (Txt.StartsWith("CSBYX"))
        {
             giftCount = IntParse(InputNum.Replace("CSBYX", ""));
            // The accepted range differs by prefix: up to 8000 here and up to 5000 for the last
            // prefix.
            if (giftCount >= 1 && giftCount <= 8000)
            {
                if (HasGive_4_HintGift)
                {
                    HintMgr.Instance.ShowToast("您已兑换过此礼包");
                    return;
                }
                else
                {
                    HintMgr.Instance.ShowToast("4个提示兑换成功");
                    HasGive_4_HintGift = true;
                    return;
                }
            }

        }
        else if (Txt.StartsWith("DSBYX"))
        {
            giftCount = IntParse(InputNum.Replace("DSBYX", ""));
            if (giftCount >= 1 && giftCount <= 5000)
            {
                if (HasGive_500_CoinGift)
                {
                    HintMgr.Instance.ShowToast("您已兑换过此礼包");
                    return;
                }
                else
                {
                    // This prefix grants 500 coins and no skin.
                    DataMgr.Instance.CoinNum += 500;
                    HintMgr.Instance.ShowToast("500金币兑换成功");
                    HasGive_500_CoinGift = true;
                    return;
                }
            }

        }
        else
        {
            // Only text that matches none of the four prefixes reaches this toast. The match is
            // case-sensitive.
            HintMgr.Instance.ShowToast("输入兑换码错误");
        }
       
    }
    /// <summary>
    /// 领取过EE礼包
    /// </summary>
    public static bool HasGive_200_CoinGift
    {
        get
        {
            // The flag is stored as the text "True" or "False" from bool.ToString, which
            // bool.Parse reads back. With no saved key, the FalseString default yields false.
            bool result = bool.Parse(PlayerPrefs.GetString("HasGive_200_CoinGift", bool.FalseString));
            return result;
        }
        set
        {
            // Writing false would make this gift claimable again.
            PlayerPrefs.SetString("HasGive_200_CoinGift", value.ToString());
            Debug.Log("HasGive_200_CoinGift");
        }
    }
    /// <summary>
    /// 领取过AA礼包
    /// </summary>
    public static bool HasGive_300_CoinGift
    {
        get
        {
            // Uses the same string round trip as the flag above, under its own key.
            bool result = bool.Parse(PlayerPrefs.GetString("HasGive_300_CoinGift", bool.FalseString));
            return result;
        }
        set
        {
            PlayerPrefs.SetString("HasGive_300_CoinGift", value.ToString());
            Debug.Log("HasGive_300_CoinGift");
        }
    }
    /// <summary>
    /// 领取过CC礼包
    /// </summary>
    public static bool HasGive_4_HintGift
    {
        get
        {
            // Uses the same string round trip under its own key.
            bool result = bool.Parse(PlayerPrefs.GetString("HasGive_4_HintGift", bool.FalseString));
            return result;
        }
        set
        {
            PlayerPrefs.SetString("HasGive_4_HintGift", value.ToString());
            Debug.Log("HasGive_4_HintGift");
        }
    }
    /// <summary>
    /// 领取过DD礼包
    /// </summary>
    public static bool HasGive_500_CoinGift
    {
        get
        {
            // Uses the same string round trip under its own key.
            bool result = bool.Parse(PlayerPrefs.GetString("HasGive_500_CoinGift", bool.FalseString));
            return result;
        }
        set
        {
            PlayerPrefs.SetString("HasGive_500_CoinGift", value.ToString());
            Debug.Log("HasGive_500_CoinGift");
        }
    }
    #endregion

}
