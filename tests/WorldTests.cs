/*
 * Checks the level's world through the host: the camera's lead, rise, zoom and stop at the level
 * end, endless ground and buildings, removal of passed objects, spawning, the menu camera shake,
 * and how the host reads input lines.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The level's world: cameras, endless ground, spawners and ScreenEnd; and the host's input.</summary>
public class WorldTests : GameTest
{
    static Vector3 At(string name) { return GameObject.Find(name).transform.position; }

    [Fact]
    public void TheCameraLeadsRisesZoomsAndItsContainerFollowsUntilTheEnd()
    {
        TakeShoe();
        Run("20");
        // The camera leads the player by 2.4 to 2.7 and its container stays within 0.1 of it.
        Assert.InRange(At("Main Camera").x - Player.GetX, 2.4f, 2.7f);
        Assert.InRange(At("camera_container").x - At("Main Camera").x, -0.1f, 0.1f);
        float rest = At("Main Camera").y;
        Camera camera = GameObject.Find("Main Camera").GetComponent<Camera>();
        Enemy(3.5f);
        Run("1 Jump", "18", "1 Jump");
        RunUntil(Player_behaviour.POWERUP);
        while (Player.GetY < 7.5f && Player.Rigidbody.velocity.y > 0) Run("1");
        // The powerup jump is now above y 7.5 or already falling.
        Run("10");
        // High up, the camera follows on y, has risen more than 1 and zoomed out past 5.5; 30
        // frames after landing it is back to 5.
        Assert.True(GameObject.Find("Main Camera").GetComponent<camera_behaviour>().FollowTargetOnY);
        Assert.True(At("Main Camera").y > rest + 1);
        Assert.True(camera.orthographicSize > 5.5f);
        RunUntil(Player_behaviour.SKATE);
        Run("30");
        Assert.Equal(5f, camera.orthographicSize, 3);

        Level.LevelEnded = true;
        // With LevelEnded set the container no longer follows, so its x is unchanged after 20
        // frames.
        float x = At("camera_container").x;
        Run("20");
        Assert.Equal(x, At("camera_container").x);
    }

    [Fact]
    public void GroundAndBuildingsGoOnAndPassedThingsAreRemoved()
    {
        Skating();
        float screenStart = At("ScreenEnd").x;
        // This dx puts the enemy at screenStart + 1 whatever the player's x: with ScreenEnd at -8
        // and the player at 2, dx is -9 and the enemy lands at -7.
        General_enemy_behaviour enemy = Enemy(screenStart + 1 - Player.GetX), killed = Enemy(2);
        killed.SetState(Player_behaviour.DIE);
        GameObject[] passed = {
            Object.Instantiate(GameObject.Find("cloud"), new Vector3(screenStart + 1, 3, 0), Quaternion.identity),
            Object.Instantiate(GameObject.Find("tree_spawner").GetComponent<tree_spawner>().subSprites[0], new Vector3(screenStart + 1, 1.5f, 0), Quaternion.identity),
            Object.Instantiate(GameObject.Find("foreground_spawner").GetComponent<foreground_spawner>().subSprites[0], new Vector3(screenStart + 1, -0.5f, 0), Quaternion.identity) };
        // No action in the first 60 frames: the enemy behind and the dead one give no hit.
        Assert.Empty(Actions(Run("60")));
        Run("360");
        Assert.False(enemy);
        Assert.False(killed);
        Assert.DoesNotContain(enemy, Level.Enemies);
        Assert.DoesNotContain(killed, Level.Enemies);
        Assert.All(passed, go => Assert.False(go));
        // Over 420 frames the scene's own ground is gone and clones carry on under the named
        // layers.
        Assert.False(GameObject.Find("ground"));
        Assert.Equal("2 - gameplay", GameObject.Find("ground(Clone)").transform.parent.name);
        Assert.Equal("3 - background_buildings", GameObject.Find("backBuildings(Clone)").transform.parent.name);
        Assert.Equal("4 - front_buildings", GameObject.Find("frontBuildings(Clone)").transform.parent.name);
        Assert.Equal(Player_behaviour.SKATE, State);
    }

    [Fact]
    public void SpawnersWorkWhileThePlayerMovesAndEnemiesStopAtTheEnd()
    {
        Start(1);
        // While the player is IDLE nothing spawns; after the jump starts the skate, enemies,
        // clouds, trees and items appear.
        Run("400");
        Assert.Empty(Level.Enemies);
        Assert.False(GameObject.Find("cloud(Clone)"));
        Run("1 Jump", "400");
        Assert.NotEmpty(Level.Enemies);
        Assert.True(GameObject.Find("cloud(Clone)"));
        Assert.Contains(Enumerable.Range(0, 4), i => GameObject.Find("tree" + i + "(Clone)"));
        Assert.Contains(Enumerable.Range(0, 6), i => GameObject.Find("item" + i + "(Clone)"));
        Player.GodMode = true;
        Level.LevelEnded = true;
        int count = Level.Enemies.Count;
        Run("400");
        // Once the level has ended no enemy is added, so the count can only stay or fall.
        Assert.True(Level.Enemies.Count <= count);
    }

    [Fact]
    public void TheMenuCameraShakesForAThirdOfTheFpsThenGoesBack()
    {
        Start(0);
        main_menu_camera_behaviour camera = GameObject.Find("Main Camera").GetComponent<main_menu_camera_behaviour>();
        Run("1");
        Vector3 rest = camera.transform.position;
        camera.Shaking = true;
        int frames = 0;
        while (camera.Shaking && frames < 100) { Run("1"); frames++; }
        // 50 / 3 is integer division, 16 frames.
        Assert.Equal(50 / 3, frames);
        Assert.Equal(rest, camera.transform.position);
    }

    [Fact]
    public void TheLevelSamplePlaysItsJobsAndTheHostSkipsWhatItCannotRead()
    {
        Start(1);
        Assert.Equal("", Run("# a comment"));
        // Lines whose count or value does not parse are echoed as skipped and run nothing.
        Assert.Equal("skipped: x Jump\n", Run("x Jump").Replace("\r", ""));
        Assert.Equal("skipped: 2 Horizontal=fast\n", Run("2 Horizontal=fast").Replace("\r", ""));
        // A count of 3 runs three frames but prints one status line, for frame 3.
        Assert.Equal("frame=3 state=0 x=0.0 score=0 health=100 special=0 enemies=0\n", Run("3").Replace("\r", ""));
        string printed = Run(File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "host", "level.txt")));
        string[] jobs = { "skate", "doOllie", "doHighOllie", "doKickflip", "doGrind", "actionPlayerHit", "killEnemy", "doMelon", "doSpecial", "specialKill", "actionDie", "levelEnd" };
        Assert.Equal(jobs.OrderBy(j => j), Actions(printed).Distinct().OrderBy(j => j));
        // The sample ends back in the menu, scene 0.
        Assert.Equal(0, Application.loadedLevel);
    }
}
