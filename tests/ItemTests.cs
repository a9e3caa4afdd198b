/*
 * Drives the main scene frame by frame through Play and checks item pickup, stacking and the timed
 * message panel. Shown reads the panel as null whenever it is hidden.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ItemTests
{
    /// <summary>
    /// Returning null instead of leftover text while the panel is inactive lets Assert.Null confirm
    /// that a message has run out.
    /// </summary>
    static string Shown => MessageManager.instance.messagePanel.activeSelf ? MessageManager.instance.messageText.text : null;

    [Fact]
    public void PickedItemIsAddedShownAndGoneWhenTheSceneLoadsAgain()
    {
        Play.Load("Main_scene");
        Play.Run("A x42");
        Assert.Equal("Key", InventarManager.instance.items[0].itemName);
        Assert.Equal("Picked up: Key", Shown);
        Play.Run("- x125");
        Assert.Null(Shown);
        // This reload goes through SceneManager instead of Play.Load, so the managers and
        // inventory survive. The picked Key stays gone while Evidence comes back.
        SceneManager.LoadScene("Main_scene");
        Play.Run("- x2");
        Assert.Null(Play.Find("Key"));
        Assert.NotNull(Play.Find("Evidence"));
    }

    [Fact]
    public void EvidenceBringsTheQuestMessageForFiveSeconds()
    {
        Play.Load("Main_scene");
        Play.Put("Player", -8, 0);
        Play.Run("- x126");
        Assert.StartsWith("Quest has been updated", Shown);
        Play.Run("- x249");
        Assert.NotNull(Shown);
        Play.Run("-");
        Assert.Null(Shown);
    }

    [Fact]
    public void SameIdStacks()
    {
        Play.Load("Main_scene");
        InventarManager.instance.AddItem(new Item { itemName = "Key", id = 1, quantity = 1 });
        Play.Run("A x42");
        Assert.Single(InventarManager.instance.items);
        Assert.Equal(2, InventarManager.instance.items[0].quantity);
    }

    [Fact]
    public void MessagesShowInTurnEachForItsDuration()
    {
        Play.Load("Main_scene");
        MessageManager.instance.ShowMessage("one", 1);
        MessageManager.instance.ShowMessage("two", 0.5f);
        // The two messages queue. After 49 frames the one-second "one" is still up, and the 50th
        // frame brings "two". That puts the frame rate at 50 a second, so "two" lasts 25 frames.
        Play.Run("- x49");
        Assert.Equal("one", Shown);
        Play.Run("-");
        Assert.Equal("two", Shown);
        Play.Run("- x24");
        Assert.Equal("two", Shown);
        Play.Run("-");
        Assert.Null(Shown);
    }
}
