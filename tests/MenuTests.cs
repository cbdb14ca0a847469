// The launch, the start screen, level select with its boosts, the task screen and the
// level briefing, driven through the example's scenes with typed commands.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        /// <summary>
        /// Each path ends with a slash so a child name can be appended, and "(Clone)" is the suffix
        /// Unity gives an instantiated prefab's name.
        /// </summary>
        const string SV = "Canvas/StartView(Clone)/";
        const string LV = "Canvas/LevelView(Clone)/";
        const string TV = "Canvas/TaskView(Clone)/";

        // A player past the first plays (guide step 5) with `maxLevel` open, on level select;
        // seed 1 makes picking a level offer speed.
        static void LevelSelect(int maxLevel = 0, Action prefs = null)
        {
            // The prefs are written inside the callback handed to Launch.Game, and the callback
            // can chain one more pref write through prefs.
            Launch.Game(() =>
            {
                PlayerPrefs.SetInt("HasGuide", 5);
                PlayerPrefs.SetInt("MaxLevel", maxLevel);
                prefs?.Invoke();
            });
            Launch.Do("click " + SV + "StartBtn");
            // The seed is set after the start click, so the draw made when a level is then picked
            // comes from seed 1.
            UnityEngine.Random.InitState(1);
        }

        /// <summary>
        /// Casts the LevelView panel held by UIManager so tests can reach its child panels, such as
        /// Hp and goalPanel, directly instead of through clicks.
        /// </summary>
        static LevelView Levels()
        {
            return (LevelView)UIManager.Instance.GetPanel(PanelType.LevelView);
        }

        [Fact]
        public void LaunchCountsUpThenOpensTheStartScreenWithCoinsEnergyAndCountdown()
        {
            Launch.Game(() =>
            {
                PlayerPrefs.SetInt("CoinNum", 120);
                PlayerPrefs.SetInt("Energy", 25);
                // TiliTime is stored as DateTime ticks 300 s ahead. About 7 s of waiting pass
                // before the start screen is read, so roughly 293 s remain, which shows as 04:53
                // and falls inside the 04:[0-5][0-9] pattern.
                PlayerPrefs.SetString("TiliTime", DateTime.Now.AddSeconds(300).Ticks.ToString());
            });
            // Load again to watch the loading screen count up.
            SceneManager.LoadScene("Loading");
            // After one second the progress label must match a percentage from 10 to 19, and the
            // start screen must not exist yet.
            Launch.Do("wait 1");
            string s = Launch.Screen();
            Assert.Matches("Canvas/Progress \"小鱼正在奔赴大海...1[0-9]%\"", s);
            Assert.DoesNotContain("StartView", s);
            Launch.Do("wait 6");
            s = Launch.Screen();
            Assert.Contains(SV + "GoldText \"120\"", s);
            // Six more seconds finish loading. The saved 25 energy shows against a maximum of 30.
            Assert.Contains(SV + "EnergyText \"25/30\"", s);
            Assert.Matches("StartView\\(Clone\\)/EnergyTime \"04:[0-5][0-9]\"", s);
        }

        [Fact]
        public void StartOpensLevelSelectAndTheOtherButtonsOpenTheirPanels()
        {
            LevelSelect();
            Assert.Contains(LV + "Levels/Level1 [button]", Launch.Screen());
            // Back leaves level select for the start screen, whose buttons the loop then clicks.
            Launch.Do("click " + LV + "BackBtn");
            string[][] panels =
            {
                new[] { "SettingBtn", "SettingView" }, new[] { "SkinShopBtn", "SkinView" },
                new[] { "GoldAddBtn", "GoldView" }, new[] { "SkillBtn", "SkillView" },
                new[] { "EnergyAddBtn", "EnergyView" },
            };
            // Each pair is a start-screen button and the panel it opens. The panel must be absent
            // before the click and present afterwards directly under Canvas. The trailing newline
            // makes the match end at the panel's own line rather than at one of its children.
            foreach (string[] p in panels)
            {
                Assert.DoesNotContain("Canvas/" + p[1], Launch.Screen());
                Launch.Do("click " + SV + p[0]);
                Assert.Contains("Canvas/" + p[1] + "(Clone)\n", Launch.Screen());
            }
        }

        [Fact]
        public void LevelSelectOpensLevelsUpToMaxLevelAndTheFirstSpeedOfferIsFree()
        {
            LevelSelect(2);
            string s = Launch.Screen();
            // MaxLevel is zero-based here: MaxLevel 2 makes Level1 to Level3 buttons and leaves
            // Level4 as "[button off]".
            Assert.Contains(LV + "Levels/Level3 [button]", s);
            Assert.Contains(LV + "Levels/Level4 [button off]", s);
            Launch.Do("click " + LV + "BackBtn");
            Assert.DoesNotContain("LevelView(Clone)", Launch.Screen());

            // Level select is reopened after Back, so the same LevelView path is used again.
            Launch.Do("click " + SV + "StartBtn");
            Launch.Do("click " + LV + "Levels/Level3");
            // The 1.5 s wait gives the speed offer time to show.
            Launch.Do("wait 1.5");
            // The first offer has no skip and no ad.
            s = Launch.Screen();
            Assert.Contains(LV + "SpeedView/Root/UseBtn", s);
            Assert.DoesNotContain("JumpBtn", s);
            Launch.Do("click " + LV + "SpeedView/Root/UseBtn");
            // Taking the free offer sets IsADSpeed and records the picked level zero-based, so
            // Level3 becomes CurrentLevel 2. The task screen follows.
            Assert.True(DataMgr.Instance.IsADSpeed);
            Assert.Equal(2, DataMgr.Instance.CurrentLevel);
            Assert.Contains(TV + "StartBtn", Launch.Screen());
        }

        [Fact]
        public void BoostsCanBeSkippedOrTakenByAdForASkinTrialOrDoubleHp()
        {
            // Later speed offers are by ad, with a skip after a second.
            LevelSelect(0, () => PlayerPrefs.SetInt("speedopen", 1));
            Launch.Do("click " + LV + "Levels/Level1");
            Assert.DoesNotContain("JumpBtn", Launch.Screen());
            Launch.Do("wait 1.5");
            // Launch.Do returns text starting with "clicked" when the click reached the button.
            Assert.StartsWith("clicked", Launch.Do("click " + LV + "SpeedView/Root/JumpBtn"));
            // Skipping leaves IsADSpeed false but still moves on to the task screen.
            Assert.False(DataMgr.Instance.IsADSpeed);
            Assert.Contains(TV + "StartBtn", Launch.Screen());

            // Seed 14 draws the one-in-ten skin trial.
            LevelSelect();
            // Reseeding after LevelSelect replaces its seed 1, so the level click draws the skin
            // offer instead of speed.
            UnityEngine.Random.InitState(14);
            Launch.Do("click " + LV + "Levels/Level1");
            Launch.Do("click " + LV + "SkinChange/Root/UseBtn");
            // The trial skin is one of indices 1 to 5, and the ADSkionNum pref for that index
            // reads 1 after the offer is used.
            int skin = DataMgr.Instance.CurSkinIndex;
            Assert.InRange(skin, 1, 5);
            Assert.Equal(1, PlayerPrefs.GetInt("ADSkionNum" + skin));
            Assert.Contains(TV + "StartBtn", Launch.Screen());

            // The game never opens HpView: open it as the level select would.
            LevelSelect();
            Levels().Hp.PanelEnter();
            Launch.Do("click " + LV + "HpView/Root/UseBtn");
            // Starting the level after taking the hp boost gives the player a MaxHp of 200, twice
            // the 100 hp a plain start shows.
            Launch.Do("click " + TV + "StartBtn");
            Assert.Equal(200f, FishMoveController.Instance.MaxHp);
        }

        [Fact]
        public void FirstPlaysGoStraightToTheTaskScreenWhichShowsTheLevelsTasksAndStartsIt()
        {
            Launch.Game();
            Launch.Do("click " + SV + "StartBtn");
            string s = Launch.Screen();
            Assert.DoesNotContain("StartView(Clone)", s);
            // Each task's Info and Reward lines must be adjacent in the dump. Level one's three
            // tasks pay 30, 50 and 40.
            Assert.Contains(TV + "Task1/Info \"吃掉3只虾\"\n" + TV + "Task1/Reward \"+30\"", s);
            Assert.Contains(TV + "Task2/Info \"吃掉3只锦鲤\"\n" + TV + "Task2/Reward \"+50\"", s);
            Assert.Contains(TV + "Task3/Info \"吃掉3只海星\"\n" + TV + "Task3/Reward \"+40\"", s);
            Launch.Do("click " + TV + "StartBtn");
            s = Launch.Screen();
            Assert.DoesNotContain("TaskView(Clone)", s);
            Assert.Contains("GameTask/Task3/Count \"0/3\"", s);
            // The player summary line reads position (0, 0), length 5, hp 100 of 100, shield 10
            // and stage 0.
            Assert.Contains("player (0, 0) length 5 hp 100/100 shield 10 stage 0", s);

            // Guide step 4 shows and plays the second level's tasks and moves the guide on.
            Launch.Game(() => PlayerPrefs.SetInt("HasGuide", 4));
            Launch.Do("click " + SV + "StartBtn");
            Assert.Contains(TV + "Task1/Info \"吃掉3只海星\"", Launch.Screen());
            Launch.Do("click " + TV + "StartBtn");
            // Guide step 4 plays CurrentLevel 1 and moves the guide on to 5. The trailing space in
            // "length 5.5 " keeps a longer number such as 5.55 from matching.
            Assert.Equal(1, DataMgr.Instance.CurrentLevel);
            Assert.Equal(5, DataMgr.Instance.GetGuide());
            Assert.Contains("length 5.5 ", Launch.Screen());

            // A single task stands alone in the middle panel.
            Launch.Game();
            // The list is trimmed to its first entry after launch but before the start click, so
            // the task screen is built from one task.
            DataMgr.Instance.taskDataList.RemoveRange(1, DataMgr.Instance.taskDataList.Count - 1);
            Launch.Do("click " + SV + "StartBtn");
            s = Launch.Screen();
            // The expected text is read from the data list rather than written out, and the lone
            // task is looked for in the Task2 slot.
            Assert.Contains(TV + "Task2/Info \"" + DataMgr.Instance.taskDataList[0].des + "\"", s);
            Assert.DoesNotContain(TV + "Task1", s);
            Assert.DoesNotContain(TV + "Task3", s);
        }

        [Fact]
        public void BriefingShowsGoalTimesBestTimeAndAStarPerGoalBeatenThenStarts()
        {
            LevelSelect(2);
            GoalPanel g = Levels().goalPanel;
            // The goal is built by hand: level index 2, weight 14, and goal times 150, 180 and 300
            // s.
            GoalData goal = new GoalData { levelIndex = 2, weight = 14, goalTimes = new float[] { 150, 180, 300 } };
            // SetGoalData takes the best time in seconds. 180 s formats as 3:00.00, that is,
            // minutes, then seconds to two decimals.
            g.SetGoalData(goal, 180);
            g.ShowPanel();
            string s = Launch.Screen();
            string gp = LV + "GoalPanel/";
            // Level index 2 is shown as level 3.
            Assert.Contains(gp + "LevelText \"第 3 关\"", s);
            Assert.Contains(gp + "BestTime \"最高记录: 3:00.00\"", s);
            Assert.Contains(gp + "GoalTime1 \"2:30.00\"\n" + gp + "GoalTime2 \"3:00.00\"\n" + gp + "GoalTime3 \"5:00.00\"", s);
            // 180 s beats only the 300 s goal (a tie is no star).
            Assert.DoesNotContain(gp + "Star1", s);
            Assert.DoesNotContain(gp + "Star2", s);
            Assert.Contains(gp + "Star3", s);
            // SetGoalData is called again on the open panel with 149 s, which beats all three
            // goals, so Star1 now shows.
            g.SetGoalData(goal, 149);
            Assert.Contains(gp + "Star1", Launch.Screen());

            // Picking a level sets the current level; the briefing starts it.
            DataMgr.Instance.CurrentLevel = 2;
            Launch.Do("click " + gp + "StartBtn");
            s = Launch.Screen();
            Assert.DoesNotContain("GoalPanel", s);
            // Starting hides the briefing, sets GameManager.isStart and loads the level whose data
            // ID is 2.
            Assert.True(GameManager.Instance.isStart);
            Assert.Equal(2, LevelManager.Instance.GetLevel().levelData.ID);
            // The progress bar's target is the goal's weight: 6 of 14.
            Assert.Contains("GameView(Clone)/Progress fill=0.43", s);
        }
    }
}
