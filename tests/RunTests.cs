/*
 * Plays the level scene through the host and checks the run: starting, scoring and the clock,
 * ollies, kickflips, grinds, enemy hits and kills, death and timeout, steering, sprite sheets and
 * scene changes, mostly by the printed action names and the player's state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The skate run's jobs, from the level scene.</summary>
public class RunTests : GameTest
{
    [Fact]
    public void AnyKeySkatesScoringByTheMultiplierWhileTheClockDrains()
    {
        Start(1);
        Assert.Equal(Player_behaviour.IDLE, State);
        // Alpha1 is a plain key, not Jump, and still starts the skate from IDLE.
        Assert.Equal(new[] { "skate" }, Actions(Run("1 key=Alpha1")));
        GameObject.Find("UI").GetComponent<ScoreManager>().MultiplierValue = 3;
        int score = Player.Score;
        Run("50");
        // 50 frames at multiplier 3 add 150, so one point a frame times the multiplier.
        Assert.Equal(score + 150, Player.Score);
        Assert.Equal(98, Player.Health);
    }

    [Fact]
    public void OllieCrouchesJumpsOnReleaseFallsAndLandsOnItsBoard()
    {
        Skating();
        Player.CanOllie = false;
        Run("1 Jump", "1");
        Assert.Equal(Player_behaviour.SKATE, State);
        Player.CanOllie = true;
        Run("1 Jump");
        Assert.Equal(Player_behaviour.CROUCH, State);
        // The ollie fires on release: the frame after the press prints doOllie.
        Assert.Equal(new[] { "doOllie" }, Actions(Run("1")));
        Assert.Equal(Player_behaviour.OLLIE, State);
        RunUntil(Player_behaviour.FALL);
        Assert.Equal(new[] { "skate" }, Actions(RunUntil(Player_behaviour.SKATE)));
        Assert.False(Player.IsFarFromBoard());
        Assert.True(Player.OnGround);
    }

    [Fact]
    public void AFullChargeIsAHighOllie()
    {
        Skating();
        // A 30-frame hold is a full charge, so the release prints doHighOllie after doOllie.
        Assert.Equal(new[] { "doOllie", "doHighOllie" }, Actions(Run("30 Jump", "1")));
    }

    [Fact]
    public void KickflipStompsOnceItsClipHasPlayedThenLands()
    {
        Skating();
        Run("31 Jump", "5");
        Assert.Equal(new[] { "doKickflip" }, Actions(Run("1 Jump")));
        Assert.Equal(Player_behaviour.KICKFLIP, State);
        Run("49");
        float before = Player.Rigidbody.velocity.y;
        Run("1");
        // The stomp comes on the 50th frame after the kickflip began and cuts vertical velocity by
        // more than 5.
        Assert.True(Player.Rigidbody.velocity.y < before - 5, "stomp");
        Assert.Equal(new[] { "skate" }, Actions(RunUntil(Player_behaviour.SKATE)));
    }

    [Fact]
    public void AKickflipStompedFromAHighOllieLandsOnTheBoard()
    {
        Start(1);
        // A high ollie with a kickflip pressed two frames after release; the stomp must end on the
        // board, with no death.
        string printed = Run("1 Jump", "5", "31 Jump", "2", "1 Jump", "150");
        Assert.DoesNotContain("actionDie", Actions(printed));
        Assert.Equal(Player_behaviour.SKATE, State);
    }

    [Fact]
    public void GrindOnTheRailCrouchesOllieesAndFallsOffItsEnd()
    {
        Skating();
        // 104 frames of skating carry the player up to the rail, so the ollie that follows lands
        // on it.
        Run("104", "1 Jump");
        Assert.Contains("doGrind", Actions(RunUntil(Player_behaviour.GRIND)));
        Run("1 Jump");
        Assert.Equal(Player_behaviour.GRIND_CROUCH, State);
        Run("1");
        Assert.Equal(Player_behaviour.OLLIE, State);
        RunUntil(Player_behaviour.GRIND);
        RunUntil(Player_behaviour.FALL);
        Assert.True(Player.GetX > 17);
        RunUntil(Player_behaviour.SKATE);
    }

    [Fact]
    public void KickflipOntoAnEnemyKillsItAndMelons()
    {
        Skating();
        General_enemy_behaviour enemy = Enemy(3.5f);
        string printed = Run("1 Jump", "18", "1 Jump", "20");
        Assert.Equal(new[] { "doOllie", "doKickflip", "killEnemy", "skate", "doMelon" }, Actions(printed));
        Assert.True(enemy.Dead);
        // The kill adds one point to the special meter.
        Assert.Equal(1, Player.SpecialMeterAmount);
    }

    [Fact]
    public void AnEnemyHitsOnceEvery2sUnlessInGodMode()
    {
        Skating();
        GameObject.Find("UI").GetComponent<ScoreManager>().MultiplierValue = 4;
        Enemy(2);
        Enemy(8);
        int health = Player.Health;
        // One hit in 30 frames, costing 10 health and dropping the multiplier from 4 to 1.
        Assert.Equal(new[] { "actionPlayerHit" }, Actions(Run("30")));
        Assert.Equal(health - 10, Player.Health);
        Assert.Equal(1, GameObject.Find("UI").GetComponent<ScoreManager>().MultiplierValue);
        Assert.True(Player.Blinker.Flashing);
        // 100 frames later the blinking is over and the player's sprite is shown again.
        Run("100");
        Assert.False(Player.Blinker.Flashing);
        Assert.True(GameObject.Find("Jimbo").GetComponent<SpriteRenderer>().enabled);

        Player.GodMode = true;
        Enemy(2);
        Assert.Empty(Actions(Run("30")));
    }

    [Fact]
    public void AHitWithNoHealthLeftKills()
    {
        Skating();
        Player.Health = 5;
        Enemy(2);
        // Health 5 is below the hit's 10, so death follows the hit.
        Assert.Equal(new[] { "actionPlayerHit", "actionDie" }, Actions(Run("30")).Take(2));
        Assert.Equal(Player_behaviour.DIE, State);
    }

    [Fact]
    public void TouchingGroundOffTheBoardDiesAndEndsTheRunOnceAtRest()
    {
        Skating();
        // Moving the player 3 ahead leaves it off its board, so it reaches the ground and dies.
        Player.transform.position = Player.transform.position + new Vector3(3, 0, 0);
        Assert.Equal(new[] { "actionDie" }, Actions(RunUntil(Player_behaviour.DIE)));
        // Death slows time to 0.2; two frames later the level ends with blood and a camera shake,
        // and 60 more frames restore time scale 1.
        Assert.Equal(0.2f, Time.timeScale);
        Assert.True(GameObject.Find("dust(Clone)"));
        string printed = Run("2");
        Assert.Equal(new[] { "levelEnd" }, Actions(printed));
        Assert.True(Level.LevelEnded);
        Assert.True(GameObject.Find("blood(Clone)"));
        Assert.True(GameObject.Find("Main Camera").GetComponent<camera_behaviour>().shaking);
        Run("60");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheClockRunningOutIsATimeout()
    {
        Skating();
        Player.Health = 1;
        // Health 1 runs out within 50 frames; a timeout prints levelEnd before actionDie and stays
        // in TIMEOUT afterwards.
        Assert.Equal(new[] { "levelEnd", "actionDie" }, Actions(Run("50")));
        Assert.Equal(Player_behaviour.TIMEOUT, State);
        Assert.True(Level.LevelEnded);
        Run("150");
        Assert.Equal(Player_behaviour.TIMEOUT, State);
        Assert.Equal(0.1f, Player.GetY, 2); // through its board, resting on the ground
    }

    [Fact]
    public void SteeringChangesSpeedAndTheCameraLead()
    {
        Skating();
        camera_behaviour camera = GameObject.Find("Main Camera").GetComponent<camera_behaviour>();
        // Holding right gives speed 5 and camera lead 1.5, holding left gives 3 and 3.5, and
        // letting go returns to 4 and 2.5.
        Run("60 Horizontal=1");
        Assert.Equal(5f, Player.Speed, 2);
        Assert.Equal(1.5f, camera._horizontal_x_offset, 1);
        Run("120 Horizontal=-1");
        Assert.Equal(3f, Player.Speed, 2);
        Assert.Equal(3.5f, camera._horizontal_x_offset, 1);
        Run("60");
        Assert.Equal(4f, Player.Speed, 1);
        Assert.Equal(2.5f, camera._horizontal_x_offset, 1);
    }

    [Fact]
    public void KeysSwapTheSpriteSheet()
    {
        Skating();
        Run("1 key=Alpha3");
        // Loading one file again gives the same object, so the renderer's sprite must be the first
        // sprite of that sheet itself.
        Assert.Same(Resources.LoadAll<Sprite>("player/jimbo2")[0], GameObject.Find("Jimbo").GetComponent<SpriteRenderer>().sprite);
        Run("1 key=Alpha1");
        Assert.Same(Resources.LoadAll<Sprite>("player/jimbo0")[0], GameObject.Find("Jimbo").GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void CancelReloadsAndAltSpecialGoesToTheMenuStoppingTheMusic()
    {
        Skating();
        Player_behaviour before = Player;
        Run("50", "1 Cancel");
        // Cancel reloads scene 1: the old player is destroyed and the new one has score 0;
        // AltSpecial then loads the menu and stops the music.
        Assert.False(before);
        Assert.Equal(0, Player.Score);
        Assert.Equal(1, Application.loadedLevel);
        Run("1 AltSpecial");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Null(SoundManager.Instance.BackgroundMusic);
    }
}
