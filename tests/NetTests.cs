/*
 * Sends requests through NetUtils after Start and runs one EngineLoop frame for each reply. An
 * unknown route reaches only the error callback, with the route named in the error. client/conf
 * answers with code 0 and 17 interstitial positions.
 */
using UnityEngine;
using Xunit;

public class NetTests
{
    [Fact]
    public void ARequestIsAnsweredThroughTheAndroidSideOrFails()
    {
        using (var game = new TestGame())
        {
            game.Start();
            NetMessageS2C<MarketInfoS2C> answer = null;
            string error = null;
            NetUtils.Instance.PostRequest<NetMessageC2S, MarketInfoS2C>("no/such/route", new NetMessageC2S(), res => answer = res, err => error = err);
            EngineLoop.Frame();
            Assert.Null(answer);
            Assert.Contains("no/such/route", error);

            NetMessageS2C<GameConfS2C> conf = null;
            NetUtils.Instance.PostRequest<NetMessageC2S, GameConfS2C>("client/conf", new NetMessageC2S(), res => conf = res);
            EngineLoop.Frame();
            Assert.Equal(0, conf.code);
            Assert.Equal(17, conf.data.GetInsterAdConfData().Count);
        }
    }
}
