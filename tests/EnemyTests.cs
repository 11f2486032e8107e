// Health and death, the enemy's fight and the waves, and the rules they rest on.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Every test begins with Play.Arena or Play.Foe, which load the arena scene through Scenes.Load
/// and start the game, because the engine's state is static and shared from one test to the next.
/// </summary>
public class EnemyTests
{
    [Fact]
    public void DamageShrinksTheBarAndADeadPlayerLosesAfter1Second()
    {
        Play.Arena(false);
        Play.Of<CharacterHealth>().inflictDamage(30);
        // The bar is twice the HP wide, so a width of 140 is the 70 HP left after 30 damage from
        // full health.
        Assert.Equal(140, Scenes.HealthBar.GetComponent<RectTransform>().sizeDelta.x);
        // The further 70 brings HP to zero. Moving and attacking stop at once, but the scene only
        // changes after about a second: it is still the arena at 0.9 s and the theme scene by 1.1
        // s.
        Play.Of<CharacterHealth>().inflictDamage(70);
        Assert.False(Play.Of<CharacterMovement>().CanMove);
        Assert.False(Play.Of<CharacterFighting>().CanAttack);
        Engine.Run(0.9f);
        Assert.Equal("Scene", SceneManager.GetActiveScene().name);
        Engine.Run(0.2f);
        Assert.Equal("Theme", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DeadEnemyLeavesTheWaveAndGoesAfter5Seconds()
    {
        GameObject enemy = Play.Foe();
        // Foe stops the AI, so it is switched on again here to see that death switches it off.
        enemy.GetComponent<EnemyAI>().enabled = true;
        enemy.GetComponent<CharacterHealth>().inflictDamage(100);
        Assert.True(enemy.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Dead"));
        Assert.False(enemy.GetComponent<EnemyAI>().enabled);
        Play.Hold(0.1f, KeyCode.Space);
        // The count of 2 includes the dead enemy: its disabled EnemyAI is still found, because
        // FindObjectsOfType only checks that the GameObject is active.
        Assert.Equal(0, Play.Hp(enemy));
        Assert.Equal(2, Object.FindObjectsOfType<EnemyAI>().Length);
        // The body is still there 4.8 s later and gone by 5 s. A destroyed object compares equal
        // to null through the stub's == operator.
        Engine.Run(4.8f);
        Assert.True(enemy != null);
        Engine.Run(0.2f);
        Assert.True(enemy == null);
    }

    [Fact]
    public void EnemyWalksUpAndJabs()
    {
        // Seed 3 fixes the AI's random choices. The enemy walks in from its spawn point to about a
        // metre from the player within 2 s, and 3 s later it has jabbed once: 20 off 100 leaves
        // 80.
        Play.Arena(true, 3);
        GameObject enemy = Object.FindObjectsOfType<EnemyAI>()[0].gameObject;
        Engine.Run(2);
        Assert.InRange(enemy.transform.position.x, 1, 1.2f);
        Engine.Run(3);
        Assert.True(enemy.GetComponent<Animator>().GetBool("isJabbing"));
        Assert.Equal(80, Play.Hp(Play.Player));
    }

    /// <summary>
    /// Holding H for 6 s covers the approach and the attack. With seed 3 the enemy jabs and the
    /// blocking player loses nothing. With seed 0 it punches, and the player is left with 80, so
    /// the punch took 20.
    /// </summary>
    [Theory]
    [InlineData(3, "isJabbing", 100)]
    [InlineData(0, "isPunchingAI", 80)]
    public void BlockingPlayerTakesNothingFromAJabAndHalfAPunch(int seed, string attack, int hp)
    {
        Play.Arena(true, seed);
        Play.Hold(6, KeyCode.H);
        Assert.True(Object.FindObjectsOfType<EnemyAI>()[0].GetComponent<Animator>().GetBool(attack));
        Assert.Equal(hp, Play.Hp(Play.Player));
    }

    [Fact]
    public void WavesSpawnOneEnemyAtATimeThenYouWin()
    {
        Play.Arena();
        Assert.Equal("1 / 2", Scenes.WaveText.text);
        for (int i = 0; i < 3; i++)
        {
            EnemyAI[] enemies = Object.FindObjectsOfType<EnemyAI>();
            Assert.Single(enemies, e => e.enabled);
            // Each new enemy appears at x = 8. The frames around the kill let the spawner see the
            // death and bring the next one; the third kill shows "3 / 2" and the win scene is
            // active.
            Assert.Equal("(8.00, 0.00, 0.00)", enemies.Last().transform.position.ToString());
            Engine.Frame();
            enemies.Last().GetComponent<CharacterHealth>().inflictDamage(100);
            Engine.Frame();
            Assert.Equal(i < 2 ? "2 / 2" : "3 / 2", Scenes.WaveText.text);
        }
        Assert.Equal("YouWin", SceneManager.GetActiveScene().name);
    }
}
