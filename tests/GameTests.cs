/*
 * Each test restarts the game with Game.Start and drives it through Game.Play, as a typed line
 * would. It then reads the scene from Engine.objects by the names SampleScene gives its objects.
 * Engine, Input and SceneManager are static, so state carries from call to call; the scene load
 * from Start clears objects and coroutines on the next frame. Spawn places and kinds are random,
 * so some tests loop until the case they need appears.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// plays the example's own scenes frame by frame, as a player would
public class GameTests
{
    /// <summary>
    /// First throws when no object has the name, for example after a scene change has removed it.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.First(o => o.name == name);

    static T Get<T>(string name) => Find(name).GetComponent<T>();

    static GameObject[] PowerUps() => GameObject.FindGameObjectsWithTag("powerup");

    // presses X on the intro, then lets SampleScene start and spawn
    static PlayerController StartPlaying()
    {
        Game.Start();
        Game.Play(1, 0f, true);
        // The two further frames run SampleScene's Awake and Start and let the spawner begin.
        Game.Play(2);
        return Get<PlayerController>("Player");
    }

    [Fact]
    public void IntroTypesOneLetterEveryTenthOfASecond()
    {
        Game.Start();
        // The first frame loads the intro. The next 50, at 0.02 s each, make one second, which at
        // the rate in the test's name is ten letters.
        Game.Play(51);
        Assert.Equal(Get<TypeWriterEffect>("Text").fullText[..10], Get<Text>("Text").text);
    }

    [Fact]
    public void XOnTheIntroLoadsSampleScene()
    {
        StartPlaying();
        Assert.Equal("SampleScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PlayerWalksThreeUnitsASecond()
    {
        StartPlaying();
        Game.Play(50, 1f);
        Game.Play(25, -0.5f);
        // 50 frames at axis 1 are one second, so 3 units. 25 frames at -0.5 are half a second at
        // half speed, so -0.75. From x 0 that ends at 2.25.
        Assert.Equal(2.25f, Find("Player").transform.position.x, 3);
    }

    [Fact]
    public void PowerUpsSpawnEveryFifthOfASecondWithTheirKind()
    {
        StartPlaying();
        // 45 frames are 0.9 s of play.
        Game.Play(45);
        Assert.Equal(5, PowerUps().Length);
        foreach (var powerUp in PowerUps())
        {
            Assert.InRange(powerUp.transform.position.x, -2.03f, 0.6f);
            Assert.InRange(powerUp.transform.position.y, 1f, 2f);
            // The animator's poweruptype integer, used as an index into this list, must name the
            // same kind as the sprite.
            Assert.Equal(new[] { "", "confidence", "romance", "finance" }[powerUp.GetComponent<Animator>().GetInteger("poweruptype")], powerUp.GetComponent<SpriteRenderer>().sprite.name);
        }
    }

    [Fact]
    public void PowerUpsFallHalfToOneUnitASecondAndVanishAtTheFloor()
    {
        StartPlaying();
        var powerUp = PowerUps()[0];
        float y = powerUp.transform.position.y;
        Game.Play(50, 0.5f); // out of the way
        Assert.InRange(y - powerUp.transform.position.y, 0.5f, 1f);
        Game.Play(250);
        Assert.DoesNotContain(powerUp, Engine.objects);
        // The floor's top is at -0.9 and a power-up is 0.15 high, so a box just resting on the
        // floor is centred at -0.825.
        Assert.InRange(powerUp.transform.position.y, -0.85f, -0.8f);
    }

    [Theory]
    [InlineData("confidence", "ConfidenceBar")]
    [InlineData("romance", "RomanceBar")]
    [InlineData("finance", "FinanceBar")]
    public void CaughtPowerUpPlaysItsClipAndFillsItsBar(string kind, string bar)
    {
        StartPlaying();
        GameObject powerUp = null;
        // Kinds are random, so the test waits, up to 1000 frames, for one of the wanted kind.
        for (int i = 0; i < 1000 && powerUp == null; i++)
        {
            Game.Play(1);
            powerUp = PowerUps().FirstOrDefault(p => p.GetComponent<SpriteRenderer>().sprite?.name == kind);
        }
        float x = powerUp.transform.position.x, fill = 0f;
        // The player moves 0.06 per frame (3 units a second times 0.02 s), and the sign gives the
        // direction. A power-up at x -1.2, for example, takes 20 frames at axis -1.
        Game.Play((int)Math.Round(Math.Abs(x) / 0.06f), Math.Sign(x));
        var output = new StringWriter();
        Console.SetOut(output);
        for (int i = 0; i < 300 && Engine.objects.Contains(powerUp); i++)
        {
            // The buffer is emptied before each frame, so after the loop it holds only the output
            // of the frame that removed the power-up.
            output.GetStringBuilder().Clear();
            // The fill is read before each frame, so it ends as the value from just before the
            // catch, which should then add 0.05.
            fill = Get<Image>(bar).fillAmount;
            Game.Play(1);
        }
        Assert.Contains("(plays collected)", output.ToString());
        Assert.Equal(fill + 0.05f, Get<Image>(bar).fillAmount, 3);
    }

    [Fact]
    public void AllStatsAt80WinStopSpawningAndHidePowerUps()
    {
        var player = StartPlaying();
        Game.Play(30);
        Assert.NotEmpty(PowerUps());
        player.ChangeConfidence(80);
        player.ChangeRomance(80);
        player.ChangeFinance(80);
        Game.Play(1);
        Assert.StartsWith("You managed to strive forward", Get<Text>("CanvasText").text);
        Assert.Equal(30, Get<Text>("CanvasText").fontSize);
        Assert.False(Find("RandomSpawn").activeSelf);
        Assert.Empty(PowerUps());
    }

    [Fact]
    public void StatStopsAt100AndItsLossOutweighsTheWin()
    {
        var player = StartPlaying();
        player.ChangeConfidence(80);
        player.ChangeFinance(80);
        for (int i = 0; i < 25; i++)
        {
            // Twenty-five steps of 5 ask for 125, so the bar at full (1) shows that the stat stops
            // at 100.
            player.ChangeRomance(5);
        }
        Game.Play(1);
        Assert.Equal(1f, Get<Image>("RomanceBar").fillAmount);
        Assert.StartsWith("You broke off the relationship", Get<Text>("CanvasText").text);
    }

    [Fact]
    public void XPlaysAgainOnlyAfterAnEnding()
    {
        var player = StartPlaying();
        // X in mid-play leaves the same player. After the finance ending, X and one more frame
        // rebuild the scene with new objects and empty bars.
        Game.Play(1, 0f, true);
        Assert.Same(player, Get<PlayerController>("Player"));
        player.ChangeFinance(100);
        Game.Play(1);
        Game.Play(1, 0f, true);
        Game.Play(1);
        Assert.NotSame(player, Get<PlayerController>("Player"));
        Assert.Equal(0f, Get<Image>("FinanceBar").fillAmount);
        Assert.Equal("", Get<Text>("CanvasText").text);
    }
}
