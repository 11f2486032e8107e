// The scenes, the menu, the crowd and the animations' ends.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Scene changes are checked by the active scene's name, at times just before and just after each
/// switch.
/// </summary>
public class SceneTests
{
    static string scene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    [Fact]
    public void ScenesFollowEachOther()
    {
        Scenes.Load(Scenes.First);
        // The first scene lasts 5 s and gives way to Intro.
        Engine.Run(4.9f);
        Assert.Equal(Scenes.First, scene);
        Engine.Run(0.2f);
        Assert.Equal("Intro", scene);
        Transform text = Object.FindObjectsOfType<IntrotoMainmenu>()[0].transform;
        float y = text.position.y;
        Engine.Run(0.5f);
        // The intro text falls 120 * 30 = 3600 in 0.5 s, has stopped at -9000 by 4.8 s later, and
        // the game scene follows.
        Assert.Equal(y - 120 * 30, text.position.y);
        Engine.Run(4.3f);
        Assert.Equal(-9000, text.position.y);
        Engine.Run(0.2f);
        Assert.Equal("Scene", scene);

        Scenes.Load("YouWin");
        // YouWin leads to Theme after 5 s, and Theme leads to the game scene after another 5 s.
        Engine.Run(5.1f);
        Assert.Equal("Theme", scene);
        Engine.Run(5.1f);
        Assert.Equal("Scene", scene);
    }

    [Fact]
    public void MenuButtonsSwapMenuAndGame()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        bool menuShown()
        {
            // FindObjectsOfType only finds components on active objects, so an active Transform
            // named MainMenu means the menu is showing.
            return Object.FindObjectsOfType<Transform>().Any(t => t.name == "MainMenu");
        }
        Scenes.Load("Scene");
        Assert.True(menuShown());
        Assert.False(Play.Player.activeInHierarchy);
        Scenes.Menu.StartGame();
        Engine.Frame();
        Assert.False(menuShown());
        Assert.True(Play.Player.activeInHierarchy);
        Assert.Equal("1 / 2", Scenes.WaveText.text);
        Scenes.Menu.EnableMenu();
        Assert.True(menuShown());
        Assert.False(Play.Player.activeInHierarchy);
        Assert.False(Scenes.HealthBar.gameObject.activeInHierarchy);
        // Exit is seen through Application.quitting, the same event Program uses to stop reading
        // input.
        Scenes.Menu.Exit();
        Assert.True(quit);
    }

    [Fact]
    public void CrowdCheersOrClapsWithRandomFacesAgainEvery30Seconds()
    {
        Play.Arena(false, 1);
        CrowdRandomDesign[] crowd = Object.FindObjectsOfType<CrowdRandomDesign>();
        string looks()
        {
            return string.Join(" ", crowd.Select(c =>
            {
                Animator a = c.GetComponent<Animator>();
                // Each crowd member either cheers or claps, never both and never neither. Its look
                // is the material name plus the cheering flag.
                Assert.NotEqual(a.GetBool("isCheering"), a.GetBool("isClapping"));
                return c.GetComponentInChildren<SkinnedMeshRenderer>().material.name + a.GetBool("isCheering");
            }));
        }
        string first = looks();
        Engine.Run(29.9f);
        // With seed 1, the looks stay the same for 29.9 s and change by 30.1 s. Across the two
        // draws there are both cheering and clapping members.
        Assert.Equal(first, looks());
        Engine.Run(0.2f);
        string next = looks();
        Assert.NotEqual(first, next);
        Assert.Contains("True", first + next);
        Assert.Contains("False", first + next);
    }

    // The Animator calls these when its state plays or ends; its controller is an asset, so the
    // test calls them as it would.
    [Fact]
    public void AnimationsEndWhenTheirTimeRunsOut()
    {
        Animator animator = new GameObject("Boxer").AddComponent<Animator>();
        // These two differ only in their second argument: 0.6 is treated as still playing and 1 as
        // over.
        var playing = new AnimatorStateInfo("Jab", 0.6f, 0.5f);
        var over = new AnimatorStateInfo("Jab", 1f, 0.5f);
        animator.SetBool("isJabbing", true);
        new DisableLeftJab().OnStateUpdate(animator, playing, 0);
        Assert.True(animator.GetBool("isJabbing"));
        new DisableLeftJab().OnStateUpdate(animator, over, 0);
        Assert.False(animator.GetBool("isJabbing"));
        // Each left-jab exit raises jabCount, so two exits make 2. After the right jab's update
        // and exit, isJabbing is off and jabCount is back to 0.
        new DisableLeftJab().OnStateExit(animator, over, 0);
        new DisableLeftJab().OnStateExit(animator, over, 0);
        Assert.Equal(2, animator.GetInteger("jabCount"));
        animator.SetBool("isJabbing", true);
        new DisableRightJab().OnStateUpdate(animator, playing, 0);
        Assert.True(animator.GetBool("isJabbing"));
        new DisableRightJab().OnStateUpdate(animator, over, 0);
        new DisableRightJab().OnStateExit(animator, over, 0);
        Assert.False(animator.GetBool("isJabbing"));
        Assert.Equal(0, animator.GetInteger("jabCount"));

        var punching = new AnimatorStateInfo("Punch", 0.7f, 2.5f);
        var nearlyOver = new AnimatorStateInfo("Punch", 0.8f, 2.5f);
        animator.SetBool("isPunchingAI", true);
        // The punch's flag survives at 0.7 and is cleared at 0.8. DisableCharePunch at 0.8 clears
        // both the punch flag and the loading flag.
        new DisablePunch().OnStateUpdate(animator, punching, 0);
        Assert.True(animator.GetBool("isPunchingAI"));
        new DisablePunch().OnStateUpdate(animator, nearlyOver, 0);
        Assert.False(animator.GetBool("isPunchingAI"));
        animator.SetBool("isPunching", true);
        animator.SetBool("isLoadingPunch", true);
        new DisableCharePunch().OnStateUpdate(animator, nearlyOver, 0);
        Assert.False(animator.GetBool("isPunching") || animator.GetBool("isLoadingPunch"));
    }
}
