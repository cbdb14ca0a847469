// The meta screens, run through the example's scenes with typed commands, and the rules
// they rest on: gift codes, skill costs, gift box times and the rating prompt's day logic.
using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Most commands are built as "click " plus a path. Start is the exception: it already holds
    /// the click prefix for start-screen buttons.
    /// </summary>
    public class MetaTests
    {
        const string Start = "click Canvas/StartView(Clone)/";
        const string Set = "Canvas/SettingView(Clone)/";
        const string Skins = "Canvas/SkinView(Clone)/Skins/";
        const string Waters = "Canvas/SkinView(Clone)/Waters/";
        const string Skill = "Canvas/SkillView(Clone)/";
        const string Gift = "Canvas/GiftView/";

        static string Text(string path)
        {
            // Finds a scene object by path through CommandInterpreter.Find and returns its UI
            // Text. It is used where a check needs the exact string rather than a substring of the
            // screen dump.
            return CommandInterpreter.Find(path).GetComponent<UnityEngine.UI.Text>().text;
        }

        // Types a code into the settings panel, exchanges it and returns the screen.
        static string Redeem(string code)
        {
            // The type command fills the settings input, and the exchange click redeems it. The
            // screen is read straight away so the resulting toast is in the dump.
            Launch.Do("type " + Set + "Input " + code);
            Launch.Do("click " + Set + "ExchangeBtn");
            return Launch.Screen();
        }

        // Opens the gift box screen from level select (guide finished).
        static void OpenGifts()
        {
            Launch.Do(Start + "StartBtn");
            // BoxOpenBtn is on level select, which the start click reaches here.
            Launch.Do("click Canvas/LevelView(Clone)/BoxOpenBtn");
        }

        [Fact]
        public void SettingsTogglesMuteAndAreRememberedAtNextStart()
        {
            Launch.Game();
            Launch.Do(Start + "SettingBtn");
            Launch.Do("click " + Set + "MusicBtn");
            Launch.Do("click " + Set + "SoundBtn");
            // Both toggles read off: each button's Off child shows, and the music source's volume
            // is 0.
            Assert.True(Launch.Shown(Set + "MusicBtn/Off") && Launch.Shown(Set + "SoundBtn/Off"));
            Assert.Equal(0f, SoundManger.Instance.bgAudioSource.volume);

            // A new start with the same prefs file.
            string old = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
            Launch.Game(() => File.Copy(old, Path.Combine(Application.persistentDataPath, "PlayerPrefs.json")));
            // Both sources are already muted before the settings panel is opened again, so the
            // saved flags take effect at launch.
            Assert.Equal(0f, SoundManger.Instance.bgAudioSource.volume);
            Assert.Equal(0f, SoundManger.Instance.soundAudioSource.volume);
            Launch.Do(Start + "SettingBtn");
            Assert.True(Launch.Shown(Set + "MusicBtn/Off") && Launch.Shown(Set + "SoundBtn/Off"));
            Launch.Do("click " + Set + "MusicBtn");
            Assert.True(Launch.Shown(Set + "MusicBtn/On"));
            // Turning music back on restores the background volume to 0.6.
            Assert.Equal(0.6f, SoundManger.Instance.bgAudioSource.volume);
        }

        [Fact]
        public void GiftCodeKindsPayTheirOwnRewardAndBadCodesGetAToast()
        {
            Launch.Game();
            Launch.Do(Start + "SettingBtn");
            // ASBYX12 is shorter than the valid codes, and QQQQQ1234 has a prefix no valid code
            // uses. Each gets the same error toast and pays no coins.
            Assert.Contains("toast \"输入兑换码错误\"", Redeem("ASBYX12"));
            EngineHost.Run(2f);
            Assert.Contains("toast \"输入兑换码错误\"", Redeem("QQQQQ1234"));
            EngineHost.Run(2f);
            Assert.Equal(0, DataMgr.Instance.CoinNum);

            // A and B: 100 coins and skin 1 each; C: a toast only; D: 500 coins.
            string[] codes = { "ASBYX1000", "BSBYX2000", "CSBYX8000", "DSBYX5000" };
            string[] toasts = { "100金币兑换成功", "100金币兑换成功", "4个提示兑换成功", "500金币兑换成功" };
            // coins holds running totals: 100 after A, 200 after B, still 200 after C, and 700
            // after D adds 500.
            int[] coins = { 100, 200, 200, 700 };
            for (int i = 0; i < codes.Length; i++)
            {
                Assert.Contains("toast \"" + toasts[i] + "\"", Redeem(codes[i]));
                Assert.Equal(coins[i], DataMgr.Instance.CoinNum);
                EngineHost.Run(2f);
            }
            // Skin 1 is unlocked by the A or B code.
            Assert.True(DataMgr.Instance.IsSkinUnlock(1));
            // Each kind pays only once, whatever the number after the prefix.
            foreach (string code in new[] { "ASBYX9999", "BSBYX9999", "CSBYX7777", "DSBYX4444" })
            {
                Assert.Contains("toast \"您已兑换过此礼包\"", Redeem(code));
                EngineHost.Run(2f);
            }
            // The repeats pay nothing, so the total stays at 700.
            Assert.Equal(700, DataMgr.Instance.CoinNum);
        }

        [Fact]
        public void SkinShopBuysWithCoinsUnlocksWithChipsAndAdsAndChooses()
        {
            Launch.Game(() =>
            {
                PlayerPrefs.SetInt("CoinNum", 300);
                PlayerPrefs.SetInt("SkinChip", 2);
            });
            Launch.Do(Start + "SkinShopBtn");
            // At first the default skin shows as in use.
            Assert.True(Launch.Shown(Skins + "InUse"));
            Launch.Do("click " + Skins + "RightBtn");
            // Skin 1 costs 300, exactly the coins set, so buying it leaves 0 and marks it in use.
            Assert.Equal("300", Text(Skins + "BuyBtn/Price"));
            Launch.Do("click " + Skins + "BuyBtn");
            Assert.Equal(0, DataMgr.Instance.CoinNum);
            Assert.True(DataMgr.Instance.IsSkinUnlock(1) && Launch.Shown(Skins + "InUse"));

            // Skin 2 costs 500: too few coins opens the gold panel.
            Launch.Do("click " + Skins + "RightBtn");
            Launch.Do("click " + Skins + "BuyBtn");
            Assert.True(Launch.Shown("Canvas/GoldView(Clone)"));
            Launch.Do("click Canvas/GoldView(Clone)/CloseBtn");

            // Two chips and one ad make the three skin 2 needs.
            Launch.Do("click " + Skins + "ChipBtn");
            Launch.Do("click " + Skins + "ChipBtn");
            Assert.Equal("(2/3)", Text(Skins + "AdBtn/Num"));
            // One ad completes 3 of 3, which unlocks skin 2 and selects it with no chips left.
            Launch.Do("click " + Skins + "AdBtn");
            Assert.True(DataMgr.Instance.IsSkinUnlock(2) && Launch.Shown(Skins + "InUse"));
            Assert.Equal(0, DataMgr.Instance.SkinChip);
            Assert.Equal(2, DataMgr.Instance.SkinViewSkinIndex);

            // Left goes back to skin 1, already owned, and Choose selects it without buying.
            Launch.Do("click " + Skins + "LeftBtn");
            Launch.Do("click " + Skins + "ChooseBtn");
            Assert.Equal(1, DataMgr.Instance.SkinViewSkinIndex);

            // With no chips left (the chip button shows when ads are off) a chip adds nothing.
            Launch.Do("click " + Skins + "RightBtn");
            Launch.Do("click " + Skins + "RightBtn");
            ((SkinView)UIManager.Instance.GetPanel(PanelType.SkinView)).UseSkinChip();
            Assert.Contains("toast \"碎片不足\"", Launch.Screen());
            Assert.Equal(0, DataMgr.Instance.SkinChip);
            Assert.Equal("(0/4)", Text(Skins + "ChipBtn/Num"));
        }

        [Fact]
        public void WaterSkinUnlocksByAdsAndChangesTheWaterTexture()
        {
            Launch.Game();
            Launch.Do(Start + "SkinShopBtn");
            Launch.Do("click Canvas/SkinView(Clone)/WaterTab");
            // The water tab hides the skins list and shows the waters list.
            Assert.False(Launch.Shown(Skins));
            Assert.True(Launch.Shown(Waters + "InUse"));
            Launch.Do("click " + Waters + "RightBtn");
            Assert.Equal("(0/2)", Text(Waters + "AdBtn/Num"));
            // The command's own output is joined to the screen dump, so the toast is found in
            // either.
            Assert.Contains("toast \"碎片不足\"", Launch.Do("click " + Waters + "ChipBtn") + "\n" + Launch.Screen());
            Launch.Do("click " + Waters + "AdBtn");
            // Water 1 needs two ads, and each ad adds one.
            Assert.Equal("(1/2)", Text(Waters + "AdBtn/Num"));
            Launch.Do("click " + Waters + "AdBtn");
            // The second ad unlocks and selects water 1, and the Water2D texture switches to
            // Water1.
            Assert.True(DataMgr.Instance.IsWaterUnlock(1) && Launch.Shown(Waters + "InUse"));
            Assert.Equal(1, DataMgr.Instance.WaterSkinViewSkinIndex);
            Assert.Equal("Water1", GameManager.Instance.Water2D.mainTexture.name);
        }

        [Fact]
        public void SkillGuideGrantsStarterKitAndUpgradeSpendsChipsAndCoins()
        {
            Launch.Game(() => PlayerPrefs.SetInt("HasGuide", 3));
            Launch.Do(Start + "SkillBtn");
            // Opening the skill panel at guide step 3 grants the starter kit: 4 of 4 shield chips
            // and 150 coins.
            Assert.Equal("4/4", Text(Skill + "ShieldChip"));
            Assert.Equal(150, DataMgr.Instance.CoinNum);
            Assert.True(Launch.Shown(Skill + "Guide"));
            // Opened again before the upgrade, it grants nothing more.
            Launch.Do("click " + Skill + "CloseBtn");
            Launch.Do(Start + "SkillBtn");
            Assert.Equal(150, DataMgr.Instance.CoinNum);
            Assert.Equal(4, DataMgr.Instance.HpChip);
            Assert.True(Launch.Shown(Skill + "Guide"));
            // The shield upgrade spends all 4 chips and all 150 coins, raises ShieldMaxNum to 1,
            // shows Guide1 and moves the guide on to 4.
            Launch.Do("click " + Skill + "ShieldBtn");
            Assert.Equal(1, DataMgr.Instance.ShieldMaxNum);
            Assert.Equal(0, DataMgr.Instance.ShieldChip);
            Assert.Equal(0, DataMgr.Instance.CoinNum);
            Assert.True(Launch.Shown(Skill + "Guide1"));
            Assert.Equal(4, DataMgr.Instance.GetGuide());

            // Chips but no coins left for HP.
            Launch.Do("click " + Skill + "HpBtn");
            Assert.True(Launch.Shown("Canvas/Gold2View(Clone)"));
            // HpChip is still 4 but no coins are left, so the hp upgrade is refused.
            Assert.Equal(0, DataMgr.Instance.HpMaxNum);
        }

        [Fact]
        public void SkillCostGrowsWithLevelAndStopsAtTwenty()
        {
            Launch.Game(() =>
            {
                PlayerPrefs.SetInt("HasGuide", 5);
                PlayerPrefs.SetInt("CoinNum", 2000);
                PlayerPrefs.SetInt("ShieldUpperLimit", 3);
                PlayerPrefs.SetInt("ShieldChip", 4);
                PlayerPrefs.SetInt("HpUpperLimit", 20);
                PlayerPrefs.SetInt("HpChip", 4);
                PlayerPrefs.SetInt("SpeedChip", 3);
            });
            Launch.Do(Start + "SkillBtn");
            // The asserted shield prices fit 150 plus 50 per level: 150 at level 0 in the guide
            // fact, 300 at 3 and 350 at 4. HpUpperLimit 20 is the cap, so the hp button is
            // disabled and reads MAX.
            Assert.Equal("300", Text(Skill + "ShieldGold"));
            Assert.Contains(Skill + "HpBtn [button off] \"MAX\"", Launch.Screen());
            Launch.Do("click " + Skill + "ShieldBtn");
            // 2000 − 300 = 1700, and the shield goes from level 3 to 4.
            Assert.Equal(1700, DataMgr.Instance.CoinNum);
            Assert.Equal(4, DataMgr.Instance.ShieldMaxNum);
            Assert.Equal("350", Text(Skill + "ShieldGold"));

            // Three chips are too few whatever the coins.
            Launch.Do("click " + Skill + "SpeedBtn");
            Assert.True(Launch.Shown("Canvas/Gold2View(Clone)"));
            Assert.Equal(0, DataMgr.Instance.SpeedMaxNum);

            // Level 4 costs 350: one coin short is refused, the exact sum is taken.
            foreach (int coins in new[] { 349, 350 })
            {
                // Each pass refills the chips, sets the coins and reopens the skill panel so it
                // shows the new values. Each pass also closes a Gold2View: first the one the speed
                // attempt opened, then the one the 349-coin refusal opened.
                DataMgr.Instance.ShieldChip = 4;
                DataMgr.Instance.CoinNum = coins;
                Launch.Do("click " + Skill + "CloseBtn");
                Launch.Do("click Canvas/Gold2View(Clone)/CloseBtn");
                Launch.Do(Start + "SkillBtn");
                Launch.Do("click " + Skill + "ShieldBtn");
            }
            // Only the 350-coin try upgrades: shield 4 becomes 5, and 350 coins become 0.
            Assert.Equal(5, DataMgr.Instance.ShieldMaxNum);
            Assert.Equal(0, DataMgr.Instance.CoinNum);
        }

        [Fact]
        public void FreeGoldAdPays450AndTheCounterCountsUp()
        {
            Launch.Game();
            Launch.Do(Start + "GoldAddBtn");
            // ShowMoney is hidden at first and shows after about a second.
            Assert.False(Launch.Shown("Canvas/GoldView(Clone)/ShowMoney"));
            Launch.Do("wait 1.1");
            Assert.True(Launch.Shown("Canvas/GoldView(Clone)/ShowMoney"));
            Launch.Do("click Canvas/GoldView(Clone)/AdBtn");
            Assert.Equal(450, DataMgr.Instance.CoinNum);
            // The ad credits CoinNum at once, while the on-screen counter animates with Coin
            // clones and lags behind.
            Assert.Contains("Canvas/Coins/Coin(Clone)", Launch.Screen());
            Assert.NotEqual("450", Text("Canvas/CoinShow/ValueText"));
            Launch.Do("wait 3");
            Assert.Equal("450", Text("Canvas/CoinShow/ValueText"));
        }

        [Fact]
        public void GiftBoxesOpenRipeForFreeEmptyByAdOrForDiamondsAndPayWhatTheyShow()
        {
            Launch.Game(() =>
            {
                PlayerPrefs.SetInt("HasGuide", 5);
                // hasbox0 2 puts a Lv2 box in slot 0, shown as Box1. BoxGrid0, five seconds in the
                // past, makes it ready to open.
                PlayerPrefs.SetInt("hasbox0", 2);
                PlayerPrefs.SetString("BoxGrid0", DateTime.Now.AddSeconds(-5).Ticks.ToString());
            });
            OpenGifts();
            Launch.Do("wait 1.1");
            Assert.True(Launch.Shown(Gift + "Boxes/Box1/OpenText"));
            Launch.Do("click " + Gift + "Boxes/Box1/OpenBtn");
            // Three seconds let the opening finish before the rewards are checked.
            Launch.Do("wait 3");
            // A Lv2 box: 70-89 coins, 9-11 diamonds; the slot is free again.
            Assert.InRange(DataMgr.Instance.CoinNum, 70, 89);
            Assert.Equal("+" + DataMgr.Instance.CoinNum, Text(Gift + "RewardView/Gold/Text"));
            Assert.InRange(DataMgr.Instance.DiamondNum, 9, 11);
            // The slot empties to BoxTag.n, and its time label switches to the empty-slot text.
            Assert.Equal((int)BoxTag.n, GiftManager._Instance.Boxs[0].HasBox());
            Assert.Equal("免费", Text(Gift + "Boxes/Box1/TimeText"));
            Launch.Do("click " + Gift + "RewardView/CloseBtn");

            // The free slot plays an ad for the same reward.
            int coins = DataMgr.Instance.CoinNum;
            Assert.Contains("toast \"免费宝箱\"", Launch.Do("click " + Gift + "Boxes/Box2/OpenBtn") + "\n" + Launch.Screen());
            Launch.Do("wait 3");
            Assert.InRange(DataMgr.Instance.CoinNum - coins, 70, 89);
            Launch.Do("click " + Gift + "RewardView/CloseBtn");

            // A Lv1 box that rolls no map chips (seed 3) shows and pays none after one that did.
            int maps = DataMgr.Instance.MapChip;
            // AddBoxGift(1) puts a Lv1 box where Box1 shows it, and 100 diamonds cover its
            // open-now cost. The seed is set just before the click.
            GiftManager._Instance.AddBoxGift(1);
            DataMgr.Instance.DiamondNum = 100;
            UnityEngine.Random.InitState(3);
            Launch.Do("click " + Gift + "Boxes/Box1/DiaBtn");
            Launch.Do("wait 3");
            Assert.False(Launch.Shown(Gift + "RewardView/MapChip"));
            Assert.Equal(maps, DataMgr.Instance.MapChip);
        }

        [Fact]
        public void GiftBoxTimesAndDiamondCosts()
        {
            Launch.Game(() =>
            {
                PlayerPrefs.SetInt("HasGuide", 5);
                PlayerPrefs.SetInt("DiamondNum", 10);
            });
            OpenGifts();
            // The box times are 1, 2 and 3 minutes, and the diamond costs are 7, 13 and 19.
            string[] times = { "01:00", "02:00", "03:00" }, dia = { "-7", "-13", "-19" };
            for (int i = 0; i < 3; i++)
            {
                GiftManager._Instance.AddBoxGift(i + 1);
                Assert.Equal(times[i], Text(Gift + "Boxes/Box" + (i + 1) + "/TimeText"));
                Assert.Equal(dia[i], Text(Gift + "Boxes/Box" + (i + 1) + "/DiaBtn/Need"));
            }
            // The Lv3 box holds its slot.
            Assert.False(GiftManager._Instance.HaveNullBox());

            // Adding to a running box extends it; the cost follows the time left.
            GiftManager._Instance.Boxs[0].AddGift(BoxTag.Lv1);
            double left = (new DateTime(long.Parse(PlayerPrefs.GetString("BoxGrid0"))) - DateTime.Now).TotalSeconds;
            Assert.InRange(left, 115, 120);
            Launch.Do("wait 1.1");
            // A full 120 s box cost 13, while about 119 s left costs 12, so the price falls as the
            // time runs down.
            Assert.Equal("-12", Text(Gift + "Boxes/Box1/DiaBtn/Need"));

            // With 10 diamonds the 12-diamond cost is refused: a toast, nothing spent, and the box
            // is still Lv1. With exactly 12 diamonds the box opens and leaves 0.
            Assert.Contains("toast \"钻石不足\"", Launch.Do("click " + Gift + "Boxes/Box1/DiaBtn") + "\n" + Launch.Screen());
            Assert.Equal(10, DataMgr.Instance.DiamondNum);
            Assert.Equal(1, GiftManager._Instance.Boxs[0].HasBox());
            DataMgr.Instance.DiamondNum = 12;
            Launch.Do("click " + Gift + "Boxes/Box1/DiaBtn");
            Assert.Equal(0, DataMgr.Instance.DiamondNum);
            Assert.Equal((int)BoxTag.n, GiftManager._Instance.Boxs[0].HasBox());

            // The guide's 20 diamonds come once, however often the screen opens.
            Launch.Game(() => PlayerPrefs.SetInt("HasGuide", 1));
            OpenGifts();
            Launch.Do("click " + Gift + "BackBtn");
            Launch.Do("click Canvas/LevelView(Clone)/BoxOpenBtn");
            // Leaving with Back and reopening from level select adds no second grant.
            Assert.Equal(20, DataMgr.Instance.DiamondNum);
        }

        [Fact]
        public void EnergyAdAddsThirtyMinutesOfUnlimitedEnergy()
        {
            Launch.Game();
            Launch.Do(Start + "EnergyAddBtn");
            Launch.Do("wait 1.1");
            // Before any ad the timer reads 00:00:00 and energy is not unlimited.
            Assert.Equal("00:00:00", Text("Canvas/EnergyView(Clone)/Time"));
            Assert.False(gamecontroller._Instance.IsEneryInfinity);
            Launch.Do("click Canvas/EnergyView(Clone)/AdBtn");
            Assert.True(gamecontroller._Instance.IsEneryInfinity);
            Launch.Do("click Canvas/EnergyView(Clone)/AdBtn");
            // The panel's timer shows the time left each second.
            Launch.Do("wait 1");
            // The second ad, clicked while already unlimited, stacks another 30 minutes. One
            // second later the timer reads 59:59, that is, 60 minutes less one second.
            Assert.Equal("59:59", Text("Canvas/EnergyView(Clone)/Time"));
        }

        // The prompt's panel, hidden, then whether EnableCommentPanel shows it.
        static bool Asks()
        {
            // OnExit hides the panel first, so if it is visible afterwards only this
            // EnableCommentPanel call can have shown it.
            BasePanel panel = UIManager.Instance.GetPanel(PanelType.HaopingView);
            panel.OnExit();
            OtherManager.Instance.EnableCommentPanel();
            return panel.gameObject.activeSelf;
        }

        static bool AsksAfter(int years, int months, int days)
        {
            DateTime now = DateTime.Now;
            // Writes CommentTime as year,month,day with the given amounts taken off the matching
            // parts of today, then checks.
            PlayerPrefs.SetString("CommentTime", (now.Year - years) + "," + (now.Month - months) + "," + (now.Day - days));
            return Asks();
        }

        [Fact]
        public void RatingPromptOnALaterDayPays100Coins()
        {
            // TodayIsComment 1 and shield: false let the day rules decide, and the stored day one
            // day back asks.
            Launch.Game(() => PlayerPrefs.SetInt("TodayIsComment", 1), shield: false);
            Assert.True(AsksAfter(0, 0, 1));
            // Rating pays 100 coins, closes the panel, shows a toast and sets GameHasComment to 1.
            Launch.Do("click Canvas/HaopingView(Clone)/RateBtn");
            Assert.Equal(100, DataMgr.Instance.CoinNum);
            Assert.False(Launch.Shown("Canvas/HaopingView(Clone)"));
            Assert.Contains("toast \"恭喜获得100金币\"", Launch.Screen());
            Assert.Equal(1, PlayerPrefs.GetInt("GameHasComment"));
        }

        [Fact]
        public void RatingPromptDayRules()
        {
            Launch.Game(shield: true);
            // With shield true the prompt does not show, and TodayIsComment reads 0.
            Assert.False(Asks());
            Assert.Equal(0, PlayerPrefs.GetInt("TodayIsComment"));

            // Clearing VELMENEX.CFG.Api._shield lets the day rules apply from here on.
            VELMENEX.CFG.Api._shield = false;
            DateTime now = DateTime.Now;
            // The first check only stores today.
            Assert.False(Asks());
            // Month and day are stored as plain integers, without leading zeros.
            Assert.Equal(now.Year + "," + now.Month + "," + now.Day, PlayerPrefs.GetString("CommentTime"));
            // A second check on the same stored day still does not ask.
            Assert.False(Asks());
            // A day one year, one month or one day earlier asks, and the same day does not. Once
            // GameHasComment is 1, even a year-old day does not ask.
            Assert.True(AsksAfter(1, 0, 0));
            Assert.True(AsksAfter(0, 1, 0));
            Assert.True(AsksAfter(0, 0, 1));
            Assert.False(AsksAfter(0, 0, 0));
            PlayerPrefs.SetInt("GameHasComment", 1);
            Assert.False(AsksAfter(1, 0, 0));
        }
    }
}
