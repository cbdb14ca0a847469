// The two scenes, built in code as the editor would: the loading screen and the main scene with
// its managers, camera and the Canvas that the panels open under.
using System.Collections.Generic;
using LeoLuz.PlugAndPlayJoystick;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds the game's scenes in code. Each root is wired fully before any of it is activated, so
    /// every component's Awake already sees its fields set. Loading makes one Canvas whose
    /// Ladinggame hands off to the main scene by name. MainScene makes the managers, camera and
    /// Canvas, then turns them on together at the end.
    /// </summary>
    internal static class Scenes
    {
        // A scene root, built inactive so that no Awake runs before the scene is whole.
        static GameObject Root(string name, bool ui = false)
        {
            // UI roots take a RectTransform at the full portrait size of 1080 by 1920, so the
            // Canvas added below sits on an object that UI children can lay out against.
            GameObject go = ui ? B.Rt(name, null, 1080, 1920, 0, 0, false).gameObject : B.Go(name, null, false);
            if (ui)
            {
                // The Canvas is added while the root is still inactive, so its Awake waits for
                // SetActive like every other component on the root.
                go.AddComponent<Canvas>();
            }
            return go;
        }

        /// <summary>
        /// Ladinggame gets its progress label, its bar and GameSetup.MainScene as the scene to load
        /// next, all before the root turns on.
        /// </summary>
        public static void Loading()
        {
            GameObject canvas = Root("Canvas", true);
            Ladinggame l = canvas.AddComponent<Ladinggame>();
            l.progress = B.Label(canvas.transform, "Progress");
            l.slider = B.Bar(canvas.transform, "Slider", 0f);
            // The target is read from GameSetup, so the loading screen always points at the scene
            // name the setup registered.
            l.nextSceneName = GameSetup.MainScene;
            canvas.SetActive(true);
        }

        public static void MainScene()
        {
            GameObject sound = Root("SoundManger");
            SoundManger sm = sound.AddComponent<SoundManger>();
            // The object carries two separate AudioSources. The looping one plays the music from
            // bgs, and the other plays the short clips.
            sm.bgAudioSource = sound.AddComponent<AudioSource>();
            sm.bgAudioSource.loop = true;
            sm.soundAudioSource = sound.AddComponent<AudioSource>();
            sm.bgs = Prefabs.Music;
            sm.clips = Prefabs.Sounds;

            GameObject game = Root("GameManager");
            GameManager gm = game.AddComponent<GameManager>();
            gm.WaterTex = Prefabs.WaterTex;
            // Water2D is a fresh Material on Unity's built-in sprite shader, named so it can be
            // told apart from other materials.
            gm.Water2D = new Material(Shader.Find("Sprites/Default"));
            gm.Water2D.name = "Water2D";

            GameObject levels = Root("LevelManager");
            LevelManager lm = levels.AddComponent<LevelManager>();
            // LevelManager starts with an empty fish-type list rather than null.
            lm.fishTypes = new List<FishType>();
            lm.levelParent = B.Go("Levels", levels.transform).transform;

            GameObject other = Root("OtherManager");
            other.AddComponent<OtherManager>();
            GameObject wait = Root("TimeContinue");
            wait.AddComponent<TimeContinue>();
            GameObject fps = Root("FPS");
            fps.AddComponent<FPS>();

            GameObject cam = Root("Main Camera");
            // The MainCamera tag lets Camera.main find this camera.
            cam.tag = "MainCamera";
            cam.transform.position = new Vector3(0, 0, -10);
            Camera c = cam.AddComponent<Camera>();
            c.orthographic = true;
            // An orthographic size of 5 is half the view's height, so the camera shows 10 world
            // units top to bottom at z = -10.
            c.orthographicSize = 5;
            cam.AddComponent<CameraFollow>();

            GameObject canvas = Root("Canvas", true);
            Transform t = canvas.transform;
            // TargetCheck lives under the Canvas but is handed to LevelManager, which reaches it
            // through this field.
            lm.targetCheck = B.Ui<TargetCheck>(t, "TargetCheck");
            Joystick(t);
            CoinShow(t);
            EffectMgr fx = B.Ui<EffectMgr>(t, "EffectMgr");
            // The coin effect spawns copies of Prefabs.Coin under a "Coins" RectTransform on the
            // Canvas and plays CoinSound with them.
            fx.coinPre = Prefabs.Coin.transform;
            fx.coinParent = B.Rt("Coins", t);
            fx.coinAudio = Prefabs.CoinSound;
            GiftView(t);
            B.Ui<HintMgr>(t, "HintMgr").tipManeger = Prefabs.Toast;

            GameObject control = Root("gamecontroller");
            control.AddComponent<gamecontroller>();

            // Roots wake in this order, so gamecontroller, being last, runs its Awake after every
            // manager, the camera and the Canvas already exist.
            foreach (GameObject go in new[] { sound, game, levels, other, wait, fps, cam, canvas, control })
            {
                go.SetActive(true);
            }
        }

        // The stick and the speed button; the controller shows them while a level runs.
        static void Joystick(Transform canvas)
        {
            JoystickControl jc = B.Ui<JoystickControl>(canvas, "Joystick");
            jc.stickJoy = B.Rt("Stick", jc.transform, 1080, 500, 0, -650, false).gameObject;
            jc.analogicKnob = B.Ui<AnalogicKnob>(jc.stickJoy.transform, "Knob");
            jc.analogicKnob.gameObject.AddComponent<Image>().sprite = B.Blank;
            jc.SpeedTimeShow = B.Img(jc.stickJoy.transform, "SpeedBtn");
            SpeedUp up = jc.SpeedTimeShow.gameObject.AddComponent<SpeedUp>();
            // One EventTrigger serves both components. A pointer down runs AddSpeed on the stick
            // and then SpeedPointDown, and a pointer up runs StopAddSpeed and then SpeedPointUp,
            // in the order they are added.
            EventTrigger et = jc.SpeedTimeShow.gameObject.AddComponent<EventTrigger>();
            B.On(et, EventTriggerType.PointerDown, jc, "AddSpeed");
            B.On(et, EventTriggerType.PointerDown, up, "SpeedPointDown");
            B.On(et, EventTriggerType.PointerUp, jc, "StopAddSpeed");
            B.On(et, EventTriggerType.PointerUp, up, "SpeedPointUp");
        }

        /// <summary>
        /// The coin counter's children Coin, Add and ValueText (starting at "0") exist before the
        /// CoinShow component is added beside them.
        /// </summary>
        static void CoinShow(Transform canvas)
        {
            RectTransform rt = B.Rt("CoinShow", canvas, 300, 100, 300, 880);
            B.Img(rt, "Coin");
            B.Btn(rt, "Add", "+");
            B.Label(rt, "ValueText", "0");
            rt.gameObject.AddComponent<CoinShow>();
        }

        // The gift box screen, shown and hidden by its CanvasGroup, and the ad box beside it.
        static void GiftView(Transform canvas)
        {
            RectTransform rt = B.Rt("GiftView", canvas, 1080, 1920);
            Transform t = rt;
            CanvasGroup cg = rt.gameObject.AddComponent<CanvasGroup>();
            // With alpha 0 and no raycast blocking, the gift screen stays active but is unseen and
            // lets clicks pass through until something changes its CanvasGroup.
            cg.alpha = 0;
            cg.blocksRaycasts = false;
            GiftView v = rt.gameObject.AddComponent<GiftView>();
            v.CG = cg;
            v.Image = Prefabs.BoxSprites;
            v.DiamondText = B.Label(t, "DiamondText", "0");
            v.HpChipText = B.Label(t, "HpChipText", "0");
            v.SheildChipText = B.Label(t, "ShieldChipText", "0");
            v.SpeedChipText = B.Label(t, "SpeedChipText", "0");
            v.MapChipText = B.Label(t, "MapChipText");
            Transform maps = B.Rt("Maps", t);
            // The lambda names each piece "Map" plus i + 1, so i = 0 gives Map1.
            v.Maps = B.Array(4, i => B.Img(maps, "Map" + (i + 1)).gameObject);
            v.StartBtn = B.Btn(t, "StartBtn", "地图关卡");
            v.BackToMain = B.Btn(t, "BackBtn", "返回");
            v.SkillBtn = B.Btn(t, "SkillBtn", "技能");
            B.Btn(t, "AdBoxBtn", "免费宝箱", v, "ADBoxViewEnter");

            GiftManager gm = B.Ui<GiftManager>(t, "Boxes");
            gm.BoxImage = Prefabs.BoxSprites;
            gm.Boxs = new List<GiftBox>();
            for (int i = 0; i < 3; i++)
            {
                // The slots stand at x = -350 + 350 * i, which gives -350, 0 and 350 for the three
                // boxes.
                RectTransform slot = B.Rt("Box" + (i + 1), gm.transform, 300, 300, -350 + 350 * i);
                GiftBox b = slot.gameObject.AddComponent<GiftBox>();
                // The loop index is cast straight to BoxGrid, so the three slots take Grid0, Grid1
                // and Grid2, matching the enum's three members.
                b.Grid = (BoxGrid)i;
                b.BoxOpenBtn = B.Btn(slot, "OpenBtn");
                // The box art is the open button's own Image, so changing BoxImage restyles the
                // button itself.
                b.BoxImage = b.BoxOpenBtn.GetComponent<Image>();
                b.TimeText = B.Label(slot, "TimeText", "免费");
                b.OpenText = B.Label(slot, "OpenText", "打开", false).gameObject;
                b.DiaButton = B.Btn(slot, "DiaBtn", null, null, null, null, false);
                b.NeedDiaText = B.Label(b.DiaButton.transform, "Need");
                b.Video = B.Img(slot, "Video").gameObject;
                gm.Boxs.Add(b);
            }

            RectTransform reward = B.Rt("RewardView", t, 800, 800, 0, 0, false);
            v.RewardView = reward;
            v.GuBox = B.Img(reward, "GuBox", false).gameObject;
            v.AgBox = B.Img(reward, "AgBox", false).gameObject;
            v.AuBox = B.Img(reward, "AuBox", false).gameObject;
            // kinds holds four names and the lambda indexes it by i, so this array and the 4
            // passed below must stay the same length.
            string[] kinds = { "Gold", "Diamond", "SkillChip", "MapChip" };
            v.Rewards = B.Array(4, i =>
            {
                Image r = B.Img(reward, kinds[i], false);
                B.Label(r.transform, "Text");
                return r.gameObject;
            });
            v.CloseRewardBtn = B.Btn(reward, "CloseBtn", "确定");

            v.Guide = B.Rt("Guide", t, 1080, 1920, 0, 0, false).gameObject;
            v.GuideText = B.Label(v.Guide.transform, "Text");
            B.Btn(v.Guide.transform, "CloseBtn", "知道了", v, "CLoseGuide");
            v.Guide2 = B.Hint(t, "Guide2", "集齐4块拼图开启地图关卡");
            // The native card is parented to this screen's transform, named "GiftView".
            v.Native = NativeAd(t);

            // The ad box is parented to the Canvas, not to GiftView, so GiftView's CanvasGroup
            // does not hide it. It has its own group, hidden the same way.
            RectTransform ad = B.Rt("ADBoxView", canvas, 1080, 1920);
            CanvasGroup acg = ad.gameObject.AddComponent<CanvasGroup>();
            acg.alpha = 0;
            acg.blocksRaycasts = false;
            v.ADBox = ad.gameObject.AddComponent<ADBoxView>();
            v.ADBox.CG = acg;
            B.Btn(ad, "OpenBtn", "看视频开宝箱", v.ADBox, "OpenBox");
            B.Btn(ad, "CloseBtn", "关闭", v.ADBox, "OnExit");
        }

        // The native ad card (its parent's name decides whether it shows a default card).
        static GameObject NativeAd(Transform parent)
        {
            nativeTest n = B.Ui<nativeTest>(parent, "Native");
            Transform t = n.transform;
            n.DefeatNode = B.Label(t, "Default", "更多好玩的游戏").gameObject;
            Button node = B.Btn(t, "NativeNode", null, n, "OnNativeClick", null, false);
            n.NativeNode = node.gameObject;
            n.icon = B.Img(node.transform, "Icon");
            n.image = B.Img(node.transform, "Image");
            n.logo = B.Img(node.transform, "Logo");
            n.title = B.Label(node.transform, "Title");
            n.desc = B.Label(node.transform, "Desc");
            // The close button sits on the card's root rather than inside NativeNode, so it stays
            // beside the default label as well.
            n.CloseBtn = B.Btn(t, "CloseBtn", "×");
            return n.gameObject;
        }
    }
}
