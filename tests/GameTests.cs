/*
 * Drives the game with the same text lines the console reads, through Program.Step, and checks
 * positions, facing, visibility, texts, Time.timeScale and scene changes. Load sets the builder,
 * puts timeScale back to 1 and rebuilds the scene before each test, but Time.time keeps counting
 * across loads. Each frame in a Step is 0.02 s of game time, so a count of 50 is one second at
 * full scale.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Program;

// One class: the tests share the engine's static state.
public class GameTests
{
    static Player Load(string scene)
    {
        SceneManager.builder = Scenes.Build;
        Time.timeScale = 1;
        SceneManager.LoadScene(scene);
        return Find<Player>();
    }

    static T Find<T>() where T : Component => Engine.objects.SelectMany(o => o.components).OfType<T>().FirstOrDefault();

    static void At(Component c, float x, float angle)
    {
        // Position is compared to three decimal places, while the angle must match exactly.
        Assert.Equal(x, c.transform.position.x, 3);
        Assert.Equal(angle, c.transform.eulerAngles.y);
    }

    static void Shown(bool shown, params GameObject[] objects) => Assert.All(objects, o => Assert.Equal(shown, o.activeSelf));

    [Fact]
    public void Walking()
    {
        var player = Load("Scene1");
        Step("Horizontal=-1 10");
        At(player, -0.8f, 180);
        Assert.Equal(1, player.anim.GetFloat("Andando"));
        Step("Horizontal=1 10");
        At(player, 0, 0);
        Step("");
        Assert.Equal(0, player.anim.GetFloat("Andando"));
    }

    [Fact]
    public void JumpingOnlyOnTheGround()
    {
        foreach (var height in new[] { 0, 5 })
        {
            var player = Load("Scene1");
            // Height 5 puts the ground marker, 0.6 below the body, far above the Ground box, whose
            // top is at y -0.5; at height 0 the marker sits inside that box.
            player.transform.localPosition = new Vector3(0, height, 0);
            Step("Jump");
            Step("Player.jumpButton");
            Assert.Equal(height == 0 ? 12 : 0, player.GetComponent<Rigidbody2D>().velocity.y, 3);
        }
    }

    [Fact]
    public void OnScreenControls()
    {
        var player = Load("Scene1");
        Step("");
        Step("Player.leftDirection Player.leftDirection 0");
        At(player, 0, 180);
        Step("Player.OnMouseDown Player.rightDirection Buttons.leftButton 0");
        At(player, 0.1f, 180);
        Step("Buttons.rightButton Buttons.rightButton 0");
        At(player, 0.1f, 0);
    }

    [Fact]
    public void PauseAndResume()
    {
        var player = Load("Scene1");
        Step("Cancel 50");
        Shown(false, player.gameObject);
        Shown(true, player.pauseImage, player.buttonMenu, player.buttonResume);
        Step("Buttons.Resume 50");
        Shown(true, player.gameObject);
        Shown(false, player.pauseImage, player.buttonMenu, player.buttonResume);
        Assert.Equal("2", player.score.GetComponent<Text>().text);
    }

    [Fact]
    public void SharkOrWaveEndsTheRun()
    {
        var player = Load("Scene1");
        // Two frames, or 0.04 s, so the run is still live and the menu button still hidden.
        Step("2");
        Shown(false, player.buttonMenu);
        // A clone of the shark template is placed on the player, so the next frame's contact pass
        // reports the overlap to both objects.
        UnityEngine.Object.Instantiate(Find<Respawn>().Item, player.transform.position, default);
        Step("");
        Step("Cancel");
        Shown(true, player.gameObject, player.buttonMenu, player.pauseImage, player.scoreFinal, player.resetButton);
        Shown(false, player.score, player.buttonResume);
        Assert.Equal(0, Time.timeScale);
        player = Load("Scene1");
        Step("Horizontal=-1 60");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ScoreCountsTwoPointsASecond()
    {
        var player = Load("Scene1");
        // 101 frames are 2.02 s of game time.
        Step("101");
        Assert.Equal("4", player.score.GetComponent<Text>().text);
        Assert.Equal("O seu score foi: 4", player.scoreFinal.GetComponent<Text>().text);
    }

    [Fact]
    public void SpawnerClonesTheItem()
    {
        Load("Scene1");
        var respawn = Find<Respawn>();
        Step("40");
        // With scale 0, deltaTime is 0 and Time.time stands still, so no coroutine comes due and
        // no clone appears however many frames run.
        Time.timeScale = 0;
        Step("500");
        Assert.DoesNotContain(Engine.objects, o => o.name == "Shark(Clone)");
        Time.timeScale = 1;
        Step("35");
        Assert.Equal(5, respawn.maxRange);
        Step("100");
        Assert.Equal(11, respawn.maxRange);
        Step("200");
        // Clones appear at the Respawn object's x of 6.
        Assert.Contains(Engine.objects, o => o.name == "Shark(Clone)" && o.transform.position.x == 6);
    }

    [Fact]
    public void TheWaveIsPushed()
    {
        var player = Load("Scene1");
        var wave = Find<Wave>();
        Step("");
        At(wave, -5.9f, 0);
        player.transform.localPosition = wave.transform.position;
        Step("");
        // Read after one frame with the player on the wave, then compared after another frame.
        var enabled = wave.GetComponent<Collider2D>().enabled;
        Step("");
        // Two frames moved the wave 0.3, against 0.1 for the first frame before the player stood
        // on it.
        At(wave, -5.6f, 0);
        Assert.NotEqual(enabled, wave.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void ButtonsLoadScenesAndQuit()
    {
        var player = Load("Scene1");
        Time.timeScale = 0;
        // A count of 0 runs only the click, so what is checked comes from the handler alone and
        // not from any frame.
        Step("Buttons.StartGame 0");
        Assert.Equal(1, player.stop);
        Time.timeScale = 0;
        Step("Buttons.Reset 0");
        Assert.Equal(1, Time.timeScale);
        Assert.NotSame(player, Find<Player>());
        Step("Buttons.MenuGame 0");
        Assert.Equal("Menu", SceneManager.current);
        Step("Buttons.ExitGame 0");
        Assert.True(Application.quit);
    }
}
