using System.Globalization;
using UnityEngine;
using Xunit;

public class ScriptTests : SceneTest
{
    [Fact]
    public void PlayerScoreCountsScoreMessagesAndLosesALifePerDeath()
    {
        Camera();
        GameObject player = Character("Player", Vector3.zero);
        player.AddComponent<PlayerTestController>();
        PlayerScore score = Make("Score").AddComponent<PlayerScore>();
        score.player = player.GetComponent<PlayerTestController>();
        score.score = score.gameObject.AddComponent<UnityEngine.UI.Text>();
        score.lives = new[] { Make("Life1", score.transform), Make("Life2", score.transform) };
        player.SetActive(true);
        score.gameObject.SetActive(true);
        Run(Frame);

        player.SendMessage("UpdateScore");
        player.SendMessage("UpdateScore");
        // One ApplyDamage(100) must cost exactly one life: the last life icon turns off and the
        // first stays on.
        player.GetComponent<CharacterStats>().ApplyDamage(100);

        // Two UpdateScore messages give 10000, so each adds 5000; formatting with "n0" in the
        // current culture keeps the separators matching the displayed text.
        Assert.Equal(10000.ToString("n0", CultureInfo.CurrentCulture), score.score.text);
        Assert.True(score.lives[0].activeSelf);
        Assert.False(score.lives[1].activeSelf);
    }

    [Fact]
    public void ScrollingSineMotionAndFrameRateLockDoWhatTheySay()
    {
        GameObject go = Make("Scripts");
        go.transform.rotation = Quaternion.Euler(0, 0, 90);
        go.AddComponent<UnityEngine.UI.RawImage>();
        go.AddComponent<ScrollingGUI>();
        go.AddComponent<MeshRenderer>();
        go.AddComponent<ScrollingTexture>();
        go.AddComponent<SineProjectile>();
        go.AddComponent<FrameRateLock>();
        go.SetActive(true);
        // FrameRateLock applies on enable, before any frame runs: vSync off and a target of 90.
        Assert.Equal(0, QualitySettings.vSyncCount);
        Assert.Equal(90, Application.targetFrameRate);

        Run(1);

        // After one second both scrollers sit at 0.05, which is a rate of 0.05 per second.
        Assert.Equal(0.05f, go.GetComponent<UnityEngine.UI.RawImage>().uvRect.x, 3);
        Assert.Equal(new Vector2(0.05f, 0.05f), go.GetComponent<Renderer>().material.GetTextureOffset("_MainTex"));
        // The expected height is recomputed from the current time rather than fixed, within 0.01.
        float sine = Mathf.Sin(Time.time * 20) * 0.5f;
        Assert.True(Vector3.Distance(new Vector3(-5 + 0, sine, 0), go.transform.position) < 0.01f);
    }
}
