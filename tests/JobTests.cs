// One test for each job of shared/JOBS.md, driven through the game host, and the faults the jobs rest on.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// All tests share static state (Console, PlayerPrefs, the engine), which is why parallel runs are
/// turned off for the assembly.
/// </summary>
public class JobTests
{
    const string RatePage = "opens https://play.google.com/store/apps/details?id=com.example.platformgame";
    const string MorePage = "opens https://play.google.com/store/apps/developer?id=Example+Studio";
    /// <summary>
    /// Collects everything written to the console, so ad requests, sounds and opened pages can all
    /// be counted.
    /// </summary>
    readonly StringWriter log = new StringWriter();
    readonly Host host;

    public JobTests()
    {
        // xUnit makes a new instance for each test, so every test gets a fresh log and a new Host
        // that starts in Menu.
        Console.SetOut(log);
        host = new Host();
    }

    void Run(params string[] lines) { foreach (var line in lines) host.Run(line); }

    /// <summary>
    /// Skips the menu: the prefs are stored first and the one frame loads the gameplay scene with
    /// them, so the level is chosen before the scene starts.
    /// </summary>
    void Play(int level, int ulevels = 0)
    {
        PlayerPrefs.SetInt("level", level);
        PlayerPrefs.SetInt("ulevels", ulevels);
        SceneManager.LoadScene("GameplayComplete");
        Run("frame");
    }

    /// <summary>
    /// False for a hidden object, for a child of a hidden level and for anything no longer among
    /// the engine's active objects.
    /// </summary>
    bool Shown(string name) => host.Find(name) != null;

    /// <summary>
    /// In the Levels scene, "Level n" is the button and Lock is its child; a shown Lock means a
    /// locked level.
    /// </summary>
    bool Locked(int level) => host.Find("Level " + level).transform.Find("Lock").gameObject.activeSelf;

    int State(string name) => host.Find(name).GetComponent<Animator>().GetInteger("State");

    /// <summary>
    /// Split gives one more part than there are occurrences: "x a x" split on "x" gives three
    /// parts, so a count of 2.
    /// </summary>
    int Count(string text) => log.ToString().Split(text).Length - 1;

    Transform Player => host.Find("Player").transform;

    string Coins => host.Find("Coins").GetComponent<UnityEngine.UI.Text>().text;

    [Fact]
    public void Menu_BannerHelpStoreAndPlay()
    {
        Assert.Equal(1, Count("AdMob banner requested"));
        Run("click Help");
        Assert.True(Shown("Help panel"));
        Assert.Equal(1, Count("AdMob interstitial requested"));
        // Close is clickable only because the help panel is shown at this point.
        Run("click Close", "click Rate", "click More", "click Play", "frame");
        Assert.False(Shown("Help panel"));
        Assert.Equal((1, 1), (Count(RatePage), Count(MorePage)));
        Assert.Equal("Levels", Engine.scene);
    }

    [Fact]
    public void LevelSelect_FirstRunOpensLevelZeroAlone_LockedLevelTakesNoClick()
    {
        Run("click Play", "frame");
        Assert.True(PlayerPrefs.HasKey("ulevels"));
        Assert.False(Locked(0));
        Assert.True(Locked(1));
        // Level 1's button stays disabled, so the click is ignored and the scene stays Levels.
        Run("click Level 1", "frame");
        Assert.Equal("Levels", Engine.scene);
        Run("click Level 0", "frame");
        Assert.Equal(1, Count("plays Click"));
        Assert.Equal("GameplayComplete", Engine.scene);
        Assert.True(host.Find("Level 0").activeSelf);
    }

    [Fact]
    public void LevelSelect_OpensLevelsUpToUlevels_BackShowsAdAndLoadsMenu()
    {
        PlayerPrefs.SetInt("ulevels", 2);
        // No frame follows the click, so the scene has not changed yet and Locked(3) still reads
        // the Levels buttons.
        Run("click Play", "frame", "click Level 2");
        Assert.Equal(2, PlayerPrefs.GetInt("level"));
        Assert.True(Locked(3));
        Run("click Back", "frame");
        // One Click sound for Level 2 and one for Back.
        Assert.Equal(2, Count("plays Click"));
        Assert.Equal(1, Count("Unity Ads video requested"));
        Assert.Equal("Menu", Engine.scene);
    }

