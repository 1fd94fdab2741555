/*
 * Drives the level scene through the host a few frames at a time and checks the special move, the
 * shoe power-up and pickups leaving the screen, mostly by the action names the host prints.
 */
using UnityEngine;
using Xunit;

/// <summary>The special move, the shoe power-up and pickups, from the level scene.</summary>
public class PowerTests : GameTest
{
    [Fact]
    public void AFullMeterSpecialKillsEveryLiveEnemyThenSkates()
    {
        Skating();
        General_enemy_behaviour first = Enemy(6), second = Enemy(7), dead = Enemy(8);
        dead.SetState(Player_behaviour.DIE);
        // Four points do not fire the special, so the press prints nothing; the fifth point makes
        // the next press work.
        Player.AddRemoveSpecial(4);
        Assert.Empty(Actions(Run("1 Special", "1")));
        Player.AddRemoveSpecial(1);
        // Two kills for three enemies, since the one already set to DIE is skipped.
        Assert.Equal(new[] { "doSpecial", "specialKill", "specialKill" }, Actions(Run("1 Special")));
        Assert.Equal(Player_behaviour.SUPERPOWER, State);
        Assert.True(first.Dead && second.Dead);
        Assert.Equal(0, Player.SpecialMeterAmount);
        Assert.Equal(new[] { "skate" }, Actions(RunUntil(Player_behaviour.SKATE, 60)));
    }

    [Fact]
    public void TheShoeTurnsAReboundIntoAPowerupJumpThatEndsFalling()
    {
        PowerupShoe shoe = TakeShoe();
        Enemy(3.5f);
        string printed = Run("1 Jump", "18", "1 Jump", "20");
        Assert.Equal(new[] { "doOllie", "doKickflip", "killEnemy", "skate" }, Actions(printed));
        Assert.Equal(Player_behaviour.POWERUP, State);
        Assert.True(shoe.Activated);
        Assert.True(Player.Rigidbody.velocity.y > 300 * 0.02f);
        Player.AddRemoveSpecial(5);
        // In POWERUP a full meter's Special press prints nothing.
        Assert.Empty(Actions(Run("1 Special")));
        RunUntil(Player_behaviour.FALL);
        Assert.Null(Player.ActivePowerup);
        Assert.False(shoe.Activated);
        RunUntil(Player_behaviour.SKATE);
    }

    [Fact]
    public void DeathDeactivatesThePowerup()
    {
        TakeShoe();
        Player.SetState(Player_behaviour.DIE);
        Assert.Null(Player.ActivePowerup);
    }

    [Fact]
    public void APickupPassingTheScreenStartGoesWithItsParticles()
    {
        Skating();
        GameObject shoe = GameObject.Find("shoe"), particles = GameObject.Find("shoe_particles");
        shoe.transform.position = new Vector3(GameObject.Find("ScreenEnd").transform.position.x + 1, 5, 0);
        Run("30");
        // A destroyed Unity object converts to false, so these check that both were removed.
        Assert.False(shoe);
        Assert.False(particles);
    }
}
