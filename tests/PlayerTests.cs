/*
 * Checks player control frame by frame: walk speed and animator values, sprint with its bar and
 * cooldown, the bolt and its cooldown bar, the P flash, tile logging, the camera, the Tab map,
 * wall contact and pickup of tagged items. Movement finds the player_movement component to read
 * its sprintBar and progressBar fill. A line such as "A x31" holds A for 31 frames, at 50 frames a
 * second.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
    static player_movement Movement => Object.FindObjectOfType<player_movement>();

    [Fact]
    public void WalksAtMoveSpeedAndTellsTheAnimator()
    {
        Play.Load("Main_scene");
        Play.Run("A x31");
        // The first frame moves by the input read in the frame before, as in Unity.
        Assert.Equal(-3f, Play.At("Player").x, 3);
        Animator animator = Play.Find("Player").GetComponent<Animator>();
        Assert.Equal(-1f, animator.GetFloat("Horizontal"));
        Assert.Equal(0f, animator.GetFloat("Vertical"));
        Assert.Equal(1f, animator.GetFloat("Speed"));
    }

    [Fact]
    public void SprintDoublesSpeedDrainsTheBarAndItRefills()
    {
        Play.Load("Main_scene");
        // After the 80-frame cooldown, 21 sprint frames, 20 of them moving, cover 4 units. That is
        // 0.2 a frame, double the walk, and the bar drops to 0.8, 0.01 a frame.
        Play.Run("- x80", "A LeftShift x21");
        Assert.Equal(-4f, Play.At("Player").x, 3);
        Assert.Equal(0.8f, Movement.sprintBar.fillAmount, 3);
        // Forty idle frames are enough to refill the 0.2 that was used.
        Play.Run("- x40");
        Assert.Equal(1f, Movement.sprintBar.fillAmount);
        Play.Run("A LeftShift x105"); // the bar runs empty after 100 frames and ends the sprint
        float x = Play.At("Player").x;
        Play.Run("A LeftShift x10");
        // Shift is still held but the sprint is over, so ten frames cover 1 unit, walking speed.
        Assert.Equal(-1f, Play.At("Player").x - x, 3);
    }

    [Fact]
    public void SprintNeedsAFullBarAndTheCooldownOver()
    {
        Play.Load("Main_scene");
        Assert.Equal(-1f, WalkedWithShift(), 3); // cooldown running
        Play.Run("- x80", "A LeftShift x10");
        Assert.Equal(-1f, WalkedWithShift(), 3); // bar part-filled
    }

    // How far ten frames of A with LeftShift pressed anew take the player already walking left.
    static float WalkedWithShift()
    {
        // Walking first means every measured frame already carries movement from the frame before.
        Play.Run("A x5");
        float x = Play.At("Player").x;
        Play.Run("A LeftShift x10");
        return Play.At("Player").x - x;
    }

    [Fact]
    public void BoltAppearsAheadTurnedAndIsGoneAfterAnInstant()
    {
        Play.Load("Main_scene");
        Assert.Contains("Sound: bolt", Play.Run("- x80", "A Space"));
        Transform bolt = Play.Find("Bolt(Clone)").transform;
        // The player has not moved yet, so the bolt sits 2 units ahead to the left and 0.25 up.
        Assert.Equal(-2f, bolt.position.x, 3);
        Assert.Equal(0.25f, bolt.position.y, 3);
        Assert.Equal(-1f, bolt.right.y, 3); // facing left, then turned 90 degrees
        Play.Run("- x3");
        Assert.Null(Play.Find("Bolt(Clone)"));
        // The cooldown bar restarts near empty and is full again 78 frames after the cast.
        Assert.True(Movement.progressBar.fillAmount < 0.1f);
        Play.Run("- x75");
        Assert.Equal(1f, Movement.progressBar.fillAmount);
    }

    [Fact]
    public void NoBoltWhileTheCooldownRuns()
    {
        Play.Load("Main_scene");
        // 70 frames are too few for the cooldown. The Space after 81 frames casts and restarts it,
        // so Space 40 frames later stays silent.
        Assert.DoesNotContain("Sound", Play.Run("- x70", "Space"));
        Play.Run("- x10", "Space", "- x40");
        Assert.DoesNotContain("Sound", Play.Run("Space"));
        Assert.Null(Play.Find("Bolt(Clone)"));
    }

    [Fact]
    public void LogsTheTileKindWhenItChanges()
    {
        Play.Load("Main_scene");
        string log = Play.Run("D x40");
        Assert.Contains("Current tile: grass", log);
        Assert.Contains("Current tile: road", log);
        // Further frames on the same kind of tile log nothing, because only a change is logged.
        Assert.DoesNotContain("Current tile", Play.Run("- x10", "D x5"));
    }

    [Fact]
    public void CameraClosesPartOfTheGapAndKeepsItsDepth()
    {
        Play.Load("Main_scene");
        Play.Put("Player", 8, 0);
        Play.Run("-");
        // From 8 units away, one frame brings the camera to x 1, and its z stays at -10.
        Play.AssertAt("Main Camera", 1, 0, -10);
        // Without a target, the camera stays where it is.
        Play.Find("Main Camera").GetComponent<Follow_script>().target = null;
        Play.Run("- x5");
        Play.AssertAt("Main Camera", 1, 0, -10);
    }

    [Fact]
    public void FlashOnPIsWhiteTurnedAndGoneAfterDisplayTime()
    {
        Play.Load("Main_scene");
        Play.Put("Player", 1, 2);
        Assert.Contains("blesk", Play.Run("P"));
        GameObject flash = Play.Find("Flash(Clone)");
        Play.AssertAt("Flash(Clone)", 1, 2);
        // The flash's right axis points up, so it is turned 90 degrees.
        Assert.Equal(1f, flash.transform.right.y, 3);
        Assert.Equal(Color.white, flash.GetComponent<Renderer>().material.color);
        // It lasts 25 frames, which is half a second.
        Play.Run("- x24");
        Assert.NotNull(Play.Find("Flash(Clone)"));
        Play.Run("-");
        Assert.Null(Play.Find("Flash(Clone)"));
    }

    [Fact]
    public void TabShowsAndHidesTheMap()
    {
        Play.Load("Main_scene");
        // The map starts hidden. Tab shows it, and a second Tab a frame later hides it.
        Play.Run("-");
        Assert.Null(Play.Find("Map"));
        Play.Run("Tab");
        Assert.NotNull(Play.Find("Map"));
        Play.Run("-", "Tab");
        Assert.Null(Play.Find("Map"));
    }

    [Fact]
    public void TabWithoutAMapWarns()
    {
        Play.Load("Main_scene");
        Object.FindObjectOfType<DeactivateObjectOnEscape>().objectToDeactivate = null;
        Assert.Contains("Warning: Object to deactivate is not assigned!", Play.Run("-", "Tab"));
    }

    [Fact]
    public void LogsWhileTouchingTheWall()
    {
        Play.Load("Main_scene");
        Play.Put("Player", 4.5f, 0);
        Play.Run("-");
        // The message repeats on each frame of contact and stops once the player is away.
        Assert.Contains("Wall collided with Player", Play.Run("-"));
        Assert.Contains("Wall collided with Player", Play.Run("-"));
        Play.Put("Player", 0, 0);
        Assert.DoesNotContain("collided", Play.Run("-"));
    }

    [Fact]
    public void PicksUpA3DItemTaggedPickable()
    {
        Play.Load("Main_scene");
        // An untagged coin stays after twenty frames of walking down onto it. Once tagged again
        // and walked onto from the origin, it is picked up and removed.
        Play.Find("Coin").tag = "Untagged";
        Play.Run("S x20");
        Assert.Empty(InventarManager.instance.items);
        Play.Find("Coin").tag = "PickableItem";
        Play.Put("Player", 0, 0);
        Play.Run("-", "S x20");
        Assert.Equal(1, InventarManager.instance.items.Find(i => i.itemName == "Coin").quantity);
        Assert.Null(Play.Find("Coin"));
    }
}
