// Pickups, fighting with items, healing, the syringe, the item spawner and the rules they rest on.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The Play constants index both Scenes.Pickups and inventory.availableItems, so one number names
/// the same item in each.
/// </summary>
public class ItemTests
{
    /// <summary>
    /// Read through Play.Of on every use, so it always refers to the player of the scene currently
    /// loaded.
    /// </summary>
    static CharacterInventory inventory
    {
        get { return Play.Of<CharacterInventory>(); }
    }

    [Fact]
    public void WalkingIntoAPickupPutsItInHand()
    {
        Play.Arena(false);
        GameObject lying = Object.Instantiate(Scenes.Pickups[Play.Gloves], new Vector3(0, 0, 2), Quaternion.identity);
        // At 5 units a second, 0.3 s of W moves the player about 1.5 toward a pickup lying 2
        // ahead. That is enough to collect it, destroy the lying copy and show the gloves in hand.
        Play.Hold(0.3f, KeyCode.W);
        Assert.True(lying == null);
        Assert.Equal("gloves", inventory.getFirstItemEquipped().name);
        Assert.True(inventory.getFirstItemEquipped().itemObj.activeSelf);
    }

    [Fact]
    public void FullInventoryRefusesAPickupAndLeavesIt()
    {
        Play.Arena(false);
        // Two items fill the inventory. The third pickup stays on the ground, the slots keep their
        // order, and the gloves' hand object stays hidden.
        Play.Pick(Play.Chair);
        Play.Pick(Play.Knife);
        GameObject lying = Play.Pick(Play.Gloves);
        Engine.Frame();
        Assert.True(lying != null);
        Assert.Equal(new[] { "chair", "knife" }, inventory.inventorySlots.Select(i => i.name));
        Assert.False(inventory.availableItems[Play.Gloves].itemObj.activeSelf);
    }

    [Fact]
    public void ChairHits50TwiceThenLeavesTheHand()
    {
        GameObject enemy = Play.Foe();
        Play.Pick(Play.Chair);
        // A chair hit takes 50. Engine.Run(4) waits out the 4 s between attacks that the jab test
        // shows, the second hit empties the bar, and 1.5 s later the chair is out of the hand.
        Play.Hold(0.1f, KeyCode.Space);
        Assert.Equal(50, Play.Hp(enemy));
        Engine.Run(4);
        Assert.True(inventory.hasItemEqupped());
        Play.Hold(0.1f, KeyCode.Space);
        Assert.Equal(0, Play.Hp(enemy));
        Engine.Run(1.5f);
        Assert.False(inventory.hasItemEqupped());
        Assert.False(inventory.availableItems[Play.Chair].itemObj.activeSelf);
    }

    [Fact]
    public void UsedUpItemGivesWayToTheNext()
    {
        GameObject enemy = Play.Foe();
        // The knife empties a full bar in one hit. The gloves picked up after it stay hidden until
        // the knife is used up, and are in hand a second later.
        Play.Pick(Play.Knife);
        Play.Pick(Play.Gloves);
        Assert.False(inventory.availableItems[Play.Gloves].itemObj.activeSelf);
        Play.Hold(0.1f, KeyCode.Space);
        Assert.Equal(0, Play.Hp(enemy));
        Engine.Run(1);
        Assert.Equal("gloves", inventory.getFirstItemEquipped().name);
        Assert.False(inventory.availableItems[Play.Knife].itemObj.activeSelf);
        Assert.True(inventory.availableItems[Play.Gloves].itemObj.activeSelf);
    }

    [Fact]
    public void HealingAdds20To74UpToTheMaximum()
    {
        Play.Arena(false);
        // At 90 HP a heal stops at the maximum of 100. At 20 HP it adds between 20 and 74, so HP
        // lands between 40 and 94.
        Play.Of<CharacterHealth>().inflictDamage(10);
        Play.Pick(Play.Healing);
        Assert.Equal(100, Play.Hp(Play.Player));
        Play.Of<CharacterHealth>().inflictDamage(80);
        Play.Pick(Play.Healing);
        Assert.InRange(Play.Hp(Play.Player), 40, 94);
    }

    [Fact]
    public void SyringeSpeedsUpToAtMost8For10Seconds()
    {
        Play.Arena(false);
        // The syringe raises the speed from 5 to 8. It is still 8 at 9.5 s and back to 5 by 10.5
        // s.
        Play.Pick(Play.Syringe);
        Assert.Equal(8, Play.Of<CharacterMovement>().MovementSpeed);
        Engine.Run(9.5f);
        Assert.Equal(8, Play.Of<CharacterMovement>().MovementSpeed);
        Engine.Run(1);
        Assert.Equal(5, Play.Of<CharacterMovement>().MovementSpeed);
        // A second syringe 5 s into a boost restarts the 10 s, counted from that second dose, and
        // does not push the speed above 8.
        Play.Pick(Play.Syringe);
        Engine.Run(5);
        Play.Pick(Play.Syringe);
        Engine.Run(9.5f);
        Assert.Equal(8, Play.Of<CharacterMovement>().MovementSpeed);
        Engine.Run(1);
        Assert.Equal(5, Play.Of<CharacterMovement>().MovementSpeed);
    }

    [Fact]
    public void PickupAppearsEvery20SecondsAtASpawnPoint()
    {
        Play.Arena(false);
        Engine.Run(19.9f);
        // Pickups are the trigger spheres not tagged PlayerHitbox, the same filter Program's
        // status uses. None exists before 20 s, then exactly one appears at one of the three spawn
        // points.
        Assert.DoesNotContain(Object.FindObjectsOfType<SphereCollider>(), c => c.isTrigger && c.tag != "PlayerHitbox");
        Engine.Run(0.2f);
        SphereCollider pickup = Object.FindObjectsOfType<SphereCollider>().Single(c => c.isTrigger && c.tag != "PlayerHitbox");
        Assert.Contains(pickup.transform.position.ToString(), new[] { "(-4.00, 0.00, 4.00)", "(4.00, 0.00, -4.00)", "(-4.00, 0.00, -4.00)" });
    }
}
