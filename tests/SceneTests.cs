/*
 * Checks scene changes and the persistent managers. It covers menu buttons, doors with their sound
 * and mappings, saving and restoring positions on E, managers surviving a reload, the DoorManager,
 * inventory and GameManager lookups, and AudioManager by name. The menu test also runs
 * Program.Main on scripted console input.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneTests
{
    [Fact]
    public void MenuButtonsLoadTheirScenesAndQuitEndsTheProgram()
    {
        Play.Load("Menu");
        // Each click happens in the scene the previous one loaded, so the order matters: Menu must
        // bring the menu back before StartGame.
        foreach (var (button, scene) in new[] { ("Uvod", "uvodneSlova"), ("OpenControls", "controls"), ("Menu", "Menu"), ("StartGame", "Main_scene") })
        {
            Play.Run("click " + button);
            Assert.Equal(scene, Engine.scene);
        }
        // Main reads commands from standard input. After QuitGame the output is only Koniec, with
        // nothing from the StartGame line that follows.
        Console.SetIn(new StringReader("click QuitGame\nclick StartGame\n"));
        var output = new StringWriter();
        Console.SetOut(output);
        Program.Main();
        Assert.Equal("Koniec", output.ToString().Trim());
    }

    [Fact]
    public void DoorLoadsItsSceneWithASoundAndIsRemembered()
    {
        Play.Load("Main_scene");
        // Walking up for 45 frames reaches the house door.
        Assert.Contains("Sound: door_open (volume 0.8, pitch 1)", Play.Run("W x45"));
        Assert.Equal("House", Engine.scene);
        Assert.Equal("house", DoorManager.instance.GetLastExitDoor());
    }

    [Fact]
    public void DoorWithoutAMappingLogsAndStays()
    {
        Play.Load("Main_scene");
        // Walking down reaches the shed door, which has no scene mapping.
        Assert.Contains("Error: No scene mapping found for door ID: shed", Play.Run("S x45"));
        Assert.Equal("Main_scene", Engine.scene);
    }

    [Fact]
    public void EntryWithESavesThePositionAndItComesBack()
    {
        Play.Load("Main_scene");
        // E at the start position does nothing. At (-5, 4.5) it enters House and saves that spot
        // under Main_scene.
        Play.Run("E");
        Assert.Equal("Main_scene", Engine.scene);
        Play.Put("Player", -5, 4.5f);
        Play.Run("-", "E");
        Assert.Equal("House", Engine.scene);
        Assert.Equal(new Vector2(-5, 4.5f), GameManager.GetLastPlayerPosition("Main_scene"));
        Play.Put("Player", 0, -2);
        // E in House with the player at its exit (0, -2) returns to Main_scene and puts the player
        // back on the saved spot.
        Assert.Contains("RESTORED PREVIOUS POSITION", Play.Run("-", "E", "-"));
        Assert.Equal("Main_scene", Engine.scene);
        Play.AssertAt("Player", -5, 4.5f);
    }

    [Fact]
    public void HouseExitWithEAtTheExitSavesThePositionAndLoadsTheTagsScene()
    {
        Play.Load("House");
        // The exit only responds at (0, -2), and it saves that spot under House.
        Play.Put("Player", 1, 2);
        Play.Run("E");
        Assert.Equal("House", Engine.scene); // away from the exit: nothing
        Play.Put("Player", 0, -2);
        Play.Run("-", "E");
        Assert.Equal("Main_scene", Engine.scene);
        Assert.Equal(new Vector2(0, -2), GameManager.GetLastPlayerPosition("House"));
    }

    [Fact]
    public void ManagersPersistAndReloadedCopiesGo()
    {
        Play.Load("Main_scene");
        Play.Run("A x50");
        var managers = new MonoBehaviour[] { GameManager.Instance, DoorManager.instance, AudioManager.instance, GameStateManager.instance, InventarManager.instance };
        // The Key is already picked after 50 frames of A. Reloading through SceneManager keeps the
        // same manager instances, one object each, and the inventory, while the Key stays gone.
        SceneManager.LoadScene("Main_scene");
        Play.Run("-", "-");
        Assert.Equal(managers, new MonoBehaviour[] { GameManager.Instance, DoorManager.instance, AudioManager.instance, GameStateManager.instance, InventarManager.instance });
        foreach (MonoBehaviour m in managers) Assert.Single(Engine.Objects, g => g.name == m.gameObject.name);
        Assert.True(InventarManager.instance.HasItem(1));
        Assert.Null(Play.Find("Key"));
    }

    [Fact]
    public void LookUpsAnswerFromMappingsInventoryAndPositions()
    {
        Play.Load("Main_scene");
        DoorManager doors = DoorManager.instance;
        Assert.Equal("House", doors.GetSceneNameByDoorId("house"));
        Assert.Null(doors.GetSceneNameByDoorId("shed"));
        // The spawn point depends on the scene asked for: (0, -2) in House and the zero vector in
        // Main_scene.
        Assert.Equal(new Vector3(0, -2, 0), doors.GetSpawnPosition("house", "House"));
        Assert.Equal(new Vector3(0, 0, 0), doors.GetSpawnPosition("house", "Main_scene"));
        Assert.Equal("House", doors.GetMappingForDoor("house").sceneName);
        Assert.Null(doors.GetMappingForDoor("shed"));
        Assert.Null(doors.GetLastExitDoor());
        Assert.False(InventarManager.instance.HasItem(1));
        Assert.Equal(Vector2.zero, GameManager.GetLastPlayerPosition("Main_scene"));
        GameManager.SavePlayerPosition("Main_scene", new Vector2(1, 2));
        // A second save for the same scene replaces the first.
        GameManager.SavePlayerPosition("Main_scene", new Vector2(3, 4));
        Assert.Equal(new Vector2(3, 4), GameManager.GetLastPlayerPosition("Main_scene"));
    }

    [Fact]
    public void SoundsPlayByNameAndAnUnknownNameWarns()
    {
        Play.Load("Main_scene");
        // Play.Log captures a direct call. The name DoorOpen plays the door_open clip at volume
        // 0.8 and pitch 1.
        Assert.Equal("Sound: door_open (volume 0.8, pitch 1)", Play.Log(() => AudioManager.instance.Play("DoorOpen")).Trim());
        Assert.Equal("Warning: Sound: Bell not found!", Play.Log(() => AudioManager.instance.Play("Bell")).Trim());
    }
}
