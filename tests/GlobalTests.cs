/*
 * Tests Global's per-frame and popup behaviour through the World base class. Each case loads the
 * playing scene with LoadPlaying and advances the engine with Run commands such as "wait" and
 * "call". It then checks objects reached by path, static flags on Entity and GlobalValue, stored
 * PlayerPrefs values and the captured console output. The achievement cases call Global's methods
 * directly and compare both the static Entity field and its PlayerPrefs copy.
 */
using System.Reflection;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using Xunit;

public class GlobalTests : World
{
    [Theory]
    [InlineData(1, true)]
    [InlineData(2, false)]
    public void UiTypeShowsOrHidesMoreGames(int uiType, bool shown)
    {
        // The action given to LoadPlaying sets UIType on the main camera's Service; 1 must leave
        // MoreBtn's moreGame child shown and 2 must leave it hidden.
        LoadPlaying(() => Camera.main.GetComponent<Service>().UIType = uiType);
        // Transform.Find is used because it reaches the child even while it is inactive.
        Assert.Equal(shown, Find("Canvas/MoreBtn").transform.Find("moreGame").gameObject.activeSelf);
    }

    [Fact]
    public void VideoSettingShowsAd2EachFrame()
    {
        LoadPlaying();
        GameObject ad2 = Global.instance.Ad2;
        GlobalValue.VideoAppear = 1;
        // The short wait lets frames run so the per-frame check applies VideoAppear: 1 shows Ad2
        // and 3 hides it.
        Run("wait 0.1");
        Assert.True(ad2.activeSelf);
        GlobalValue.VideoAppear = 3;
        Run("wait 0.1");
        Assert.False(ad2.activeSelf);
    }

