using UnityEngine;
using Xunit;

public class SplashTests
{
    [Fact]
    public void SplashOpensTheMainMenuAfterTwoSeconds()
    {
        Game.Boot();
        Engine.Run(1.9f);
        Assert.Equal("Splash", Engine.scene);
        Engine.Run(0.1f);
        Assert.Equal("MainMenu", Engine.scene);
    }
}
