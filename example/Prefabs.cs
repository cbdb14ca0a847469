// The prefabs in Resources: one panel per PanelType, the level, the fish, the chest, the toast and
// the placeholder sprites and clips, built under EngineHost.PrefabRoot as the editor would.
using System.Collections.Generic;
using LeoLuz.PlugAndPlayJoystick;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds each prefab under EngineHost.PrefabRoot and registers it by name with
    /// EngineHost.RegisterResource. A second Register call would build everything again, which is
    /// why GameSetup.Register guards it with a flag.
    /// </summary>
    internal static class Prefabs
    {
        // Assets the scenes use too.
        public static GameObject Toast, Coin;
        /// <summary>
        /// Filled by Assets and kept in static fields so the scenes can use the same objects.
        /// </summary>
        public static Sprite[] BoxSprites;
        public static Texture[] WaterTex;
        public static AudioClip[] Music, Sounds;
        public static AudioClip CoinSound;

        /// <summary>
        /// Number of player skins. The skin shop has SkinCount + 1 pages, the extra one last.
        /// </summary>
        public const int SkinCount = 6;

        static Transform Root
        {
            get { return EngineHost.PrefabRoot; }
        }

        public static void Register()
        {
            // Each builder below makes its objects under Root and registers what it needs. Only
            // Assets fills the shared static fields.
            Assets();
            StartView();
            LevelView();
            TaskView();
            GameView();
            EndView();
            End2View();
            RelaseView();
            SettingView();
            SkinView();
            GoldView("GoldView");
            GoldView("Gold2View");
            SkillView();
            EnergyView();
            HaopingView();
            Level();
            // Arguments are type, length, AddLength, speed, ID, mark colour and an optional scale.
            // A Carp of length 6, for example, gets scale 6 × 0.3 / 4.96 ≈ 0.363.
            Fish<Shrimp>(FishType.Shrimp, 3, 1, 1.5f, 1, Color.green);
            Fish<Carp>(FishType.Carp, 6, 1.5f, 2, 6, Color.green);
            Fish<Tynny>(FishType.Tynny, 10, 2, 2.5f, 10, Color.yellow);
            Fish<shuimu>(FishType.shuimu, 14, 2.5f, 1, 14, Color.yellow);
            Fish<Carb>(FishType.Carb, 8, 2, 1, 8, Color.green);
            Fish<Bird>(FishType.Bird, 20, 3, 3, 20, Color.red);
            Fish<StarFish>(FishType.StarFish, 4, 1, 0, 3, Color.green);
            // Boom gets an explicit scale of 0.5 instead of the length-based 50 × 0.3 / 4.96 ≈
            // 3.02.
            Fish<Boom>(FishType.Boom, 50, 0, 0, 30, Color.red, 0.5f);
            Chip();
        }

        static void Assets()
        {
            // One sprite per FishType name, registered as "Sprites/<name>".
            foreach (string kind in System.Enum.GetNames(typeof(FishType)))
            {
                EngineHost.RegisterResource("Sprites/" + kind, B.Sprite(kind));
            }
            // Box art: index 1..3 the box tiers, 3 also the empty slot (as GiftBox reads it).
            BoxSprites = B.Array(4, i => B.Sprite("Box" + i));
            // Registered as "Sprites/Box0" to "Sprites/Box3", and also kept in BoxSprites for
            // direct use.
            for (int i = 0; i < 4; i++)
            {
                EngineHost.RegisterResource("Sprites/Box" + i, BoxSprites[i]);
            }
            // Five water textures. They are reachable only through WaterTex, not registered as
            // resources.
            WaterTex = B.Array<Texture>(5, i => new Texture2D(4, 4) { name = "Water" + i });
            string[] music = { "loop", "bg1", "bg2", "bg3", "bg4", "bg5" };
            string[] sounds = { "splash11", "splashout1", "eat", "hurt", "click", "water1", "water2", "water3", "water4", "win" };
            // Music clips last 2 s and sound effects the default 0.5 s. All are registered below
            // as "Audio/<clip name>".
            Music = B.Array(music.Length, i => B.Clip(music[i], 2f));
            Sounds = B.Array(sounds.Length, i => B.Clip(sounds[i]));
            CoinSound = B.Clip("coin", 0.2f);
            foreach (AudioClip c in Music)
            {
                EngineHost.RegisterResource("Audio/" + c.name, c);
            }
            foreach (AudioClip c in Sounds)
            {
                EngineHost.RegisterResource("Audio/" + c.name, c);
            }
            // The coin clip is 0.2 s long and is registered separately from the two arrays.
            EngineHost.RegisterResource("Audio/coin", CoinSound);

            // The toast HintMgr clones, and the coin EffectMgr flies.
            Toast = B.Rt("Toast", Root, 600, 100).gameObject;
            // The toast is 600 x 100 with a blank image and a "Text" label child.
            Toast.AddComponent<Image>().sprite = B.Blank;
            B.Label(Toast.transform, "Text");
            // The coin is a plain 100 x 100 image under the prefab root.
            Coin = B.Img(Root, "Coin").gameObject;
        }

        // A full-screen panel prefab registered under its PanelType name.
        static T Panel<T>(string name) where T : Component
        {
            // Each panel fills a 1080 x 1920 screen and has a blank background image.
            RectTransform rt = B.Rt(name, Root, 1080, 1920);
            rt.gameObject.AddComponent<Image>().sprite = B.Blank;
            T panel = rt.gameObject.AddComponent<T>();
            // The panel's root object is registered under the given name, for example "StartView".
            // The component is returned so the caller can fill its fields.
            EngineHost.RegisterResource(name, rt.gameObject);
            return panel;
        }

        static void StartView()
        {
            StartView v = Panel<StartView>("StartView");
            Transform t = v.transform;
            // The StartView fields point at children of the panel itself.
            v.GoldText = B.Label(t, "GoldText", "0");
            v.GlodValue = B.Label(t, "GlodValue", "0");
            v.EnergyText = B.Label(t, "EnergyText", "30/30");
            v.timeText = B.Label(t, "EnergyTime", "00:00");
            v.StartBtn = B.Btn(t, "StartBtn", "开始游戏");
            v.SkinShopBtn = B.Btn(t, "SkinShopBtn", "皮肤");
            // A dot on the skin button while there are skin chips to spend.
            v.SkinShopBtn.gameObject.AddComponent<SkinChipTip>().a = B.Img(v.SkinShopBtn.transform, "ChipDot", false).gameObject;
            v.SettingBtn = B.Btn(t, "SettingBtn", "设置");
            v.GlodAddBtn = B.Btn(t, "GoldAddBtn", "+金币");
            v.SkillBtn = B.Btn(t, "SkillBtn", "技能");
            // Only the energy button is wired here, to AddEnergy on the view. The other buttons
            // get no listener in this builder.
            v.addBtn = B.Btn(t, "EnergyAddBtn", "+体力", v, "AddEnergy");
            // Both guides start hidden, since B.Hint creates inactive labels.
            v.Guide = B.Hint(t, "Guide", "点这里升级技能");
            v.Guide1 = B.Hint(t, "Guide1", "点这里开始游戏");
            // An empty inactive child.
            v.Gameo = B.Go("Gameo", t, false);
        }

        static void LevelView()
        {
            LevelView v = Panel<LevelView>("LevelView");
            Transform t = v.transform;
            v.GoldText = B.Label(t, "GoldText", "0");
            v.BackBtn = B.Btn(t, "BackBtn", "返回");
            // Its first child shows while no box is ripe, the second when one is.
            v.BoxOpenBtn = B.Btn(t, "BoxOpenBtn");
            // Btn got no label, so "Waiting" is the button's first child (shown) and "Ripe" its
            // second (hidden).
            B.Img(v.BoxOpenBtn.transform, "Waiting");
            B.Img(v.BoxOpenBtn.transform, "Ripe", false);
            v.BoxGuide = B.Hint(t, "BoxGuide", "打开宝箱");
            // A 1000 x 1400 box that holds the twenty level buttons.
            Transform levels = B.Rt("Levels", t, 1000, 1400);
            // Button LevelN opens level N-1 (the data's index).
            v.Level = B.Array(20, i => B.Btn(levels, "Level" + (i + 1), (i + 1).ToString(), v, "StartBtnClick", i.ToString()));

            // The skin offer starts hidden, and its go and skinChangePanel fields both point at
            // its own object.
            SkinChange sc = B.Ui<SkinChange>(t, "SkinChange", false);
            sc.go = sc.skinChangePanel = sc.gameObject;
            Transform root = B.Rt("Root", sc.transform, 800, 1000);
            sc.panelRoot = root.gameObject;
            // One hidden image per skin index, 0 to SkinCount - 1.
            sc.skins = B.Array(SkinCount, i => B.Img(root, "Skin" + i, false).gameObject);
            sc.ADNum = B.Label(root, "ADNum", "(0/5)");
            B.Btn(root, "UseBtn", "免费试用", sc, "UseSkin");
            // The skip button starts hidden and is wired to JumpBtnClick.
            sc.JumpBtn = B.Btn(root, "JumpBtn", "跳过", sc, "JumpBtnClick", null, false).gameObject;
            v.skin = sc;

            // The HP offer follows the same layout as the skin offer: a hidden view, a "Root"
            // panel and a skip button that starts hidden.
            HpView hp = B.Ui<HpView>(t, "HpView", false);
            hp.go = hp.gameObject;
            root = B.Rt("Root", hp.transform, 800, 1000);
            hp.panelRoot = root.gameObject;
            B.Label(root, "Text", "双倍血量");
            B.Btn(root, "UseBtn", "看视频", hp, "UseSkin");
            hp.JumpBtn = B.Btn(root, "JumpBtn", "跳过", hp, "JumpBtnClick", null, false).gameObject;
            v.Hp = hp;

            // The speed offer uses the same layout again.
            SpeedView sp = B.Ui<SpeedView>(t, "SpeedView", false);
            sp.go = sp.gameObject;
            root = B.Rt("Root", sp.transform, 800, 1000);
            sp.panelRoot = root.gameObject;
            B.Label(root, "Text", "无限加速");
            Button use = B.Btn(root, "UseBtn", "使用", sp, "UseSkin");
            // A hidden "Video" icon under the use button.
            sp.Video = B.Img(use.transform, "Video", false).gameObject;
            sp.JumpBtn = B.Btn(root, "JumpBtn", "跳过", sp, "JumpBtnClick", null, false).gameObject;
            v.Speed = sp;

            GoalPanel g = B.Ui<GoalPanel>(t, "GoalPanel", false);
            g.levelText = B.Label(g.transform, "LevelText");
            g.bestTimeText = B.Label(g.transform, "BestTime");
            // Three goal-time labels and three stars that start hidden, numbered 1 to 3.
            g.goalTimeTexts = B.Array(3, i => B.Label(g.transform, "GoalTime" + (i + 1)));
            g.stars = B.Array(3, i => B.Img(g.transform, "Star" + (i + 1), false).transform);
            B.Btn(g.transform, "StartBtn", "开始", g, "StartBtnClick");
            B.Btn(g.transform, "CloseBtn", "关闭", g, "ClosePanel");
            v.goalPanel = g;
        }

        static void TaskView()
        {
            TaskView v = Panel<TaskView>("TaskView");
            // Three task slots side by side at x = -350, 0 and 350 (-350 + 350 × i).
            v.taskCenters = new Transform[3];
            v.taskPanels = new TaskPanel[3];
            for (int i = 0; i < 3; i++)
            {
                RectTransform c = B.Rt("Task" + (i + 1), v.transform, 300, 400, -350 + 350 * i);
                TaskPanel p = c.gameObject.AddComponent<TaskPanel>();
                p.targetImage = B.Img(c, "Icon");
                p.taskInfoText = B.Label(c, "Info");
                p.taskRewardText = B.Label(c, "Reward");
                v.taskCenters[i] = c;
                v.taskPanels[i] = p;
            }
            // The start button calls StartGame on the view.
            B.Btn(v.transform, "StartBtn", "开始挑战", v, "StartGame");
        }

        static void GameView()
        {
            GameView v = Panel<GameView>("GameView");
            Transform t = v.transform;
            // The progress image starts at fill 0, so the screen dump shows fill=0 at the
            // beginning.
            v.progress = B.Img(t, "Progress", true, 0f);
            v.curLengthText = B.Label(t, "Length");
            v.timeText = B.Label(t, "Time", "0:00.00");
            // Both sliders start at value 1, the B.Bar default.
            v.HpSlider = B.Bar(t, "HpSlider");
            v.ShieldSlider = B.Bar(t, "ShieldSlider");
            B.Btn(t, "PauseBtn", "暂停", v, "PauseBtnClick");

            GameTask task = B.Ui<GameTask>(t, "GameTask");
            // Three slot containers. The parallel arrays below give each slot an icon, a "0/0"
            // count and a hidden "Done" marker, all at the slot's index.
            Transform[] slots = B.Array(3, i => (Transform)B.Rt("Task" + (i + 1), task.transform));
            task.images = B.Array(3, i => B.Img(slots[i], "Icon"));
            task.texts = B.Array(3, i => B.Label(slots[i], "Count", "0/0"));
            task.getSprites = B.Array(3, i => B.Img(slots[i], "Done", false).gameObject);

            // The target marker: an arrow at the player and a frame on the fish.
            v.targetArrow = B.Rt("TargetArrow", t, 100, 100, 0, 0, false);
            // The arrow's image is a child of the hidden TargetArrow. The frame is a separate
            // image under the panel that also starts hidden.
            v.arrowSprite = B.Img(v.targetArrow, "Sprite");
            v.frameSprite = B.Img(t, "TargetFrame", false);
            v.targetFrame = v.frameSprite.rectTransform;

            // The drag stick (a ScrollRect): its content is the knob, 100 px at most from the centre.
            JoyStick js = B.Ui<JoyStick>(t, "JoyStick");
            ((RectTransform)js.transform).sizeDelta = new Vector2(300, 300);
            // The knob is a default 100 x 100 image centred in the 300 x 300 stick.
            js.content = B.Img(js.transform, "Content").rectTransform;
            v.joyStick = js.gameObject;

            // Both warnings are hidden labels.
            v.Baozang = B.Hint(t, "Baozang", "发现宝箱！");
            v.Warring = B.Hint(t, "Warring", "危险！");
            foreach (GameObject g in new[] { v.Baozang, v.Warring })
            {
                g.AddComponent<GameobjectClose>();
                // With whenBool empty, ClipEvent starts counting when the object is enabled and
                // sends "Close" after its length, which defaults to 1 s.
                g.AddComponent<ClipEvent>().message = "Close";
            }

            // The pause view exists from the start, with its two buttons under "Root".
            PauseView pause = B.Ui<PauseView>(t, "Pause");
            Transform root = B.Rt("Root", pause.transform, 800, 800);
            pause.panelRoot = root.gameObject;
            B.Btn(root, "ContinueBtn", "继续", pause, "ContinueBtnClick");
            B.Btn(root, "HomeBtn", "主页", pause, "HomeBtnClick");
            v.pause = pause;

            // A hidden full-screen guide. Its JumpGame button gets no listener in this builder.
            v.Guide = B.Rt("Guide", t, 1080, 1920, 0, 0, false).gameObject;
            B.Label(v.Guide.transform, "Text", "拖动摇杆控制小鱼，吃掉比自己小的鱼");
            v.JumpGame = B.Btn(v.Guide.transform, "JumpGame", "跳过");
        }

        static void EndView()
        {
            EndView v = Panel<EndView>("EndView");
            Transform t = v.transform;
            v.curTimeText = B.Label(t, "Time");
            v.eatNumText = B.Label(t, "EatNum");
            v.rewardNumText = B.Label(t, "Reward");
            v.GlodNum = B.Label(t, "GoldText");
            // A 100 x 100 holder for three stars that start hidden.
            Transform stars = B.Rt("Stars", t);
            v.stars = B.Array(3, i => B.Img(stars, "Star" + (i + 1), false).gameObject);
            v.BackBtn = B.Btn(t, "BackBtn", "领取", v, "BackBtnClick").gameObject;
            // ADController is a container whose only content is the wired ad button.
            v.ADController = B.Rt("ADController", t).gameObject;
            B.Btn(v.ADController.transform, "WatchAdBtn", "三倍领取", v, "WatchAdBtnClick");
        }

        static void End2View()
        {
            End2View v = Panel<End2View>("End2View");
            Transform t = v.transform;
            v.GlodValueText = B.Label(t, "GoldText");
            v.GlodText = B.Label(t, "Gold");
            v.DiamondText = B.Label(t, "Diamond");
            v.FishText = B.Label(t, "FishChip");
            v.SkillChipText = B.Label(t, "SkillChip");
            B.Btn(t, "GetBtn", "领取", v, "GetReward");
        }

        static void RelaseView()
        {
            RelaseView v = Panel<RelaseView>("RelaseView");
            // The countdown part starts shown with "5", and the fail part starts hidden.
            v.TimeOut = B.Rt("TimeOut", v.transform).gameObject;
            v.Timetext = B.Label(v.TimeOut.transform, "Time", "5");
            B.Btn(v.TimeOut.transform, "ADBtn", "看视频复活", v, "ADButton");
            v.FailGame = B.Rt("FailGame", v.transform, 100, 100, 0, 0, false).gameObject;
            B.Label(v.FailGame.transform, "Text", "挑战失败");
            B.Btn(v.FailGame.transform, "CloseBtn", "返回", v, "Close");
        }

        static void SettingView()
        {
            SettingView v = Panel<SettingView>("SettingView");
            Transform t = v.transform;
            // For music and for sound, index 0 is the shown "On" marker and index 1 the hidden
            // "Off" marker.
            v.MusicChangeBtn = B.Btn(t, "MusicBtn", "音乐");
            v.musicDot = new[] { B.Img(v.MusicChangeBtn.transform, "On").gameObject, B.Img(v.MusicChangeBtn.transform, "Off", false).gameObject };
            v.MusicTexChangeBtn = B.Btn(t, "SoundBtn", "音效");
            v.soundDot = new[] { B.Img(v.MusicTexChangeBtn.transform, "On").gameObject, B.Img(v.MusicTexChangeBtn.transform, "Off", false).gameObject };
            // The screen dump prints this field's text as input=, and the type command reaches it
            // by its path.
            v.Input = B.Ui<InputField>(t, "Input");
            v.GetRewwardBtn = B.Btn(t, "ExchangeBtn", "兑换");
            v.ClosePanelBtn = B.Btn(t, "CloseBtn", "关闭");
        }

        // A paged scroll view: a ScrollRect and its PageView on one object, one page per entry.
        static PageView Pages(Transform parent, int count, out GameObject[] pages)
        {
            // The view is 600 x 600. The content is 600 × count wide, and its centre sits at 300 ×
            // (count - 1), which puts its left edge on the view's left edge, so page 0 shows
            // first.
            RectTransform view = B.Rt("Pages", parent, 600, 600);
            ScrollRect sr = view.gameObject.AddComponent<ScrollRect>();
            // Scrolls horizontally only.
            sr.vertical = false;
            sr.content = B.Rt("Content", view, 600 * count, 600, 300 * (count - 1));
            PageView pv = view.gameObject.AddComponent<PageView>();
            // The PageView gets the ScrollRect on the same object and the page count.
            pv.rect = sr;
            pv.pageCount = count;
            GameObject[] made = new GameObject[count];
            for (int i = 0; i < count; i++)
            {
                // Page i sits at -300 × (count - 1) + 600 × i from the content centre. With 7
                // pages, page 0 sits at -1800 and spans -2100 to -1500.
                made[i] = B.Rt("Page" + i, sr.content, 600, 600, -300 * (count - 1) + 600 * i).gameObject;
            }
            pages = made;
            return pv;
        }

        static void SkinView()
        {
            SkinView v = Panel<SkinView>("SkinView");
            Transform t = v.transform;
            v.Gold = B.Label(t, "GoldText", "0");
            v.AddGlod = B.Btn(t, "AddGoldBtn", "+");
            v.SkinChipText = B.Label(t, "SkinChipText", "0");
            B.Btn(t, "BackBtn", "返回", v, "BackBtnClick");

            // Skins: six to buy, the last page is "coming soon".
            Transform skins = B.Rt("Skins", t, 1080, 900, 0, 400);
            // Go1 is the skins part that the tabs show and hide.
            v.Go1 = skins.gameObject;
            GameObject[] pages;
            // Seven pages: six skins plus the extra last page.
            v.pageView = Pages(skins, SkinCount + 1, out pages);
            // Pages 0 and SkinCount get no lock (null). Pages 1 to 5 each get a "Lock" image,
            // indexed by page.
            v.locks = B.Array(SkinCount + 1, i => i == 0 || i == SkinCount ? null : B.Img(pages[i].transform, "Lock").gameObject);
            // These images sit under the prefab root rather than under the panel.
            v.skins = B.Array(SkinCount + 1, i => B.Img(Root, "SkinShow" + i).gameObject);
            // Prices by page index. The first and last pages cost 0.
            v.skinPrices = new[] { 0, 300, 500, 800, 1000, 1500, 0 };
            v.SkinUseADNum = new[] { 0, 3, 3, 4, 4, 5, 0 };
            v.skinParent = B.Rt("SkinParent", skins);
            // Both arrows start shown. The buy, ad and chip buttons start hidden.
            v.leftArrowBtn = B.Btn(skins, "LeftBtn", "<", v, "LeftBtnClick").gameObject;
            v.rightArrowBtn = B.Btn(skins, "RightBtn", ">", v, "RightBtnClick").gameObject;
            Button buy = B.Btn(skins, "BuyBtn", "购买", v, "BuyBtnClick", null, false);
            v.buySkinPriceText = B.Label(buy.transform, "Price");
            Button ad = B.Btn(skins, "AdBtn", "看视频解锁", v, "ADButtonClick", null, false);
            v.AdNumPrice = B.Label(ad.transform, "Num");
            Button chip = B.Btn(skins, "ChipBtn", "碎片解锁", v, "UseSkinChip", null, false);
            v.NumText = B.Label(chip.transform, "Num");
            // Order in this array: buy, choose, in-use label, coming-soon, ad, chip.
            v.buttons = new[]
            {
                buy.gameObject,
                B.Btn(skins, "ChooseBtn", "选择", v, "ChooseBtnClick", null, false).gameObject,
                B.Label(skins, "InUse", "使用中", false).gameObject,
                B.Btn(skins, "QiDaiBtn", "敬请期待", v, "QiDaiBtnClick", null, false).gameObject,
                ad.gameObject,
                chip.gameObject,
            };

            // Water skins: four to unlock, the last page is "coming soon".
            Transform waters = B.Rt("Waters", t, 1080, 900, 0, -500);
            // Go2 is the water part that the tabs show and hide.
            v.Go2 = waters.gameObject;
            WaterSkin w = waters.gameObject.AddComponent<WaterSkin>();
            // Five pages, and the page objects double as the water skins.
            w.pageView = Pages(waters, 5, out pages);
            w.skins = pages;
            // Pages 1 to 3 get a lock, while the first and last pages get null.
            w.locks = B.Array(5, i => i == 0 || i == 4 ? null : B.Img(pages[i].transform, "Lock").gameObject);
            w.SkinUseADNum = new[] { 0, 2, 3, 3 };
            w.SkinChipText = B.Label(waters, "SkinChipText", "0");
            // Left arrow starts hidden, right arrow starts shown.
            w.leftArrowBtn = B.Btn(waters, "LeftBtn", "<", w, "LeftBtnClick", null, false).gameObject;
            w.rightArrowBtn = B.Btn(waters, "RightBtn", ">", w, "RightBtnClick").gameObject;
            Button wad = B.Btn(waters, "AdBtn", "看视频解锁", w, "ADButtonClick", null, false);
            w.AdNumPrice = B.Label(wad.transform, "Num");
            Button wchip = B.Btn(waters, "ChipBtn", "碎片解锁", w, "UseSkinChip", null, false);
            w.NumText = B.Label(wchip.transform, "Num");
            // Order in this array: choose, in-use label, coming-soon, ad, chip. Only the in-use
            // label starts shown.
            w.buttons = new[]
            {
                B.Btn(waters, "ChooseBtn", "选择", w, "ChooseBtnClick", null, false).gameObject,
                B.Label(waters, "InUse", "使用中").gameObject,
                B.Label(waters, "QiDai", "敬请期待", false).gameObject,
                wad.gameObject,
                wchip.gameObject,
            };

            // The tabs show one part and hide the other.
            v.SkinButton = B.Btn(t, "SkinTab", "皮肤", v.Go1, "SetActive", "true");
            // A second listener on the skin tab, run after the first, hides the water part.
            B.Wire(v.SkinButton.onClick, v.Go2, "SetActive", "false");
            // The water tab shows the water part, hides the skins part and then calls OnEnter on
            // the WaterSkin, in that order.
            v.WaterButton = B.Btn(t, "WaterTab", "海水", v.Go2, "SetActive", "true");
            B.Wire(v.WaterButton.onClick, v.Go1, "SetActive", "false");
            B.Wire(v.WaterButton.onClick, w, "OnEnter");
        }

        static void GoldView(string name)
        {
            // Called twice with different names, giving two separate but identical prefabs.
            GoldView v = Panel<GoldView>(name);
            v.ShowManey = B.Rt("ShowMoney", v.transform).gameObject;
            B.Label(v.ShowManey.transform, "Text", "+450");
            v.ADButton = B.Btn(v.transform, "AdBtn", "看视频领金币");
            v.CloseBtn = B.Btn(v.transform, "CloseBtn", "关闭");
        }

        static void SkillView()
        {
            SkillView v = Panel<SkillView>("SkillView");
            Transform t = v.transform;
            v.GlodText = B.Label(t, "GoldText", "0");
            v.AddGlod = B.Btn(t, "AddGoldBtn", "+");
            v.Close = B.Btn(t, "CloseBtn", "关闭");
            // Each upgrade button's first child is its label ("MAX" at the top level).
            v.ShieldButton = B.Btn(t, "ShieldBtn", "升级");
            // Btn puts each upgrade button's label as its first child, named "Text".
            v.HpButton = B.Btn(t, "HpBtn", "升级");
            v.SpeedButton = B.Btn(t, "SpeedBtn", "升级");
            v.Shieldchip = B.Label(t, "ShieldChip");
            v.HpChip = B.Label(t, "HpChip");
            v.SpeedChip = B.Label(t, "SpeedChip");
            v.ShieldLevel = B.Label(t, "ShieldLevel");
            v.HpLevel = B.Label(t, "HpLevel");
            v.SpeedLevel = B.Label(t, "SpeedLevel");
            v.ShieldGlod = B.Label(t, "ShieldGold");
            v.HpGlodl = B.Label(t, "HpGold");
            v.SpeedGlod = B.Label(t, "SpeedGold");
            // Both guides start hidden.
            v.Guide = B.Hint(t, "Guide", "点这里升级护盾");
            v.Guide1 = B.Hint(t, "Guide1", "升级成功");
        }

        static void EnergyView()
        {
            // Registered as "EnergyView" but built with the TiLiView component.
            TiLiView v = Panel<TiLiView>("EnergyView");
            v.timeText = B.Label(v.transform, "Time", "00:00:00");
            B.Btn(v.transform, "AdBtn", "看视频得30分钟无限体力", v, "AdButton");
            B.Btn(v.transform, "CloseBtn", "关闭", v, "Close");
        }

        static void HaopingView()
        {
            HaopingView v = Panel<HaopingView>("HaopingView");
            B.Label(v.transform, "Text", "喜欢就给个好评吧");
            B.Btn(v.transform, "RateBtn", "好评", v, "CommentToChannel");
            B.Btn(v.transform, "LaterBtn", "以后再说", v, "Jump");
        }

        // The level: the player, the fish holder, per-stage borders and cameras, the water and
        // the chest anchors. All levels share it; the data sets each level's stages.
        static void Level()
        {
            // The level root, registered at the end as "Level" with everything below attached to
            // it.
            GameObject root = B.Go("Level", Root);
            Level level = root.AddComponent<Level>();
            Transform t = root.transform;

            GameObject p = B.Go("Player", t);
            // The player is tagged "Player". Gravity 0 keeps it from falling, and its collider is
            // 4 x 2, the same size as the fish.
            p.tag = "Player";
            p.AddComponent<Rigidbody2D>().gravityScale = 0;
            p.AddComponent<BoxCollider2D>().size = new Vector2(4, 2);
            FishMoveController player = p.AddComponent<FishMoveController>();
            // Speed 10 and check distance 3.
            player.Speed = 10;
            player.CheckDistance = 3;
            PlayerSkinMgr skins = p.AddComponent<PlayerSkinMgr>();
            // Six skin children under the player, each with the E_SkinType matching its index.
            skins.Skins = B.Array(SkinCount, i => Skin(p.transform, i));
            level.player = player;
            level.fishParent = B.Go("Fishes", t).transform;

            // Stage i: walls around the stage's water (their inner edges are the data's camera bounds),
            // and a camera that sees it.
            float[] w = { 7, 10, 14 }, h = { 5, 7, 10 }, size = { 16, 20, 24 };
            level.stageBorders = B.Array(3, i =>
            {
                // Only Border1 starts active.
                GameObject g = B.Go("Border" + (i + 1), t, i == 0);
                g.tag = "Border";
                Wall(g, 0, h[i], 2 * w[i], 1);
                Wall(g, 0, -h[i], 2 * w[i], 1);
                Wall(g, -w[i], 0, 1, 2 * h[i]);
                Wall(g, w[i], 0, 1, 2 * h[i]);
                return g;
            });
            // Three orthographic cameras of size 16, 20 and 24, at z = -10 so they sit in front of
            // objects at z = 0.
            level.LevelCamera = B.Array(3, i =>
            {
                Camera c = B.Go("Camera" + (i + 1), t).AddComponent<Camera>();
                c.orthographic = true;
                c.orthographicSize = size[i];
                c.transform.localPosition = new Vector3(0, 0, -10);
                return c;
            });

            GameObject water = B.Go("Water", t);
            water.tag = "Water";
            BoxCollider2D wc = water.AddComponent<BoxCollider2D>();
            wc.isTrigger = true;
            // A 30 x 22 trigger. It covers the largest border, whose walls span ±14.5 by ±10.5,
            // that is 29 x 21.
            wc.size = new Vector2(30, 22);

            // Three chest anchors tagged "prop", two low and one high.
            Vector2[] props = { new Vector2(-4, -3.5f), new Vector2(4, -3.5f), new Vector2(0, 3.5f) };
            for (int i = 0; i < props.Length; i++)
            {
                B.Go("Prop" + (i + 1), t, true, props[i].x, props[i].y).tag = "prop";
            }
            EngineHost.RegisterResource("Level", root);
        }

        static void Wall(GameObject g, float x, float y, float w, float h)
        {
            // Each wall is its own collider on the shared border object, placed by offset from
            // that object's centre.
            BoxCollider2D c = g.AddComponent<BoxCollider2D>();
            c.offset = new Vector2(x, y);
            c.size = new Vector2(w, h);
        }

        static Skin Skin(Transform player, int i)
        {
            GameObject g = B.Go("Skin" + i, player);
            Skin s = g.AddComponent<Skin>();
            // Skin i gets E_SkinType i.
            s.skinType = (E_SkinType)i;
            // Mouth at x = 2 (with its own Animator), eye at (1.2, 0.4) and tail at x = -2 (with
            // its own Animator).
            s.mouth = B.Go("Mouth", g.transform, true, 2, 0).transform;
            s.mouthAni = s.mouth.gameObject.AddComponent<Animator>();
            s.eyeTrans = B.Go("Eye", g.transform, true, 1.2f, 0.4f).transform;
            s.tailAni = B.Go("Tail", g.transform, true, -2, 0).AddComponent<Animator>();
            return s;
        }

        // A fish kind, sized by its length as the player is (Length * 0.3 / 4.96) unless given a scale.
        static void Fish<T>(FishType type, float length, float add, float speed, int id, Color mark, float scale = 0f) where T : Fish
        {
            GameObject g = B.Go(type.ToString(), Root);
            g.tag = "Fish";
            // For example, a Shrimp of length 3 gets scale ≈ 0.181 and a Bird of length 20 gets ≈
            // 1.21.
            g.transform.localScale = Vector3.one * (scale > 0f ? scale : length * 0.3f / 4.96f);
            Rigidbody2D rb = g.AddComponent<Rigidbody2D>();
            rb.gravityScale = 0;
            // The collider is 4 x 2 before scaling, like the player's.
            g.AddComponent<BoxCollider2D>().size = new Vector2(4, 2);
            T f = g.AddComponent<T>();
            f.fishType = type;
            f.ID = id;
            f.Length = length;
            f.AddLength = add;
            f.Speed = speed;
            f.CheckDistance = 3;
            f.canRote = true;
            f.MarkColor = mark;
            // Only a Carb gets the rigidbody reference and gravity.
            Carb crab = f as Carb;
            if (crab != null)
            {
                // A crab falls to the stage floor and walks it.
                crab.rigidbody = rb;
                rb.gravityScale = 1;
            }
            // Registered as "Fish/<type name>".
            EngineHost.RegisterResource("Fish/" + type, g);
        }

        // The level chest: opens when the player touches it.
        static void Chip()
        {
            // The chest's trigger is 1.5 x 1.5.
            GameObject g = B.Go("Chip", Root);
            BoxCollider2D c = g.AddComponent<BoxCollider2D>();
            c.isTrigger = true;
            c.size = new Vector2(1.5f, 1.5f);
            Propopen p = g.AddComponent<Propopen>();
            // The ClipEvent waits for this Animator's "Open" bool. Once it reads true, ClipEvent
            // clears whenBool and sends "Close" after its length, which defaults to 1 s.
            p.Ani = g.AddComponent<Animator>();
            // The open animation ends by closing the chest.
            ClipEvent e = g.AddComponent<ClipEvent>();
            e.message = "Close";
            e.whenBool = "Open";
            // Registered as "Chip".
            EngineHost.RegisterResource("Chip", g);
        }
    }
}
