using System.Net;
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

    /// Every scene the code loads, and the entry scenes of the other builds, start from the player's
    /// argument on a new phone without an exception.
    [Fact]
    public void EachSceneStartsWithoutAnException()
    {
        object server = Phone.Server;
        foreach (string scene in new[] { "Logo", "HelloMobage", "ZendeviaIntro", "ZendeviaGoogleIntro", "HSMemberIntro", "HSMemberJapanIntro", "MemorikiIntro", "Intro", "Login",
            "AccountRegister", "Prologue", "CreateCharacter", "Character", "WorldMap", "WorldMapHard", "Stage1", "Stage2", "Result",
            "Shop", "Ranking", "FriendList", "MailBox", "Auction", "testChat", "Town" })
        {
            Version.PLATFORM = "ZENDEVIA";	// as a new start of the program has them
            Version.LANGUAGE_ID = (int)Version.eLanguage.KOREA;
            ResultScene.IsMissionComplete = false;
            ShopScene.isOpenGoldBuyCategory = ShopScene.isOpenAPBuyCategory = ShopScene.isOpenBuyRubyListWindow = ShopScene.isOpenLuckyBoxCategory = false;
            Phone.Start(scene);
            Phone.Do("wait 1.5");
            Assert.Contains("Scene: " + scene + "\n", Phone.Screen);
            Assert.True(Engine.Errors.Count == 0, Engine.Errors.Count == 0 ? "" : Phone.Screen + Engine.Errors[0]);
        }
    }

    /// A button, picture or logo whose image is not square keeps its shape as it is scaled.
    [Fact]
    public void AnImageThatIsNotSquareKeepsItsShape()
    {
        Phone.Start("Logo");
        GameObject wide = new GameObject("wide");
        wide.AddComponent<GUITexture>().pixelInset = new Rect(-50, -20, 100, 40);
        wide.AddComponent<MyGUITexture>();
        wide.AddComponent<MyGUIBtn>();
        wide.AddComponent<logo>();
        Phone.Do("wait 0.1");
        Assert.Equal(new Rect(-50, -20, 100, 40), wide.guiTexture.pixelInset);
    }

    /// Without a network, signing in says so instead of failing in an exception.
    [Fact]
    public void SignInWithoutANetworkSaysSo()
    {
        Phone.Start("HSMemberIntro");
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");    // nothing answers there
        string seen = Phone.Do("type robin@mail.example", "type secret1", "click btn_signin");
        Assert.Contains("GT_Notice: " + Localization.MSG_NETWORK_ERROR(), seen);
        Assert.Empty(Engine.Errors);
        Phone.Start("Logo");
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
        Assert.Contains("GT_Notice: " + Localization.MSG_NETWORK_ERROR(), Phone.Do("wait 2"));
        Phone.Start("ZendeviaIntro");
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
        Assert.EndsWith("GT_Notice: " + Localization.MSG_NETWORK_ERROR() + "\n", Phone.Do("wait 1.5"));	// not "Login..." after it
        Assert.Empty(Engine.Errors);
    }
}
