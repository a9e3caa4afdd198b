/*
 * Checks the non-player characters by placing the player with Play.Put, stepping frames and
 * watching positions, the log and Engine.scene. It covers the walker's walk-and-pause cycle, the
 * policeman's chase, catch and bolt stun, the lose and win triggers, the dog's bark and a bubble
 * that appears beside a character. Approach and BoltAt are shared setups. BoltAt first idles 80
 * frames, which clears the bolt cooldown.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class NpcTests
{
    [Fact]
    public void WalkerWalksThreeToFiveSecondsThenPausesWithinItsRadius()
    {
        Play.Load("Main_scene");
        var moving = new List<bool>();
        var at = new List<Vector3> { Play.At("Walker") };
        // at holds the start position plus one entry per frame, so moving[i] compares the position
        // after frame i with the one before it.
        for (int i = 0; i < 400; i++)
        {
            Play.Run("-");
            at.Add(Play.At("Walker"));
            moving.Add(Vector3.Distance(at[i + 1], at[i]) > 0);
        }
        // Searching from index 1 finds the first still frame f, and walk is f - 1. pause counts
        // the still frames up to the next moving one. For moving = T,T,T,F,F,T: f = 3, walk = 2,
        // the next move is at 5, and pause = 5 - 2 - 1 = 2.
        int walk = moving.IndexOf(false, 1) - 1, pause = moving.IndexOf(true, walk + 1) - walk - 1;
        // at[walk + 1] is where the last walking frame ended, and it must lie within 20 units of
        // the start.
        Assert.True(Vector3.Distance(at[walk + 1], at[0]) <= 20);
        Assert.InRange(walk * Engine.frameTime, 3f, 5f);
        Assert.InRange(pause * Engine.frameTime, 0.5f, 2f);
    }

    [Fact]
    public void PolicemanChasesOnlyWithinChaseRangeAndCatches()
    {
        Play.Load("Main_scene");
        // At (25, 12) the player is outside chase range, so the policeman hardly closes in. At
        // (17, 0) it closes 0.06 units in one frame.
        Assert.True(Approach(25, 12) < 0.05f);
        Assert.Equal(0.06f, Approach(17, 0), 3);
        // Standing 0.9 units left of the policeman, a single frame is enough to be caught.
        Play.Put("Player", Play.At("Policeman").x - 0.9f, Play.At("Policeman").y);
        Play.Run("-");
        Assert.Equal("LOST", Engine.scene);
    }

    // How much nearer one frame brings the policeman to the player put at (x, y).
    static float Approach(float x, float y)
    {
        Play.Put("Player", x, y);
        float before = Vector3.Distance(Play.At("Policeman"), Play.At("Player"));
        Play.Run("-");
        return before - Vector3.Distance(Play.At("Policeman"), Play.At("Player"));
    }

    [Fact]
    public void BoltStopsThePolicemanForTwoSeconds()
    {
        Play.Load("Main_scene");
        BoltAt("Policeman");
        Vector3 police = Play.At("Policeman");
        Play.Run("- x75", "A Space", "-", "- x95"); // a second bolt 1.5 s later restarts the two seconds
        Assert.Equal(police, Play.At("Policeman"));
        // The policeman is still standing 96 frames after the second bolt. Six more frames pass
        // 100 frames, which is two seconds at 50 a second, and it moves again.
        Play.Run("- x6");
        Assert.NotEqual(police, Play.At("Policeman"));
    }

    [Fact]
    public void PlayerNearObject2Loses()
    {
        Play.Load("Main_scene");
        // One frame at this spot, near Object2, ends in the LOSE scene.
        Play.Put("Player", 8, -8.5f);
        Play.Run("-");
        Assert.Equal("LOSE", Engine.scene);
    }

    [Fact]
    public void BoltOnTheMayorWins()
    {
        Play.Load("Main_scene");
        BoltAt("Mayor");
        Assert.Equal("WON", Engine.scene);
    }

    // Waits out the cooldown, then casts a bolt leftward onto the character from 2.5 units away.
    static void BoltAt(string name)
    {
        Play.Run("- x80");
        Vector3 target = Play.At(name);
        // With A pressed the player faces left, and the bolt appears 2 units ahead and 0.25 up.
        // That lands it 0.5 to the right of the target's x and level with its y.
        Play.Put("Player", target.x + 2.5f, target.y - 0.25f);
        Play.Run("A Space", "-");
    }

    [Fact]
    public void NpcsWithoutAPlayerLogAnError()
    {
        Play.Load("Main_scene");
        Object.FindObjectOfType<NPC_Policeman>().player = null;
        Object.FindObjectOfType<NPC_Primator>().player = null;
        string log = Play.Run("- x10");
        // Split gives one more piece than there are matches, so Length - 1 counts the messages:
        // two over ten frames.
        Assert.Equal(2, log.Split("Error: Player reference is not set").Length - 1);
    }

    [Fact]
    public void DogBarksOnceAnApproach()
    {
        Play.Load("Main_scene");
        Play.Put("Player", 5, -3.5f);
        Assert.Contains("Sound: bark", Play.Run("-"));
        // Staying close brings no second bark. Leaving for (0, 0) and returning brings another
        // one.
        Assert.DoesNotContain("bark", Play.Run("- x5"));
        Play.Put("Player", 0, 0);
        Play.Run("-");
        Play.Put("Player", 5, -3.5f);
        Assert.Contains("Sound: bark", Play.Run("-"));
    }

    [Fact]
    public void ObjectAppearsBesideTheCharacterOnceFollowsAndGoes()
    {
        Play.Load("Main_scene");
        Play.Put("Player", -5, -3.5f);
        Play.Run("- x5");
        Play.AssertAt("Bubble(Clone)", -4.6f, -4.2f);
        // Moving the quest giver carries the single bubble to (-4.6, -3.2), 0.4 right of it and
        // 0.8 above. So the bubble follows that character, not the player.
        Play.Put("QuestGiver", -5, -4);
        Play.Run("-");
        Assert.Single(Engine.Objects, g => g.name == "Bubble(Clone)");
        Play.AssertAt("Bubble(Clone)", -4.6f, -3.2f);
        Play.Put("Player", 0, 0);
        Play.Run("-");
        Assert.Null(Play.Find("Bubble(Clone)"));
        // With player2 cleared, the component logs its warning instead of acting.
        Object.FindObjectOfType<CreateObjectFromPlayer>().player2 = null;
        Assert.Contains("Warning: Referencia", Play.Run("-"));
    }
}
