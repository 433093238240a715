using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds the example's scene on a 1280x720 screen and drives it through the player
/// loop with a frame's touches, clicks, keys and time, as the engine would.
/// </summary>
public class JobTests
{
    PlayerRotation player;

    public JobTests()
    {
        PlayerLoop.Clear();
        Time.time = 0;
        PlayerRotation.isPause = false;
        PlayerRotation.isSnipper = false;
        CharacterEnemyAI.isCheckPointsClear = false;
        PlayerPrefs.SetString("SoundOn", "True");
        Screen.width = 1280;
        Screen.height = 720;
        player = Scene.Build();
        PlayerLoop.RunFrame();
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            PlayerLoop.RunFrame();
        }
    }

    static void Touch(float x, float y)
    {
        Input.touches.Add(new Touch { position = new Vector2(x, y) });
        PlayerLoop.RunFrame();
    }

    static void Click(float x, float y)
    {
        GUI.click = new Vector2(x, y);
        PlayerLoop.RunFrame();
    }

    static void Fire()
    {
        Touch(1180, 150);
    }

    static bool Drew(string what) => GUI.drawn.Any(d => d.what == what);

    static bool Said(string line) => PlayerLoop.log.Contains(line);

    [Fact]
    public void StartLoadsTheArtAndDrawsTheHud()
    {
        Assert.Equal(3000, player.SPlayerProperties.playerHealth);
        Assert.Equal(25, player.guiSkin.customStyles[0].fontSize);
        Assert.False(AdsManager.bannerShown);
        foreach (string what in new[] { "cursor", "texFire", "texSnipper", "texRL", "texSecGun", "texDifGun", "2/10", "30/90", "8/", "...", "clockFG", "clockBG", "texPause" })
        {
            Assert.True(Drew(what), what);
        }
    }
}
