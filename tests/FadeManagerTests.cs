/*
 * Checks that a scene change made through FadeManager happens only after its fade time has passed,
 * and that a request made while a change is still in progress is dropped rather than queued.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class FadeManagerTests
{
    static string Active()
    {
        return SceneManager.GetActiveScene().name;
    }

    [Fact]
    public void SceneChangesAfterTheFadeOneAtATime()
    {
        Engine.Reset();
        Engine.AddScene("a", () => new GameObject("a"));
        Engine.AddScene("b", () => new GameObject("b"));
        Engine.AddScene("c", () => new GameObject("c"));
        SceneManager.LoadScene("a");
        Engine.Step();

        FadeManager.Instance.LoadLevel("b", 1f);
        // This request comes during the 1 s fade to b. At 1.1 s, b is active, not c, so it was
        // dropped.
        FadeManager.Instance.LoadLevel("c", 0.1f);
        Engine.Run(0.9f);
        Assert.Equal("a", Active());
        Engine.Run(0.2f);
        Assert.Equal("b", Active());

        // Asked for again just after b arrives, c still has not come 1.5 s later, so this request
        // is dropped too. The next one takes effect within 0.2 s.
        FadeManager.Instance.LoadLevel("c", 0.1f);
        Engine.Run(1.5f);
        Assert.Equal("b", Active());

        FadeManager.Instance.LoadLevel("c", 0.1f);
        Engine.Run(0.2f);
        Assert.Equal("c", Active());
    }
}
