/*
 * Pins the splash delay: the scene is Splash at 1.9 seconds and MainMenu by 2.0.
 */
using UnityEngine;
using Xunit;

public class SplashTests
{
    [Fact]
    public void SplashOpensTheMainMenuAfterTwoSeconds()
    {
        Game.Boot();
        Program.Wait(1.9f);
        Assert.Equal("Splash", Engine.scene);
        Program.Wait(0.1f);
        Assert.Equal("MainMenu", Engine.scene);
    }
}
