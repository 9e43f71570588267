/*
 * Starts each listed scene in a fresh session, runs 60 frames and prints it with show. Each scene
 * must log its scene line with no engine exception and no "[error]" line.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Theory]
    [InlineData("MainMenu")]
    [InlineData("Level1")]
    [InlineData("Editor")]
    [InlineData("FakeGame")]
    [InlineData("TestLevel")]
    [InlineData("TestKek")]
    public void EachSceneStartsAndRunsFramesWithoutAnError(string scene)
    {
        using (var session = new GameSession(scene))
        {
            session.Run("frames 60", "show");

            Assert.Contains("[scene] " + scene, session.Lines);
            Assert.Empty(Engine.Exceptions);
            Assert.DoesNotContain(session.Lines, line => line.StartsWith("[error]"));
        }
    }
}
