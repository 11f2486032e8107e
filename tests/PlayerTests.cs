// Walking, blocking, the jab, the charged punch and the emotes, and the rules they rest on.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test loads the arena through Play, and Play.Foe also waits 4 s so the player may jab at
/// once.
/// </summary>
public class PlayerTests
{
    [Fact]
    public void KeysWalkAndTurnThePlayer()
    {
        Play.Arena(false);
        Animator animator = Play.Of<Animator>();
        Input.Press(KeyCode.W);
        Engine.Run(0.5f);
        // At 5 units a second, 0.5 s of W reaches z ≈ 2.5. While walking along +z, the player's
        // forward points along +x.
        Assert.InRange(Play.Player.transform.position.z, 2.3f, 2.7f);
        Assert.Equal(CharacterMovement.Directions.Forward, Play.Of<CharacterMovement>().lookingDirection);
        Assert.True(animator.GetBool("isMoving"));
        Assert.Equal(1, animator.GetFloat("movementZ"));
        Assert.InRange(Play.Player.transform.forward.x, 0.99f, 1);
        Input.Release(KeyCode.W);
        Play.Hold(0.5f, KeyCode.A);
        Assert.InRange(Play.Player.transform.position.x, -2.7f, -2.3f);
        Assert.Equal(CharacterMovement.Directions.Left, Play.Of<CharacterMovement>().lookingDirection);
        // Play.Hold runs one more frame after letting go of the key, so isMoving is already off.
        Assert.False(animator.GetBool("isMoving"));

        // With CanMove false, holding D leaves x where A put it.
        Play.Of<CharacterMovement>().CanMove = false;
        Play.Hold(0.5f, KeyCode.D);
        Assert.InRange(Play.Player.transform.position.x, -2.7f, -2.3f);
    }

    [Fact]
    public void HoldingHBlocksAndSlows()
    {
        Play.Arena(false);
        Input.Press(KeyCode.H);
        Engine.Frame();
        Assert.True(Play.Of<CharacterMovement>().IsBlocking);
        Assert.True(Play.Of<Animator>().GetBool("isBlocking"));
        // Blocking sets the speed to 2, so 0.5 s of W covers about 1 instead of 2.5.
        Assert.Equal(2, Play.Of<CharacterMovement>().MovementSpeed);
        Play.Hold(0.5f, KeyCode.W);
        Assert.InRange(Play.Player.transform.position.z, 0.9f, 1.2f);
        Input.Release(KeyCode.H);
        Engine.Frame();
        Assert.False(Play.Of<CharacterMovement>().IsBlocking);
        Assert.Equal(5, Play.Of<CharacterMovement>().MovementSpeed);
        // When the speed is 2 before blocking, it is still 2 after letting go of H, so ending a
        // block does not force 5.
        Play.Of<CharacterMovement>().MovementSpeed = 2;
        Play.Hold(0.1f, KeyCode.H);
        Assert.Equal(2, Play.Of<CharacterMovement>().MovementSpeed);
    }

    [Fact]
    public void JabHitsTheEnemyInFrontOnceEvery4Seconds()
    {
        GameObject enemy = Play.Foe();
        // A jab takes 20. The one about 1.1 s later does nothing, and the one about 4.3 s after
        // the first takes 20 more.
        Play.Hold(0.1f, KeyCode.Space);
        Assert.Equal(80, Play.Hp(enemy));
        Engine.Run(1);
        Play.Hold(0.1f, KeyCode.Space);
        Assert.Equal(80, Play.Hp(enemy));
        Engine.Run(3);
        Play.Hold(0.1f, KeyCode.Space);
        Assert.Equal(60, Play.Hp(enemy));
    }

    [Fact]
    public void FullyLoadedPunchHits40()
    {
        GameObject enemy = Play.Foe();
        // Holding F loads the punch and stops movement, and nothing hits at 9.5 s. Letting go at
        // 10.5 s deals 40, and the player can move again.
        Input.Press(KeyCode.F);
        Engine.Run(1);
        Assert.True(Play.Of<Animator>().GetBool("isLoadingPunch"));
        Assert.False(Play.Of<CharacterMovement>().CanMove);
        Engine.Run(8.5f);
        Assert.Equal(100, Play.Hp(enemy));
        Engine.Run(1);
        Input.Release(KeyCode.F);
        Engine.Frame();
        Assert.Equal(60, Play.Hp(enemy));
        Assert.True(Play.Of<CharacterMovement>().CanMove);
    }

    [Fact]
    public void PunchLetGoEarlyDoesNothing()
    {
        GameObject enemy = Play.Foe();
        // Letting go after 8 s of loading deals no damage and clears isLoadingPunch, so a full
        // load takes more than 8 s.
        Play.Hold(8, KeyCode.F);
        Engine.Run(1);
        Assert.Equal(100, Play.Hp(enemy));
        Assert.False(Play.Of<Animator>().GetBool("isLoadingPunch"));
        Assert.True(Play.Of<CharacterMovement>().CanMove);
    }

    [Fact]
    public void BlockingEnemyTakesNothingFromAJabAndHalfAPunch()
    {
        GameObject enemy = Play.Foe();
        // A blocking enemy takes nothing from a jab and 20 from a full punch, half of the 40.
        enemy.GetComponent<EnemyAI>().isBlocking = true;
        Play.Hold(0.1f, KeyCode.Space);
        Assert.Equal(100, Play.Hp(enemy));
        Play.Hold(10.5f, KeyCode.F);
        Assert.Equal(80, Play.Hp(enemy));
    }

    [Fact]
    public void EmoteStopsMovingAndAttackingWhileHeld()
    {
        Play.Arena(false);
        // While J is held, isDabbing is on and both moving and attacking stop; one frame after
        // letting go, both are back.
        Input.Press(KeyCode.J);
        Engine.Frame();
        Assert.True(Play.Of<Animator>().GetBool("isDabbing"));
        Assert.False(Play.Of<CharacterMovement>().CanMove);
        Assert.False(Play.Of<CharacterFighting>().CanAttack);
        Input.Release(KeyCode.J);
        Engine.Frame();
        Assert.False(Play.Of<Animator>().GetBool("isDabbing"));
        Assert.True(Play.Of<CharacterMovement>().CanMove);
        Assert.True(Play.Of<CharacterFighting>().CanAttack);
    }
}
