/*
 * Each test plays one feature of the game through text commands, then checks the resulting
 * objects, texts, time scale, scene name or log. Most begin with StartGame, which clicks start and
 * waits 1.5 seconds, so the Game scene is already loaded. The Android bridge test stays in the
 * first scene. Paths name objects through the hierarchy from a root.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One short test for each job the game does.</summary>
public class JobTests : GameTest
{
    /// <summary>
    /// The scene must still be Start 0.9 seconds after the click and must be Game by 1.1 seconds,
    /// which pins the load delay to about one second.
    /// </summary>
    [Fact]
    public void StartScreenShowsTipsAndLoadsTheGameASecondAfterStart()
    {
        Run("click CustomerService/btnCustomerService");
        Assert.True(Find("CustomerService/Tips").activeSelf && Find("CustomerService/btnHide").activeSelf);
        Run("click CustomerService/btnHide");
        Assert.False(Find("CustomerService/Tips").activeSelf || Find("CustomerService/btnHide").activeSelf);
        Run("click CustomerService/btnStart");
        Assert.True(Find("CustomerService/No1").activeSelf && Find("CustomerService/No2").activeSelf);
        Run("wait 0.9");
        Assert.Equal("Start", Scene);
        Run("wait 0.2");
        Assert.Equal("Game", Scene);
    }

    /// <summary>
    /// Each of the 14 enemy groups must hold its Enemy plus exactly five hidden followers with
    /// EnemyFollow, and spare band members 1 and 2 start hidden.
    /// </summary>
    [Fact]
    public void LevelSetUpPlacesThePlayerAndPreparesEnemiesAndCounter()
    {
        StartGame();
        Assert.NotNull(Find("Level/level1(Clone)"));
        Assert.Equal(new Vector2(1280, 720).ToString(), Get<CanvasScaler>("UICanvas").referenceResolution.ToString());
        var spawns = Find("Spawns").transform.Cast<Transform>().Select(t => t.position.ToString());
        Assert.Contains(Find("PlayerRoot").transform.position.ToString(), spawns);
        Assert.Equal("剩余敌人：14", Text("UICanvas/EnemyCountText"));
        for (int i = 0; i < 14; i++)
        {
            Assert.NotNull(Get<EnemyScript>("Enemies/" + i + "/Enemy"));
            var followers = Find("Enemies/" + i).transform.Cast<Transform>().Skip(1).ToList();
            Assert.Equal(5, followers.Count(f => !f.gameObject.activeSelf && f.GetComponent<EnemyFollow>() != null));
        }
        Assert.False(Find("PlayerRoot/Band/1").activeSelf || Find("PlayerRoot/Band/2").activeSelf);
    }

    [Fact]
    public void JoystickSteersTheHeroAndPutsTheCameraBehindIt()
    {
        StartGame();
        Run("down 700 400");
        // (60, 40) is the press point 700,400 less 640,360, the centre of the stub's fixed 1280 by
        // 720 screen.
        Assert.Equal("(60.00, 40.00)", ((RectTransform)Find("UICanvas/Joystick").transform).anchoredPosition.ToString());
        // The drag is (300, 400) from the press, 500 long. The knob sits at (60, 80), the same
        // direction cut to length 100, so the hero must face about (0.6, 0, 0.8).
        Run("drag 1000 800", "wait 1");
        Assert.Equal("(60.00, 80.00)", ((RectTransform)Find("UICanvas/Joystick/Knob").transform).anchoredPosition.ToString());
        var hero = Find(Hero).transform;
        Assert.True(hero.forward.x > 0.5f && hero.forward.z > 0.7f);
        Assert.True(Get<Animator>(Hero).GetBool("Walk") && Get<Animator>(Hero).GetBool("Attack"));
        Assert.Equal((Find(Hero + "/MainPos").transform.position + new Vector3(0, 0, -3)).ToString(), Find("MainCamera").transform.position.ToString());
        // Releasing hides the joystick and stops the walk. A fresh press must not turn the hero,
        // so a press without a drag keeps the last heading.
        Run("up");
        Assert.False(Find("UICanvas/Joystick").activeSelf || Get<Animator>(Hero).GetBool("Walk"));
        var heading = hero.forward.ToString();
        Run("down 700 400");
        Assert.Equal(heading, hero.forward.ToString());
    }

    [Fact]
    public void TouchingAnEnemyGrowsTheBand()
    {
        StartGame();
        // The 1.05 band scale and the (0, 7, -9) camera are the one-member values; the growth rule
        // test checks the same rule at five members.
        Run("touch " + Hero + " Enemies/0/Enemy");
        Assert.True(Find("PlayerRoot/Band/1").activeSelf);
        Assert.NotNull(Get<Follow>("PlayerRoot/Band/1/Model"));
        Assert.NotNull(Get<ControlAnimator>("PlayerRoot/Band/1/Model"));
        Assert.Equal("(1.05, 1.05, 1.05)", Find("PlayerRoot/Band").transform.localScale.ToString());
        Assert.Equal("(0.00, 7.00, -9.00)", Find("MainCamera").transform.position.ToString());
    }

    [Fact]
    public void FollowersTrailTwoSecondsLateAndHoldTheirDistance()
    {
        StartGame();
        // The member added by key A starts 2 units from the hero and must not have moved at 1.9
        // seconds, checked to two decimals. Only after the two-second delay does it close in,
        // ending between 1.4 and 1.5.
        Run("key A", "wait 1.9");
        Assert.Equal(2f, Distance("PlayerRoot/Band/1/Model", Hero), 2);
        Run("wait 0.3");
        Assert.InRange(Distance("PlayerRoot/Band/1/Model", Hero), 1.5f, 1.95f);
        Run("wait 2");
        Assert.InRange(Distance("PlayerRoot/Band/1/Model", Hero), 1.4f, 1.5f);
        Assert.InRange(Distance("Pets/1/Mouse", Hero), 1.25f, 1.3f);
    }

    [Fact]
    public void EnemyPatrolsItsPointsThenChasesAndHaltsNearTheHero()
    {
        StartGame();
        // Each one-second wait must bring enemy 0 one unit nearer to its current patrol point,
        // checked to one decimal place.
        float toFirst = Distance("Enemies/0/Enemy", "Patrols/0/0");
        // Enemy 3 stays in enemy 2's Bip trigger, so by the 4-second mark, past the 1.5-second
        // hold in the Bip rule test, enemy 2 must face enemy 3 within 5 degrees.
        Run("touch Enemies/2/Enemy/Bip Enemies/3/Enemy", "wait 1");
        Assert.Equal(toFirst - 1, Distance("Enemies/0/Enemy", "Patrols/0/0"), 1);
        Run("wait 3");
        var chaser = Find("Enemies/2/Enemy").transform;
        Assert.InRange(Vector3.Angle(chaser.forward, Find("Enemies/3/Enemy").transform.position - chaser.position), 0f, 5f);
        float toSecond = Distance("Enemies/0/Enemy", "Patrols/0/1");
        Run("wait 1");
        Assert.Equal(toSecond - 1, Distance("Enemies/0/Enemy", "Patrols/0/1"), 1);
        // The hero enters enemy 0's Bip and leaves it at once, yet a second later the enemy
        // attacks. After 45 seconds it must stand 1.9 to 2 units from the hero.
        Run("touch " + Hero + " Enemies/0/Enemy/Bip", "part " + Hero + " Enemies/0/Enemy/Bip", "wait 1");
        Assert.True(Get<Animator>("Enemies/0/Enemy").GetBool("EnemyAttack"));
        Run("wait 45");
        Assert.InRange(Distance("Enemies/0/Enemy", Hero), 1.9f, 2f);
    }

    [Fact]
    public void HeroWeaponDefeatsEnemiesAndTheLastOneWins()
    {
        StartGame();
        // StartCollider must come first to switch the hero's weapon on; without it the touch does
        // nothing, as the switched-off weapon rule test shows.
        Run("event " + Hero + " StartCollider", "touch " + Hero + "/Weapon Enemies/3/Enemy");
        Assert.False(Find("Enemies/3").activeSelf);
        Assert.Equal("剩余敌人：13", Text("UICanvas/EnemyCountText"));
        // The loop touches all 14 indexes, including enemy 3, which is already hidden, and the win
        // panel must still appear with time frozen at scale 0.
        for (int i = 0; i < 14; i++) Run("touch " + Hero + "/Weapon Enemies/" + i + "/Enemy");
        Assert.True(Find("UICanvas/WinGame").activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Run("click UICanvas/WinGame/Next", "wait 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("剩余敌人：14", Text("UICanvas/EnemyCountText"));
        Run("event " + Hero + " StartCollider");
        for (int i = 0; i < 14; i++) Run("touch " + Hero + "/Weapon Enemies/" + i + "/Enemy");
        Run("click UICanvas/WinGame/Back", "wait 0.1");
        Assert.Equal("Start", Scene);
    }

    [Fact]
    public void ATouchShowsTheNextEnemyFollowerWhichTrailsItsLeader()
    {
        StartGame();
        Run("touch " + Hero + " Enemies/0/Enemy", "wait 0.1");
        // Child 0 of each group is its Enemy, so GetChild(1) is the first follower. One touch
        // reveals that follower but not child 2.
        var follower = Find("Enemies/0").transform.GetChild(1);
        Assert.True(follower.gameObject.activeSelf);
        Assert.False(Find("Enemies/0").transform.GetChild(2).gameObject.activeSelf);
        // Assert.Same requires the follower's body to share the leader's material instance rather
        // than hold a copy.
        Assert.Same(Get<SkinnedMeshRenderer>("Enemies/0/Enemy/Body").material, follower.Find("Body").GetComponent<SkinnedMeshRenderer>().material);
        var start = follower.position;
        // The follower must stay put for 0.9 seconds after the touch and must have moved toward
        // its leader by 1.4 seconds.
        Run("wait 0.8");
        Assert.Equal(start.ToString(), follower.position.ToString());
        Run("wait 0.5");
        Assert.True(Vector3.Distance(follower.position, Find("Enemies/0/Enemy").transform.position) < Vector3.Distance(start, Find("Enemies/0/Enemy").transform.position));
    }

    [Fact]
    public void AnimationEventsSwitchWeaponColliders()
    {
        StartGame();
        foreach (var (owner, weapon) in new[] { (Hero, Hero + "/Weapon"), ("Enemies/0/Enemy", "Enemies/0/Enemy/Weapon") })
        {
            Assert.False(Get<Collider>(weapon).enabled);
            Run("event " + owner + " StartCollider");
            Assert.True(Get<Collider>(weapon).enabled);
            Run("event " + owner + " CloseCollider");
            Assert.False(Get<Collider>(weapon).enabled);
        }
    }

    [Fact]
    public void EnemyWeaponDefeatsTheHeroAndAnAdRevivesIt()
    {
        StartGame();
        Die();
        Assert.False(Find("PlayerRoot/Band").activeSelf);
        Assert.True(Find("UICanvas/Defeated").activeSelf);
        var oldHero = Find(Hero);
        // Reload must build a new hero object rather than reuse the old one, so Find returns a
        // different instance.
        Run("click UICanvas/Defeated/Reload", "wait 0.1");
        Assert.NotSame(oldHero, Find(Hero));
        Assert.False(Find("UICanvas/Defeated").activeSelf);
        Die();
        // Revive logs an ad call through the Android bridge and shows the band again without a
        // reload.
        Run("click UICanvas/Defeated/Revive");
        Assert.Contains("Android activity: ShowADPanel(1)", log.ToString());
        Assert.True(Find("PlayerRoot/Band").activeSelf);
        Assert.False(Find("UICanvas/Defeated").activeSelf);
    }

    [Fact]
    public void EscapePausesAndExitQuits()
    {
        StartGame();
        Run("key Escape");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Find("UICanvas/ExitGame").activeSelf && Find("UICanvas/NoExit").activeSelf);
        Run("click UICanvas/NoExit");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Find("UICanvas/ExitGame").activeSelf || Find("UICanvas/NoExit").activeSelf);
        // ExitGame ends the run through the engine's quit, which HasQuit reports, and logs the
        // quit message.
        Run("click UICanvas/ExitGame");
        Assert.True(Engine.HasQuit);
        Assert.Contains("程序退出，关闭游戏", log.ToString());
    }

    [Fact]
    public void KeyNAddsTheSecondLevelModel()
    {
        StartGame();
        Run("key N");
        Assert.NotNull(Find("Level/level2(Clone)"));
    }

    [Fact]
    public void AndroidBridgeReachesTheActivityAndReturnsItsAnswers()
    {
        // The bridge is reached through SingletonNoMono, so no scene object or StartGame is
        // needed.
        var caller = SingletonNoMono<SystemCaller>.Instance;
        Assert.Equal(0, caller.QuitGameCtr());
        Assert.Equal(1, caller.IsAdvCallBack());
        Assert.Equal(0, caller.IsAdvTableScreen());
        caller.ShowADTableScreen("splash");
        caller.VIBRATE();
        Assert.Contains("Android activity: ShowADTableScreen(splash)", log.ToString());
        Assert.Contains("Android activity: Shake()", log.ToString());
        caller.ShowQuitPanel();
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void CurrencyAndCommunicatorOutliveLoadsAndNewCopiesGiveWay()
    {
        StartGame();
        Assert.NotNull(Find("Currency").GetComponent<DontDestroyCurrency>());
        var communicator = Get<UICommunicator>("UICommunicator");
        // Die, revive, die and then GameOver Start reload the Start scene. The roots, which in
        // this stub include kept objects, must then hold one Currency and the original
        // UICommunicator, which is also the MonoSingleton instance.
        Die();
        Run("click UICanvas/Defeated/Revive");
        Die();
        Run("click UICanvas/GameOver/Start", "wait 0.1");
        Assert.Equal("Start", Scene);
        var roots = UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects();
        Assert.Equal(1, roots.Count(o => o.GetComponent<DontDestroyCurrency>() != null));
        Assert.Single(roots, o => o.name == "Currency");
        Assert.Same(communicator, roots.Single(o => o.name == "UICommunicator").GetComponent<UICommunicator>());
        Assert.Same(communicator, MonoSingleton<UICommunicator>.Instance);
    }

    [Fact]
    public void RangeTriggerLogsOnlyEnemyContacts()
    {
        StartGame();
        Run("touch " + Hero + " Enemies/0/Enemy", "part " + Hero + " Enemies/0/Enemy");
        Assert.Contains("OnTriggerEnter:=> Enemy1", log.ToString());
        Assert.Contains("OnTriggerExit:=> Enemy1", log.ToString());
        Run("touch " + Hero + " Enemies/0/0", "part " + Hero + " Enemies/0/0");
        Assert.Contains("OnCollisionEnter:=> Enemy1", log.ToString());
        Assert.Contains("OnCollisionExit:=> Enemy1", log.ToString());
        // Split yields one more piece than there are matches, so an unchanged count means touching
        // enemy 0's Bip added no OnTriggerEnter line.
        int before = log.ToString().Split("OnTriggerEnter").Length;
        Run("touch " + Hero + " Enemies/0/Enemy/Bip");
        Assert.Equal(before, log.ToString().Split("OnTriggerEnter").Length);
    }
}
