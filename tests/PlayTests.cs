// Playing a level (steering, spawning, eating, getting hurt, the target marker, chests,
// pause and the finish), then the rules they rest on: hits, tasks, stages, unlocks and rewards.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    public class PlayTests
    {
        const string GV = "Canvas/GameView(Clone)/";
        const string LV = "Canvas/LevelView(Clone)/";
        const string TV = "Canvas/TaskView(Clone)/";

        // Starts `level` as a player past the guide, skipping the speed offer (seed 1 draws it).
        static FishMoveController Play(int level = 0, Action prefs = null, bool shield = true)
        {
            // MaxLevel is set to level, so the clicked Level(level + 1) is the highest open
            // button. speedopen 1 makes the speed offer carry the skip button that is clicked
            // after 1.5 s.
            Launch.Game(() =>
            {
                PlayerPrefs.SetInt("HasGuide", 5);
                PlayerPrefs.SetInt("MaxLevel", level);
                PlayerPrefs.SetInt("speedopen", 1);
                prefs?.Invoke();
            }, shield: shield);
            Launch.Do("click Canvas/StartView(Clone)/StartBtn");
            UnityEngine.Random.InitState(1);
            Launch.Do("click " + LV + "Levels/Level" + (level + 1));
            Launch.Do("wait 1.5");
            Launch.Do("click " + LV + "SpeedView/Root/JumpBtn");
            Launch.Do("click " + TV + "StartBtn");
            return FishMoveController.Instance;
        }

        static List<Fish> Fishes(FishType kind)
        {
            // The player is excluded because it is itself a Fish, as are fish whose Eat flag is
            // set.
            return Object.FindObjectsOfType<Fish>().Where(f => f.fishType == kind && !(f is FishMoveController) && !f.Eat).ToList();
        }

        // Puts a live fish of the kind (waiting for one) on the player and lets the contact happen.
        static Fish Touch(FishType kind)
        {
            // Polls up to 20 times at 0.5 s, at most 10 s. If no fish appears, the [0] index below
            // throws and the test fails.
            for (int i = 0; i < 20 && Fishes(kind).Count == 0; i++)
            {
                Launch.Do("wait 0.5");
            }
            Fish f = Fishes(kind)[0];
            f.transform.position = FishMoveController.Instance.transform.position;
            // The 0.2 s wait lets the contact be processed before the caller checks.
            Launch.Do("wait 0.2");
            return f;
        }

        // Stills the level's fish, so that only the test touches the player.
        static void ParkFish()
        {
            // Only fishParent's object is deactivated, so fish placed elsewhere, such as under its
            // parent, still move.
            LevelManager.Instance.GetLevel().fishParent.gameObject.SetActive(false);
        }

        [Fact]
        public void StickSteersSpeedButtonBoostsWhileStaminaLastsAndCameraKeepsInsideBorders()
        {
            FishMoveController p = Play();
            ParkFish();
            Launch.Do("drag -100 0 1");
            Launch.Do("wait 3");
            // The one-second drag steers left, so the distance moved left is the unboosted run.
            float slow = -p.transform.position.x;
            Assert.True(slow > 1f, "moved " + slow);
            Launch.Do("press Canvas/Joystick/Stick/SpeedBtn");
            Launch.Do("drag 100 0 1");
            Launch.Do("wait 3");
            // fast is measured from where the slow run ended. A ratio from 1.5 to 1.7 fits a boost
            // of about 1.6 times.
            float fast = p.transform.position.x + slow;
            Assert.InRange(fast / slow, 1.5f, 1.7f);
            // While the boost is held, the button shows a fill below 1.
            Assert.Contains("SpeedBtn fill=0.", Launch.Screen());
            // Five seconds of boost use up the stamina; it refills after the release.
            Launch.Do("wait 2");
            // About 5 s after the press the boost ends, though the button is still held.
            Assert.False(JoystickControl.Instance.isSpeedUp);
            Launch.Do("release Canvas/Joystick/Stick/SpeedBtn");
            Launch.Do("wait 20");
            // Twenty seconds after release, the button's line carries no fill attribute.
            Assert.Contains("Canvas/Joystick/Stick/SpeedBtn\n", Launch.Screen());
            // The first stage's right wall (inner edge x = 6.5) stops the fish, and the camera,
            // bound to that edge, keeps it in view.
            Launch.Do("drag 100 0 6");
            // After a six-second drag right, the collider's right edge sits at 6.5 to two
            // decimals, and the player stays within 0.4–0.6 of the viewport's width.
            Assert.Equal(6.5f, p.GetComponent<Collider2D>().bounds.max.x, 2);
            Assert.InRange(Camera.main.WorldToViewportPoint(p.transform.position).x, 0.4f, 0.6f);
        }

        [Fact]
        public void StagesSpawnTheirFishAtTheirPosesUpToTheLiveLimitAndEachKindSwimsItsWay()
        {
            // The player eats nothing meanwhile.
            Play().hasFinish = true;
            // Level 0's shrimps: the first at its second pose (1.5, -0.5), then one each 3 s while
            // at most 3 live, so 4 at most.
            Fish first = Fishes(FishType.Shrimp).Single();
            // Single() fails unless exactly one shrimp is live right after the start.
            Assert.True(Vector3.Distance(first.transform.position, new Vector3(1.5f, -0.5f, 0)) < 0.1f);
            int most = 0;
            for (int i = 0; i < 8; i++)
            {
                Launch.Do("wait 3");
                int live = Fishes(FishType.Shrimp).Count;
                // Every 3 s the live count must equal gamedata's Fishlist[0], which the test
                // compares with the shrimp count.
                Assert.Equal(live, gamedata.Instance.Fishlist[0]);
                most = Math.Max(most, live);
            }
            Assert.Equal(4, most);

            ParkFish();
            // New fish go under fishParent's parent, which stays active, so they move while the
            // level's own fish stay still.
            Transform pool = LevelManager.Instance.GetLevel().fishParent.parent;
            Dictionary<FishType, Vector3> from = new Dictionary<FishType, Vector3>();
            Dictionary<FishType, Fish> kinds = new Dictionary<FishType, Fish>();
            // x starts at -7 and x += 1.5 runs before each use, so the first fish sits at x =
            // -5.5, the next at -4, and so on along y = 2.5.
            float x = -7;
            // In a row inside the first stage's walls.
            foreach (FishType k in Enum.GetValues(typeof(FishType)))
            {
                // Each prefab is loaded from Resources under "Fish/" plus the enum value's name,
                // so every FishType value needs a prefab with that name.
                Fish f = Object.Instantiate(Resources.Load<Fish>("Fish/" + k), pool);
                f.transform.position = from[k] = new Vector3(x += 1.5f, 2.5f, 0);
                kinds[k] = f;
            }
            Launch.Do("wait 2");
            Func<FishType, Vector3> moved = k => kinds[k].transform.position - from[k];
            // Starfish and bombs do not move at all.
            Assert.Equal(Vector3.zero, moved(FishType.StarFish));
            Assert.Equal(Vector3.zero, moved(FishType.Boom));
            // Crabs fall to the floor (inner edge y = -4.5) and walk it, birds fly straight across;
            // the others swim about.
            Assert.True(Mathf.Abs(moved(FishType.Carb).x) > 0.5f);
            // A crab's collider bottom resting at -4.5 shows it fell and landed.
            Assert.Equal(-4.5f, kinds[FishType.Carb].GetComponent<Collider2D>().bounds.min.y, 2);
            // A bird's y stays exactly 0.
            Assert.True(Mathf.Abs(moved(FishType.Bird).x) > 0.5f && moved(FishType.Bird).y == 0);
            foreach (FishType k in new[] { FishType.Shrimp, FishType.Carp, FishType.Tynny, FishType.shuimu })
            {
                Assert.True(moved(k).magnitude > 0.5f, k + " stayed");
                // Their targets lie in the fish plane, not behind the camera.
                Assert.Equal(0f, kinds[k].transform.position.z);
            }
            // The crab walks right from x = 0.5 and turns at the right wall.
            Launch.Do("wait 5");
            Assert.True(kinds[FishType.Carb].dir.x < 0);
        }

        [Fact]
        public void EatingAShorterFishGrowsTheFishFillsTheBarTicksItsTaskAndOpensTheNextStage()
        {
            Play();
            Touch(FishType.Shrimp);
            string s = Launch.Screen();
            // One shrimp grows the 5 cm fish to 6 cm. The bar reads 6 / 11 ≈ 0.545, printed 0.55,
            // with 11 cm the length at which level 0 finishes.
            Assert.Contains(GV + "Progress fill=0.55\n" + GV + "Length \"6.00厘米\"", s);
            Assert.Contains("GameTask/Task1/Count \"1/3\"", s);
            // GetEatFish holds the one fish eaten so far.
            Assert.Single(GameManager.Instance.GetEatFish());
            // A second shrimp reaches 7 cm, the second stage: its walls and a wider camera.
            Launch.Do("wait 3");
            Touch(FishType.Shrimp);
            Launch.Do("wait 1");
            s = Launch.Screen();
            Assert.Contains("GameTask/Task1/Count \"2/3\"", s);
            Assert.Contains("length 7 hp 100/100 shield 10 stage 1", s);
            Assert.Contains("size 8\n", s);
            // Only the second stage's border object is active.
            Assert.Equal(new[] { false, true, false }, LevelManager.Instance.GetLevel().stageBorders.Select(b => b.activeSelf));
        }

        [Fact]
        public void AnEqualFishIsEatenALongerTakesShieldThenHpWarnsAndDeathOffersReviveByAdThenClose()
        {
            // Level 2 starts at 6 cm: a 6 cm carp is eaten, the 50 cm bomb hits.
            FishMoveController p = Play(2);
            Touch(FishType.Carp);
            // Eating the carp raises the length from 6 to 7.5.
            Assert.Equal(7.5f, p.Length);
            Fish bomb = Touch(FishType.Boom);
            // The bomb's 10 takes the whole shield of 10 and leaves hp at 100, and the warning
            // shows.
            Assert.Equal(0f, p.Shield);
            Assert.Equal(100f, p.Hp);
            Assert.Contains(GV + "Warring", Launch.Screen());
            // Still touching: the next hit after the cooldown kills.
            p.Hp = 3;
            Launch.Do("wait 3");
            // The revive countdown starts at 5 and reads 3 two seconds later.
            Assert.Contains("Canvas/RelaseView(Clone)/TimeOut/Time \"5\"", Launch.Screen());
            Launch.Do("wait 2");
            Assert.Contains("Canvas/RelaseView(Clone)/TimeOut/Time \"3\"", Launch.Screen());
            // The bomb is moved away before the revive so it does not hit again at once. The
            // revive restores 100 hp and a time scale of 1.
            bomb.transform.position = new Vector3(-3, 2, 0);
            Launch.Do("click Canvas/RelaseView(Clone)/TimeOut/ADBtn");
            Assert.Equal(100f, p.Hp);
            Assert.Equal(1f, Time.timeScale);
            Assert.DoesNotContain("RelaseView(Clone)", Launch.Screen());

            // A second death offers no revive; closing returns to level select.
            bomb.transform.position = p.transform.position;
            p.Hp = 1;
            Launch.Do("wait 3");
            string s = Launch.Screen();
            // TimeOut is absent, so this death offers no revive.
            Assert.DoesNotContain("TimeOut", s);
            Launch.Do("click Canvas/RelaseView(Clone)/FailGame/CloseBtn");
            s = Launch.Screen();
            Assert.Contains(LV + "Levels", s);
            Assert.DoesNotContain("GameView(Clone)", s);
            // After closing, the dump has no player summary line left.
            Assert.DoesNotContain("player (", s);

            // The next level's shield bar shows the new fish's full shield.
            Launch.Do("click " + LV + "Levels/Level3");
            Launch.Do("wait 1.5");
            Launch.Do("click " + LV + "SpeedView/Root/JumpBtn");
            Launch.Do("click " + TV + "StartBtn");
            // Slider value 1 shows the new fish's full shield, not the 0 the previous fish ended
            // with.
            Assert.Contains(GV + "ShieldSlider slider=1\n", Launch.Screen());
        }

        [Fact]
        public void TargetArrowAndFramePointAtTheNearestEdibleFishInRange()
        {
            FishMoveController p = Play();
            Fish shrimp = Fishes(FishType.Shrimp)[0];
            shrimp.transform.position = new Vector3(-2, 2, 0);
            Launch.Do("wait 0.1");
            Assert.Contains(GV + "TargetArrow\n" + GV + "TargetArrow/Sprite\n" + GV + "TargetFrame", Launch.Screen());
            Vector3 to = shrimp.transform.position - p.transform.position;
            // The expected angle is atan2(-dx, dy) in degrees: about 45° for the shrimp at (-2, 2)
            // while the player is near the origin.
            double want = Math.Atan2(-to.x, to.y) * 180 / Math.PI;
            GameView view = (GameView)UIManager.Instance.GetPanel(PanelType.GameView);
            // The double modulo brings the difference into [0, 360), since C#'s % keeps the sign
            // of the dividend. Anything within 1° either side of 0 passes.
            double off = ((view.targetArrow.eulerAngles.z - want) % 360 + 360) % 360;
            Assert.True(off < 1 || off > 359, "arrow off by " + off);
            // Over 30 times the player's scale away (about 9) it is no target.
            shrimp.transform.position = new Vector3(-9.5f, 0, 0);
            Launch.Do("wait 0.02");
            Assert.DoesNotContain("TargetArrow", Launch.Screen());
        }

        [Fact]
        public void AChestAppearsNowAndThenAndTouchingItAddsAGiftBox()
        {
            FishMoveController p = Play();
            Assert.DoesNotContain("chest", Launch.Screen());
            // No chest at first. By 10.5 s one is on screen, together with the Baozang marker in
            // the game view.
            Launch.Do("wait 10.5");
            string s = Launch.Screen();
            Assert.Contains(GV + "Baozang", s);
            Propopen chest = Object.FindObjectOfType<Propopen>();
            Assert.Contains("chest (", s);
            // Seed 3 draws a first-level box.
            ParkFish();
            UnityEngine.Random.InitState(3);
            chest.transform.position = p.transform.position;
            Launch.Do("wait 0.2");
            Assert.Contains("toast \"获得宝箱\"", Launch.Screen());
            // Touching the chest shows a toast and puts a Lv1 box in the first slot, while the
            // other two stay empty.
            Assert.Equal(new[] { 1, (int)BoxTag.n, (int)BoxTag.n }, GiftManager._Instance.Boxs.Select(b => b.HasBox()));
            Launch.Do("wait 2");
            // Two seconds later the chest is gone.
            Assert.DoesNotContain("chest", Launch.Screen());
        }

        [Fact]
        public void FirstPlayGuideFreezesTimeUntilSkippedAndPauseContinuesOrGoesHome()
        {
            Launch.Game();
            Launch.Do("click Canvas/StartView(Clone)/StartBtn");
            Launch.Do("click " + TV + "StartBtn");
            Launch.Do("wait 2");
            string s = Launch.Screen();
            // The guide freezes time: after 2 s the time scale is 0 and the clock still reads
            // 0:00.00.
            Assert.Contains("timeScale 0\n", s);
            Assert.Contains(GV + "Time \"0:00.00\"", s);
            Launch.Do("click " + GV + "Guide/JumpGame");
            Launch.Do("wait 1");
            s = Launch.Screen();
            Assert.DoesNotContain("Guide", s);
            // After the skip, one second of play moves the clock to 0:01.0x.
            Assert.Contains(GV + "Time \"0:01.0", s);

            Launch.Do("click " + GV + "PauseBtn");
            Launch.Do("wait 1");
            s = Launch.Screen();
            // Pausing freezes time again and the clock holds. Continue restores a scale of 1, and
            // the guide step is 1 after the first play.
            Assert.Contains("timeScale 0\n", s);
            Assert.Contains(GV + "Time \"0:01.0", s);
            Launch.Do("click " + GV + "Pause/Root/ContinueBtn");
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(1, DataMgr.Instance.GetGuide());

            Launch.Do("click " + GV + "PauseBtn");
            Launch.Do("click " + GV + "Pause/Root/HomeBtn");
            s = Launch.Screen();
            // Home leaves the level for level select with no player, and the time scale is back to
            // 1.
            Assert.Contains(LV + "Levels", s);
            Assert.DoesNotContain("GameView(Clone)", s);
            Assert.DoesNotContain("player (", s);
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void ReachingTheGoalShowsResultsBackPaysUnlocksTheNextLevelAndAsksForARating()
        {
            // The rating prompt: ads on and last asked on an earlier day.
            FishMoveController p = Play(0, () =>
            {
                PlayerPrefs.SetInt("TodayIsComment", 1);
                PlayerPrefs.SetString("CommentTime", "2000,1,1");
            }, shield: false);
            // In up to 20 rounds, 2 s apart, every fish no longer than the player is moved onto
            // it, until EndView shows.
            for (int i = 0; i < 20 && !Launch.Screen().Contains("EndView"); i++)
            {
                foreach (Fish f in Object.FindObjectsOfType<Fish>().Where(f => f != p && f.Length <= p.Length))
                {
                    f.transform.position = p.transform.position;
                }
                Launch.Do("wait 2");
            }
            string s = Launch.Screen();
            string ev = "Canvas/EndView(Clone)/";
            // From 5 to 11 cm: four shrimps, a carp and a starfish, the shrimp task (+30) done,
            // in seconds, under every goal time.
            Assert.Matches(@"EndView\(Clone\)/Time ""时间: 0:\d\d\.\d\d""", s);
            Assert.Contains(ev + "EatNum \"累计吞食量: 6\"", s);
            // 130 is the base 100 plus the finished shrimp task's 30.
            Assert.Contains(ev + "Reward \"+130\"", s);
            Assert.Contains(ev + "Stars/Star1\n" + ev + "Stars/Star2\n" + ev + "Stars/Star3\n", s);
            Launch.Do("wait 1");
            Launch.Do("click " + ev + "BackBtn");
            s = Launch.Screen();
            Assert.Equal(130, DataMgr.Instance.CoinNum);
            // MaxLevel goes from 0 to 1 and Level2 opens. The rating prompt shows because
            // CommentTime holds an earlier day.
            Assert.Equal(1, PlayerPrefs.GetInt("MaxLevel"));
            Assert.Contains(LV + "Levels/Level2 [button]", s);
            Assert.Contains("Canvas/HaopingView(Clone)/RateBtn", s);
        }

        [Fact]
        public void FourMapChipsOpenLevel20WhoseRandomRewardsGetRewardGrants()
        {
            Launch.Game(() =>
            {
                PlayerPrefs.SetInt("HasGuide", 5);
                PlayerPrefs.SetInt("MapChip", 4);
            });
            Launch.Do("click Canvas/StartView(Clone)/StartBtn");
            Launch.Do("click " + LV + "BoxOpenBtn");
            // Starfish left at their live limit by a level before don't hold level 20 back.
            gamedata.Instance.Fishlist[6] = 3;
            Launch.Do("click Canvas/GiftView/StartBtn");
            // Starting from the gift screen resets that tally.
            Assert.Equal(0, gamedata.Instance.Fishlist[6]);
            Launch.Do("click " + TV + "StartBtn");
            // Starting uses up all four map chips and loads the level with data ID 20, which shows
            // no hp slider.
            Assert.Equal(0, DataMgr.Instance.MapChip);
            Assert.Equal(20, LevelManager.Instance.GetLevel().levelData.ID);
            Assert.DoesNotContain("HpSlider", Launch.Screen());
            // Seed 3 rolls a fish chip too.
            ParkFish();
            UnityEngine.Random.InitState(3);
            // CheckLevelGoal(14) reaches the goal directly, and End2View rolls its rewards.
            GameManager.Instance.CheckLevelGoal(14);
            Launch.Do("wait 1.5");
            End2View end = (End2View)UIManager.Instance.GetPanel(PanelType.End2View);
            string s = Launch.Screen();
            Assert.Contains("End2View(Clone)/Gold \"" + end.GlodNum + "\"", s);
            // The rolled ranges are gold 250–349, diamonds 40–59 and skill chips 8–10, plus the
            // one fish chip seed 3 draws.
            Assert.InRange(end.GlodNum, 250, 349);
            Assert.InRange(end.Diamond, 40, 59);
            Assert.Equal(1, end.FishChip);
            Assert.InRange(end.SkillChip, 8, 10);
            Launch.Do("click Canvas/End2View(Clone)/GetBtn");
            DataMgr d = DataMgr.Instance;
            Assert.Equal(end.GlodNum, d.CoinNum);
            // Skill chips are split among hp, shield and speed chips, so only their sum is
            // checked. Fish chips go to SkinChip.
            Assert.Equal(end.SkillChip, d.HpChip + d.ShieldChip + d.SpeedChip);
            Assert.Equal(end.FishChip, d.SkinChip);
            Assert.Equal(end.Diamond, d.DiamondNum);
            // MaxLevel stays 0: finishing level 20 unlocks nothing.
            Assert.Equal(0, PlayerPrefs.GetInt("MaxLevel"));
            Assert.Contains(LV + "Levels", Launch.Screen());
            // The next visit rolls afresh.
            end.OnEnter();
            Assert.InRange(end.GlodNum, 250, 349);
        }

        [Fact]
        public void HitsTakeShieldFirstOverflowToHpHalveWithoutShieldWaitACooldownAndKillAtZero()
        {
            FishMoveController p = Play(2);
            Fish carp = Fishes(FishType.Carp)[0];
            Fish bomb = Fishes(FishType.Boom)[0];
            ParkFish();
            // A 6 cm player takes 4 from a fish, 10 from a bomb (ID 28 and over).
            p.Hit(carp);
            // A second hit inside the cooldown changes nothing.
            Assert.Equal((6f, 100f), (p.Shield, p.Hp));
            p.Hit(carp);
            Assert.Equal((6f, 100f), (p.Shield, p.Hp));
            // 1.6 s is enough to pass the cooldown.
            Launch.Do("wait 1.6");
            p.Shield = 2;
            p.Hit(carp);
            // A shield of 2 absorbs 2 of the carp's 4, and the other 2 come off hp: 100 − 2 = 98.
            Assert.Equal((0f, 98f), (p.Shield, p.Hp));
            Launch.Do("wait 1.6");
            p.Hit(bomb);
            // With no shield the bomb's 10 is halved: 98 − 5 = 93.
            Assert.Equal((0f, 93f), (p.Shield, p.Hp));
            Launch.Do("wait 1.6");
            p.Hp = 2;
            p.Hit(carp);
            // The carp's 4 halved to 2 takes 2 hp to 0, which sets Isfail.
            Assert.True(GameManager.Instance.Isfail);
        }

        [Fact]
        public void TasksCountTheirOwnKindUpToTheTotalAndOnlyFinishedOnesPay()
        {
            Play();
            // Level 0: shrimps (3, +30), carps (3, +50), starfish (3, +40).
            List<string> events = new List<string>();
            // Each event is recorded as index:count/total. The handler is removed in finally, so
            // the static event keeps nothing from this test even if a call throws.
            Action<int, int, int> seen = (i, n, total) => events.Add(i + ":" + n + "/" + total);
            TaskManager.taskEvent += seen;
            try
            {
                foreach (FishType k in new[] { FishType.Shrimp, FishType.Shrimp, FishType.Shrimp, FishType.Shrimp, FishType.Bird, FishType.StarFish, FishType.StarFish })
                {
                    TaskManager.Instance.GetFish(k);
                }
            }
            finally
            {
                TaskManager.taskEvent -= seen;
            }
            // The fourth shrimp past 3/3 raises nothing, the bird matches no task, and two
            // starfish tick task 2. Only the finished shrimp task pays its 30.
            Assert.Equal(new[] { "0:1/3", "0:2/3", "0:3/3", "2:1/3", "2:2/3" }, events);
            Assert.Equal(30, TaskManager.Instance.GetTaskCoinReward());
            string s = Launch.Screen();
            Assert.Contains("GameTask/Task1/Done", s);
            Assert.Contains("GameTask/Task3/Count \"2/3\"", s);
            // Level 19 has only jellyfish and a bomb: the other tasks fill up in list order.
            DataMgr.Instance.CurrentLevel = 19;
            TaskManager.Instance.CreateTask();
            // The task kinds follow the level's fish first, then the others in list order.
            Assert.Equal(new[] { FishType.shuimu, FishType.Shrimp, FishType.StarFish }, TaskManager.Instance.GetTask().Select(t => t.fishType));
        }

        [Fact]
        public void StageGoalsMoveStageWallsAndCameraOnlyForwardAndTheGoalFinishes()
        {
            Play();
            ParkFish();
            GameManager gm = GameManager.Instance;
            // 6.9 is below the first stage goal of 7, so the stage stays 0.
            gm.CheckLevelGoal(6.9f);
            Assert.Equal(0, gm.curStage);
            // 9 cm passes both stage goals (7 and 9) at once.
            gm.CheckLevelGoal(9);
            Assert.Equal(2, gm.curStage);
            Launch.Do("wait 1");
            Assert.Equal(new[] { false, false, true }, LevelManager.Instance.GetLevel().stageBorders.Select(b => b.activeSelf));
            Assert.Equal(8f, Camera.main.orthographicSize, 2);
            // A lower length afterwards leaves the stage at 2, and only 11 ends the level.
            gm.CheckLevelGoal(7);
            Assert.Equal(2, gm.curStage);
            Assert.True(gm.isStart);
            gm.CheckLevelGoal(11);
            Assert.False(gm.isStart);
        }

        [Fact]
        public void EndViewUnlocksFromMaxLevelOnlyWrapsLevel20AndLightsAStarPerGoalBeaten()
        {
            Play(3);
            BasePanel end = UIManager.Instance.GetPanel(PanelType.EndView);
            // Goal times 150, 180 and 300 s: 180 s beats only the last (a tie is no star).
            GameManager.Instance.SetGameTime(180);
            end.OnEnter();
            // Finishing CurrentLevel 3 with MaxLevel 3 raises MaxLevel to 4.
            Assert.Equal(4, PlayerPrefs.GetInt("MaxLevel"));
            string s = Launch.Screen();
            Assert.DoesNotContain("Stars/Star1", s);
            Assert.DoesNotContain("Stars/Star2", s);
            Assert.Contains("Stars/Star3", s);
            DataMgr.Instance.CurrentLevel = 1;
            // Finishing an earlier level, 1, leaves MaxLevel at 4.
            end.OnEnter();
            Assert.Equal(4, PlayerPrefs.GetInt("MaxLevel"));
            DataMgr.Instance.CurrentLevel = 20;
            end.OnEnter();
            // Level 20 wraps CurrentLevel to 0 and leaves MaxLevel unchanged.
            Assert.Equal(0, DataMgr.Instance.CurrentLevel);
            Assert.Equal(4, PlayerPrefs.GetInt("MaxLevel"));
        }

        [Fact]
        public void EndRewardIsHundredPlusFinishedTasksAndTheAdPaysItTriple()
        {
            Play();
            foreach (FishType k in new[] { FishType.Shrimp, FishType.Shrimp, FishType.Shrimp, FishType.Carp, FishType.Carp })
            {
                TaskManager.Instance.GetFish(k);
            }
            // Three shrimps finish the shrimp task (+30), while two carps leave the carp task
            // short, so the reward is 100 + 30 = 130.
            GameManager.Instance.CheckLevelGoal(11);
            Launch.Do("wait 2.2");
            Assert.Contains("Canvas/EndView(Clone)/Reward \"+130\"", Launch.Screen());
            Launch.Do("click Canvas/EndView(Clone)/ADController/WatchAdBtn");
            // The ad pays triple: 3 × 130 = 390, and the end view closes.
            Assert.Equal(390, DataMgr.Instance.CoinNum);
            Assert.DoesNotContain("EndView(Clone)", Launch.Screen());
        }
    }
}