    [Fact]
    public void LevelStart_RunsTime_ShowsStoredLevelAlone_CompleteOnLevelNineOnly()
    {
        // Starting from 0 shows that the level start itself puts time back to 1.
        Time.timeScale = 0;
        Play(9);
        var game = host.Get<GameManager>();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new[] { 9 }, Enumerable.Range(0, 10).Where(i => game.Levels[i].activeSelf));
        Assert.True(game.completebool);
        Play(8);
        Assert.False(host.Get<GameManager>().completebool);
    }

    [Fact]
    public void Pause_StopsSawsAndPlayer_ResumeUndoesBoth()
    {
        Play(0);
        Run("down RightArrow", "frame 2", "click Pause");
        Assert.Equal(1, Count("AdMob interstitial requested"));
        Assert.True(Shown("Pause panel"));
        var saw = host.Find("Saw").transform;
        float x = Player.position.x, angle = saw.eulerAngles.z;
        Run("frame 3");
        // The exact tuple match shows that neither the player nor the saw moved at all while
        // paused.
        Assert.Equal((x, angle), (Player.position.x, saw.eulerAngles.z));
        Run("click Resume", "frame");
        Assert.False(Shown("Pause panel"));
        Assert.True(Player.position.x > x && saw.eulerAngles.z > angle);
    }

    [Fact]
    public void Next_MovesLevelOnAndRaisesUlevels_RestartReloadsSameLevel()
    {
        Play(0);
        Run("touch Player Finish", "click Next", "frame");
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("ulevels")));
        Assert.True(host.Find("Level 1").activeSelf);
        // Saw2 is the saw of level 1, which is SawTags[1].
        Run("touch Player Saw2", "click Restart", "frame");
        // Pause_StopsSawsAndPlayer_ResumeUndoesBoth shows that a level start requests no ad, so
        // the four come from the finish, Next, the saw and Restart.
        Assert.Equal(4, Count("AdMob interstitial requested"));
        Assert.True(host.Find("Level 1").activeSelf && Shown("Player"));
        Assert.False(Shown("Failed panel"));
    }

    [Fact]
    public void Next_LeavesUlevelsWhenNewLevelIsNotOnePastIt()
    {
        // Level 3's finish is Finish_Level4; the new level 4 is not ulevels 1 plus one, so ulevels
        // stays 1, just as level 1 is not 2 plus one below.
        Play(3, 1);
        Run("touch Player Finish_Level4", "click Next");
        Assert.Equal((4, 1), (PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("ulevels")));
        Play(0, 2);
        Run("touch Player Finish", "click Next");
        Assert.Equal((1, 2), (PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("ulevels")));
    }

    [Fact]
    public void HomeAndMenu_ShowAdAndLoadMenu_RateAndMoreOpenStore()
    {
        Play(0);
        Run("click Rate", "click More", "click Home", "frame");
        Assert.Equal((1, 1), (Count(RatePage), Count(MorePage)));
        Assert.Equal("Menu", Engine.scene);
        Play(0);
        Run("click Menu", "frame");
        Assert.Equal(2, Count("Unity Ads video requested"));
        Assert.Equal("Menu", Engine.scene);
    }

    [Fact]
    public void Running_KeysAndButtonsSetSpeed_PlayerTurnsAndShowsState()
    {
        Play(0);
        Run("down RightArrow", "frame 3");
        Assert.Equal(1, Player.position.x, 3);
        Assert.Equal(2, State("Player"));
        Assert.Equal("0 Coins", Coins);
        Run("up RightArrow", "frame", "down LeftArrow", "frame 3");
        // Walking left turns the player by flipping its x scale to -1.
        Assert.Equal(-1, Player.localScale.x);
        Assert.True(Player.position.x < 1);
        Run("click Stop", "frame 2");
        // After two frames the stop has taken effect, so one more frame must leave x where it is.
        float x = Player.position.x;
        Run("frame");
        Assert.Equal(x, Player.position.x);
        Assert.Equal(0, State("Player"));
        Run("click Right", "frame 2");
        Assert.Equal(1, Player.localScale.x);
        Assert.True(Player.position.x > x);
    }

    [Fact]
    public void Jumping_FromGroundOnly_DoubleJumpAfterDelay_LandingAllowsJumpAgain()
    {
        Play(0);
        // No ground has been touched yet, so this jump is refused and plays no sound.
        Run("click Jump", "frame");
        Assert.Equal(0, Count("plays Jump"));
        Run("touch Player Ground", "down UpArrow", "frame");
        var body = host.Find("Player").GetComponent<Rigidbody2D>();
        float rising = body.velocity.y;
        Assert.True(rising > 0);
        Assert.Equal(3, State("Player"));
        // A second press right after the jump comes before the 0.25 s DelayBeforeDoubleJump and
        // changes nothing.
        Run("down UpArrow", "frame");
        Assert.Equal(rising, body.velocity.y);
        // The first of these presses comes past the delay and double-jumps; the last one, a third
        // jump in the air, is refused, so two Jump sounds in all.
        Run("frame 2", "down UpArrow", "frame", "down UpArrow", "frame");
        Assert.True(body.velocity.y > rising);
        Assert.Equal(2, Count("plays Jump"));
        // A downward speed stands for falling, which should show State 1.
        body.velocity = new Vector2(0, -1);
        Run("frame");
        Assert.Equal(1, State("Player"));
        // Touching the crate counts as landing, so a jump from it is allowed again.
        Run("touch Player Crate");
        Assert.Equal(0, State("Player"));
        Run("click Jump");
        Assert.Equal(3, Count("plays Jump"));
        Run("touch Player Ground", "frame 3");
        // Zero speed makes this jump start like the first one, so it should give the same rising
        // speed.
        body.velocity = new Vector2(0, 0);
        Run("click Jump");
        Assert.Equal(rising, body.velocity.y);
        Assert.Equal(4, Count("plays Jump"));
    }

    [Fact]
    public void Shooting_BulletFliesTheWayThePlayerFaces_CrateGivesCoin_SawAndDelayRemoveIt()
    {
        Play(0);
        Run("click Fire", "frame");
        Assert.Equal(1, Count("plays Fire"));
        // 1.5 fits a start at FirePos, 0.5 ahead of the player at 0, plus one frame of 0.1 s at
        // speed 10.
        Assert.Equal(1.5f, host.Find("RightBullet(Clone)").transform.position.x, 3);
        Run("touch RightBullet(Clone) Crate", "frame");
        Assert.False(Shown("RightBullet(Clone)") || Shown("Crate"));
        Run("down LeftArrow", "frame 2", "up LeftArrow", "down Space", "frame 2");
        Assert.True(host.Find("LeftBullet(Clone)").transform.position.x < Player.position.x);
        Run("touch LeftBullet(Clone) Saw", "frame");
        Assert.False(Shown("LeftBullet(Clone)"));
        // Only the crate gave a coin; the bullet removed by the saw gave none.
        Assert.Equal("1 Coins", Coins);
        // Ten frames are 1 s, under the bullet's 2 s delay; twelve more bring it to 2.2 s.
        Run("click Fire", "frame 10");
        Assert.True(Shown("LeftBullet(Clone)"));
        Run("frame 12");
        Assert.False(Shown("LeftBullet(Clone)"));
    }

    [Fact]
    public void Rings_AddTenCoinsOnce_CoinsStartAtZeroOnEachLevel()
    {
        Play(0);
        Run("touch Player Ring", "frame");
        Assert.Equal(1, Count("plays Coin"));
        Assert.False(Shown("Ring"));
        Assert.Equal("10 Coins", Coins);
        // Restart reloads the level, and coins begin again at zero.
        Run("touch Player Saw", "click Restart", "frame 2");
        Assert.Equal("0 Coins", Coins);
    }

    /// <summary>
    /// Tags follow i % 4, so levels 0 to 3 meet a saw and levels 4 to 7 meet the finish with the
    /// same index.
    /// </summary>
    [Theory]
    [InlineData(0, "Saw", "Failed panel")]
    [InlineData(1, "Saw2", "Failed panel")]
    [InlineData(2, "Saw3", "Failed panel")]
    [InlineData(3, "Saw4", "Failed panel")]
    [InlineData(4, "Finish", "Complete panel")]
    [InlineData(5, "Finish_Level2", "Complete panel")]
    [InlineData(6, "Finish_Level3", "Complete panel")]
    [InlineData(7, "Finish_Level4", "Complete panel")]
    public void DeathAndFinish_HidePlayerAndShowPanel(int level, string tag, string panel)
    {
        Play(level);
        Run("touch Player " + tag);
        Assert.Equal(1, Count("AdMob interstitial requested"));
        Assert.False(Shown("Player"));
        Assert.True(Shown(panel));
        // The game over text is shown only on failure.
        Assert.Equal(panel == "Failed panel", Shown("Game over text"));
    }

    [Fact]
    public void AnimationKeys_SetStateAndReleaseSetsZero()
    {
        // In the menu scene W, R and J set the character's State to 1, 2 and 3.
        foreach (var (key, state) in new[] { ("W", 1), ("R", 2), ("J", 3) })
        {
            Run("down " + key, "frame");
            Assert.Equal(state, State("Character"));
            Run("up " + key, "frame");
            Assert.Equal(0, State("Character"));
        }
    }

    [Fact]
    public void Cameras_FollowPlayer_KeepDepth()
    {
        Play(0);
        // Camera keeps y 0 and follows only x; Camera2 adds its yOffset of 1 to the player's y of
        // 2, giving 3.
        Player.position = new Vector3(3, 2, 0);
        Run("frame");
        Assert.Equal("(3, 0, -10)", host.Find("Camera").transform.position.ToString());
        Assert.Equal("(3, 3, -10)", host.Find("Camera2").transform.position.ToString());
    }

    [Fact]
    public void Saws_Turn100DegreesPerSecond()
    {
        Play(0);
        Run("frame 5");
        // Five frames of 0.1 s are 0.5 s, and at 100 degrees per second that makes 50.
        Assert.Equal(50, host.Find("Saw").transform.eulerAngles.z, 3);
    }
}
