using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void LogoLeavesForTheMobageSignInAfterASecond()
    {
        Phone.Start("Logo");
        Phone.Do("wait 0.5");
        Assert.Equal("Logo", Engine.SceneName);
        Assert.Contains("Scene: HelloMobage", Phone.Do("wait 1"));
    }
}
