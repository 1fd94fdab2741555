/*
 * Checks that SoundManager plays clips and Resources paths, logs a missing path, reuses finished
 * pooled sounds, and swaps and stops looping music, reading what goes to the console.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>SoundManager's pooled sounds and music, and the menu's sound buttons.</summary>
public class SoundTests : GameTest
{
    /// <summary>What the speaker's stand-in and the log print while the lines run.</summary>
    string Heard(params string[] lines)
    {
        TextWriter console = Console.Out;
        var heard = new StringWriter();
        Console.SetOut(heard);
        // Console output goes to a buffer and is restored in finally, even if Run throws, so later
        // output is not lost.
        try { Run(lines); }
        finally { Console.SetOut(console); }
        return heard.ToString();
    }

    [Fact]
    public void TheMenuButtonsPlayAClipAndAResourcesPath()
    {
        Start(0);
        // Carriage returns are dropped so the check holds where the newline is \r\n.
        Assert.Equal("play example_1\n", Heard("1 click=soundTest 1").Replace("\r", ""));
        Assert.Equal("play sound_example_2\n", Heard("1 click=soundTest 2").Replace("\r", ""));
    }

    [Fact]
    public void AMissingPathIsLoggedAndPlaysNothing()
    {
        Start(0);
        TextWriter console = Console.Out;
        var heard = new StringWriter();
        Console.SetOut(heard);
        try { SoundManager.Instance.playSound("sounds/nope"); }
        finally { Console.SetOut(console); }
        Assert.Equal("AudioClip not found in: sounds/nope\n", heard.ToString().Replace("\r", ""));
    }

    [Fact]
    public void AFinishedSoundIsTakenAgainFromThePool()
    {
        Start(0);
        AudioClip clip = Resources.Load<AudioClip>("sounds/hit");
        SoundManager.Instance.playSound(clip);
        PooledSound sound = GameObject.Find("PooledSound").GetComponent<PooledSound>();
        SoundManager.Instance.playSound(clip);
        // The first sound is still playing, so the second play makes a second PooledSound.
        Assert.Equal(2, SoundManager.Instance.GetComponentsInChildren<PooledSound>().Length);
        Run("10");
        // After 10 frames both have finished, gone inactive and returned to the pool; the next
        // play takes the first one again.
        Assert.Equal(2, SoundManager.Instance.pool.Count);
        Assert.False(sound.gameObject.activeSelf);
        SoundManager.Instance.playSound(clip);
        Assert.True(sound.gameObject.activeSelf);
        Assert.Single(SoundManager.Instance.pool);
    }

    [Fact]
    public void MusicLoopsReplacesTheLastAndStopsOnDeath()
    {
        Skating();
        PooledSound levelMusic = SoundManager.Instance.BackgroundMusic;
        Assert.True(levelMusic.GetComponent<AudioSource>().loop);
        Assert.Equal("level", SoundManager.Instance.LevelMusicPlaying);
        Run("100");
        Assert.True(levelMusic.GetComponent<AudioSource>().isPlaying);

        SoundManager.Instance.playMusic(Resources.Load<AudioClip>("sounds/music"));
        PooledSound music = SoundManager.Instance.BackgroundMusic;
        // Starting other music stops the level music.
        Assert.False(levelMusic.GetComponent<AudioSource>().isPlaying);
        SoundManager.Instance.SetBackgroundMusicVolume(0.5f);
        Assert.Equal(0.5f, music.GetComponent<AudioSource>().volume);

        Player.SetState(Player_behaviour.DIE);
        // Death clears the music and stops it.
        Assert.Null(SoundManager.Instance.BackgroundMusic);
        Assert.False(music.GetComponent<AudioSource>().isPlaying);
        while (SoundManager.Instance.pool.Contains(music)) SoundManager.Instance.playSound(Resources.Load<AudioClip>("sounds/platform"));
        // By now a sound has taken the old music object from the pool again, and that reuse must
        // have reset its 0.5 volume to 1.
        Assert.Equal(1f, music.GetComponent<AudioSource>().volume);
    }
}
