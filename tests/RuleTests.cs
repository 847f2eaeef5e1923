/*
 * Each test pins one rule that the feature tests rest on: the joystick radius and walk speed, band
 * growth, Bip target timing, follower cloning, the weapon switch, and the death and pause panels.
 * They use the same commands and checks as the feature tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The branches that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void KnobWithinTheRadiusStaysAndAttackingWalksAtOneAndAHalf()
    {
        StartGame();
        float z = Find(Hero).transform.position.z;
        // The press lands on 640,360, the screen centre, and the attacking hero must still move
        // 1.5 units forward during the one-second wait.
        Run("down 640 360", "wait 1");
        Assert.Equal(z + 2f / 30 + 1.5f, Find(Hero).transform.position.z, 3);
        Run("drag 670 400");
        // (30, 40) is the drag less the press, 50 long. That is short of the 100 to which the
        // joystick job test clamps, so the knob keeps the full offset.
        Assert.Equal("(30.00, 40.00)", ((RectTransform)Find("UICanvas/Joystick/Knob").transform).anchoredPosition.ToString());
    }

    [Fact]
    public void GrowingPastTheSpareMembersBuildsMembersWithOneFollowEach()
    {
        StartGame();
        Run("key A", "key A", "wait 0.1");
        var first = Find("PlayerRoot/Band/1").transform.position;
        Assert.Equal((first + new Vector3(0, 0, -2)).ToString(), Find("PlayerRoot/Band/2").transform.position.ToString());
        Run("key A", "key A", "key A", "wait 0.1");
        foreach (var name in new[] { "3", "4", "5" })
        {
            var member = Find("PlayerRoot/Band/" + name);
            Assert.Equal(Vector3.one.ToString(), member.transform.localScale.ToString());
            // GetComponentsInParent walks from the model up through its member, the band and
            // beyond, so Assert.Single means exactly one Follow on the whole chain.
            Assert.Single(member.transform.GetChild(0).GetComponentsInParent<Follow>());
        }
        // 1.28 is 1.05 to the fifth power (about 1.276) for five members. The camera rises 1 and
        // backs off 1 per member, from (0, 7, -9) at one member to (0, 11, -13) at five.
        Assert.Equal("(1.28, 1.28, 1.28)", Find("PlayerRoot/Band").transform.localScale.ToString());
        Assert.Equal("(0.00, 11.00, -13.00)", Find("MainCamera").transform.position.ToString());
    }

    [Fact]
    public void BipTriggerTakesAStayingTargetAfterOneAndAHalfSecondsAndDropsItAfterFiveAndAHalf()
    {
        StartGame();
        var bip = Get<BipTrigger>("Enemies/0/Enemy/Bip");
        var other = Get<Collider>("Enemies/1/Enemy");
        // At 1.4 seconds it is too soon and at 1.6 the target is held, and by 5.6 seconds the
        // target is gone. These waits bracket the 1.5 and 5.5 seconds in the test name.
        Run("touch Enemies/0/Enemy/Bip Enemies/1/Enemy", "wait 1.4");
        Assert.Null(bip.ThisOnCollider);
        Run("wait 0.2");
        Assert.Same(other, bip.ThisOnCollider);
        Run("wait 4");
        Assert.Null(bip.ThisOnCollider);
    }

    [Fact]
    public void BipTriggerDropsATargetWhoseParentIsHidden()
    {
        StartGame();
        var bip = Get<BipTrigger>("Enemies/0/Enemy/Bip");
        Run("touch Enemies/0/Enemy/Bip Enemies/1/Enemy", "wait 1.6");
        Assert.NotNull(bip.ThisOnCollider);
        Run("event " + Hero + " StartCollider", "touch " + Hero + "/Weapon Enemies/1/Enemy", "wait 0.1");
        Assert.Null(bip.ThisOnCollider);
    }

    [Fact]
    public void SixthEnemyFollowerIsAClone()
    {
        StartGame();
        for (int i = 0; i < 5; i++) Run("touch " + Hero + " Enemies/0/Enemy", "part " + Hero + " Enemies/0/Enemy");
        Assert.Null(Find("Enemies/0").transform.Find("Clone"));
        Run("touch " + Hero + " Enemies/0/Enemy");
        Assert.True(Find("Enemies/0/Clone").activeSelf);
        // The seven children are the Enemy, the five prepared followers and the Clone built by the
        // sixth touch.
        Assert.Equal(7, Find("Enemies/0").transform.childCount);
    }

    [Fact]
    public void SwitchedOffWeaponHitsNothing()
    {
        StartGame();
        Run("touch " + Hero + "/Weapon Enemies/3/Enemy");
        Assert.True(Find("Enemies/3").activeSelf);
        Assert.Equal("剩余敌人：14", Text("UICanvas/EnemyCountText"));
    }

    [Fact]
    public void SecondDeathShowsGameOverWhoseStartGoesToTheStartScene()
    {
        StartGame();
        Die();
        Assert.False(Find("UICanvas/GameOver").activeSelf);
        Run("click UICanvas/Defeated/Revive");
        Die();
        Assert.True(Find("UICanvas/GameOver").activeSelf);
        Run("click UICanvas/GameOver/Start", "wait 0.1");
        Assert.Equal("Start", Scene);
    }

    [Fact]
    public void EscapeTwiceResumes()
    {
        StartGame();
        Run("key Escape", "key Escape");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Find("UICanvas/ExitGame").activeSelf || Find("UICanvas/NoExit").activeSelf);
    }
}