    [Theory]
    [InlineData(0, 3)]
    [InlineData(1, 0)]
    public void RemindersAreScheduledOnceWhenAllowed(int pushAlert, int count)
    {
        Entity.IsPushAlert = pushAlert;
        LoadPlaying();
        Run("wait 0.1");
        // Start is non-public, so reflection runs it a second time. The pending count must still
        // be 3 with IsPushAlert 0, at 7, 14 and 28 days, and 0 with IsPushAlert 1, so a repeated
        // Start adds no reminders.
        typeof(Global).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Global.instance, null);
        Assert.Equal(count, NotificationManager.Pending.Count);
        if (count > 0)
            Assert.Equal(new double[] { 7, 14, 28 }, NotificationManager.Pending.ConvertAll(n => n.Delay.TotalDays));
    }

    static readonly int[] StarThresholds = { 10, 20, 30, 50, 80, 100, 200, 400, 700 };

    [Theory]
    [InlineData(9, 0)]
    [InlineData(25, 2)]
    [InlineData(399, 7)]
    [InlineData(400, 8)]
    [InlineData(700, 9)]
    public void StarAchievementsUnlockEveryThresholdReached(int total, int unlocked)
    {
        LoadPlaying();
        Global.instance.Achievement_Stars(total);
        for (int i = 0; i < StarThresholds.Length; i++)
        {
            string name = "achievement_" + StarThresholds[i] + "_stars";
            // Threshold i counts as reached when the total is at least that value. For example, 25
            // reaches 10 and 20, so unlocked is 2; 399 stops below 400 with 7 fields set; 700 sets
            // all 9.
            int expected = i < unlocked ? 10 : 0;
            // The field is read by its built name through reflection, and the same key must hold
            // the same value in PlayerPrefs.
            Assert.Equal(expected, typeof(Entity).GetField(name).GetValue(null));
            Assert.Equal(expected, PlayerPrefs.GetInt(name));
        }
    }

    [Fact]
    public void OtherAchievementsUnlockByTheirOwnRules()
    {
        LoadPlaying();
        Global.instance.Achievement_Theme_Clear(3);
        Global.instance.Achievement_Theme_Clear(8);
        Assert.Equal(10, Entity.achievement_cat_friends);
        // Themes 3 and 8 unlock cat_friends only; the sum checks that the other three fields are
        // all still 0.
        Assert.Equal(0, Entity.achievement_graduation + Entity.achievement_ploy_expert + Entity.achievement_art_lover);
        Global.instance.Achievement_Theme_Clear(7);
        // Clearing theme 7 as well then stores ploy_expert.
        Assert.Equal(10, PlayerPrefs.GetInt("achievement_ploy_expert"));

        Global.instance.Achievement_Move(1000);
        // 1000 moves reach the baby and kid steps but not junior; 300 keys likewise reach keys and
        // collector but not master_key.
        Assert.Equal(new[] { 10, 10, 0 }, new[] { Entity.achievement_move_baby, Entity.achievement_move_kid, Entity.achievement_move_junior });
        Global.instance.Achievement_Keys(300);
        Assert.Equal(new[] { 10, 10, 0 }, new[] { Entity.achievement_keys, Entity.achievement_collector, Entity.achievement_master_key });
        Global.instance.Achievement_Maze();
        Assert.Equal(10, PlayerPrefs.GetInt("achievement_maze"));
    }

    [Fact]
    public void StarTotalAndHallNames()
    {
        LoadPlaying();
        GameInformation.instance.Game_Puzzle_Get_Star[0][0] = 3;
        GameInformation.instance.Game_Puzzle_Get_Star[0][2] = 1;
        GameInformation.instance.Game_Puzzle_Get_Star[7][1] = 2;
        Global.instance.Total_Stars();
        // The stars 3 + 1 + 2, spread over halls 0 and 7, sum to 6. HallName maps 0 to "A" and 15
        // to "P", while 16 gives an empty name.
        Assert.Equal(6, GameInformation.instance.Game_Star_Total);
        Assert.Equal(new[] { "A", "P", "" }, new[] { Global.instance.HallName(0), Global.instance.HallName(15), Global.instance.HallName(16) });
    }

    [Fact]
    public void SettingsPopupOpensAndCloses()
    {
        LoadPlaying();
        Run("call Global OnClick_OpenPopSetting");
        Assert.True(Entity.IsSettingPop);
        // Console.WriteLine ends lines with the platform's newline, so carriage returns are
        // removed before matching the two sound lines printed on opening.
        Assert.Contains("sound: system 0\nsound: system 1", output.ToString().Replace("\r", ""));
        Run("wait 0.55");
        // By 0.55 s the settings box has grown to full scale.
        Assert.Equal(Vector3.one, Find("Global/Setting/Inbox").transform.localScale);

        Run("call Global OnClick_ClosePopSetting");
        Assert.False(Entity.IsSettingPop);
        // Closing clears the flag at once, but the popup stays active through 0.6 s and is hidden
        // by 0.75 s.
        Run("wait 0.6");
        Assert.True(Global.instance.UI_Pop_Setting.activeSelf);
        Run("wait 0.15");
        Assert.False(Global.instance.UI_Pop_Setting.activeSelf);
    }

    [Theory]
    [InlineData("GetKey")]
    [InlineData("AppEnd")]
    public void FadePopupsOpenAndClose(string popup)
    {
        LoadPlaying();
        GameObject pop = popup == "GetKey" ? Global.instance.UI_Pop_GetKey : Global.instance.UI_Pop_AppEnd;
        Run("call Global OnClick_OpenPop" + popup);
        // The either-or check lets one assertion serve both popups.
        Assert.True(Entity.IsMoreGetKeyPop || Entity.IsQuitPop);
        Run("wait 0.55");
        // After 0.55 s the fade-in has reached full alpha; 0.4 s after closing, the popup is
        // inactive.
        Assert.Equal(1f, pop.GetComponent<CanvasGroup>().alpha);
        Run("call Global OnClick_ClosePop" + popup);
        Assert.False(Entity.IsMoreGetKeyPop || Entity.IsQuitPop);
        Run("wait 0.4");
        Assert.False(pop.activeSelf);
    }

    [Fact]
    public void ShowAchievementAsksForThePlatformScreen()
    {
        LoadPlaying();
        Run("call Global ShowAchievement");
        // The Social stub prints this line in place of the platform's achievements screen.
        Assert.Contains("Social: the achievements screen was asked for", output.ToString());
    }
}
