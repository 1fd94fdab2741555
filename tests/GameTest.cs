using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a host scene and drives it with input lines, as the host does.</summary>
public abstract class GameTest
{
    protected StringWriter output = new StringWriter();
    protected Game game;
    int read;

    protected LevelManager Level { get { return GameObject.Find("LevelManager").GetComponent<LevelManager>(); } }
    protected Player_behaviour Player { get { return Level.Player; } }

    protected void Start(int scene) { game = new Game(scene, output); }

    /// <summary>Runs the lines and gives what they printed.</summary>
    protected string Run(params string[] lines)
    {
        foreach (string line in lines) game.Run(line);
        string all = output.ToString(), added = all.Substring(read);
        read = all.Length;
        return added;
    }

    protected static string[] Actions(string printed)
    {
        return printed.Split('\n').Where(l => l.Contains(" action=")).Select(l => l.Substring(l.IndexOf("action=") + 7).Trim()).ToArray();
    }

    /// <summary>The level's skating player, after it left IDLE.</summary>
    protected void Skating()
    {
        Start(1);
        Run("1 Jump", "2");
    }

    /// <summary>The shoe placed where the player skates through it.</summary>
    protected PowerupShoe TakeShoe()
    {
        Skating();
        PowerupShoe shoe = GameObject.Find("shoe").GetComponent<PowerupShoe>();
        shoe.transform.position = new Vector3(Player.GetX + 2, 1, 0);
        Run("30");
        Assert.Same(shoe, Player.ActivePowerup);
        Assert.False(shoe.GetComponent<SpriteRenderer>().enabled);
        return shoe;
    }

    /// <summary>An enemy as enemy_spawner makes it, dx ahead of the player.</summary>
    protected General_enemy_behaviour Enemy(float dx)
    {
        General_enemy_behaviour template = GameObject.FindWithTag("enemy_jock").GetComponent<General_enemy_behaviour>();
        General_enemy_behaviour enemy = Object.Instantiate(template, new Vector3(Player.GetX + dx, 0.4f, 0), Quaternion.identity);
        Level.AddEnemy(enemy);
        return enemy;
    }

    protected int State { get { return Player.GetState(); } }

    /// <summary>Runs frame by frame until the player is in that state, at most limit frames.</summary>
    protected string RunUntil(int state, int limit = 300)
    {
        string printed = "";
        for (int i = 0; i < limit && State != state; i++) printed += Run("1");
        Assert.Equal(state, State);
        return printed;
    }
}
