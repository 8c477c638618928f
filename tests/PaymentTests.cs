/*
 * Checks buying in the shop against a local account server and the prop list of each channel. The
 * purchase test starts the server on a free port, leaves one pending order in the save, then buys
 * twice: first with no pay result set, then with a success result set for the test for that order.
 * A finally block stops the server, and another restores the channel name so that other tests are
 * not affected.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using GSDKUnityLib.Pay;
using Xunit;

public class PaymentTests
{
    //商城里点第i个计费点，提示框点确定
    static void Buy(int i)
    {
        ShopPanel.GetInstance().iconlist[i].gcom.onClick.Call();
        NoticePanel.GetInstance().gcom.GetChild("yesBtn").onClick.Call();
    }

    [Fact]
    public void UnpaidGrantsNothingAndAPaidAnswerGrantsCountsAndSaves()
    {
        // Port 0 makes the system pick a free port. The listener is stopped again so that
        // AccountServer can bind to that port.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        testHttp.accountServerUrl = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/accountid";
        free.Stop();
        AccountServer.Start(testHttp.accountServerUrl);
        try
        {
            // The save holds a pending order "o1" for prop "001", which a successful payment must
            // remove.
            GameHost.Boot(save => save.paystrlist.Add(new paystrInfo { orderid = "o1", propid = "001" }));
            MainMenu.GetInstance().gcom.GetChild("shopBtn").onClick.Call();

            //没有账号id：先向账号服务要，再去计费，计费回答未支付
            Buy(0);
            // The first purchase gets an account id, but a payment that was not made changes no
            // values and keeps the order.
            SaveData save = SaveData.Load();
            Assert.False(string.IsNullOrEmpty(save.account.AccountID));
            Assert.Equal(200, save.account.diamond);
            Assert.Equal(10000, save.account.coin);
            Assert.Equal(0, save.account.paycount);
            Assert.Single(save.paystrlist);
            Assert.Null(ShowAllRewardManager.GetInstance().transform);

            //测试自己设的支付成功：有账号id直接计费，给元宝、记充值、删掉这个订单、写档
            GSDKUnityLib.GSDK.Instance.SetNextPayResultForTest(new PayResultInfo { Status = EPayResultStatus.Success, OrderIDStr = "o1" });
            Buy(0);
            save = SaveData.Load();
            // Diamonds go from 200 to 250, paycount becomes 5 and the order is removed, and all of
            // this is already saved.
            Assert.Equal(250, save.account.diamond);
            Assert.Equal(10000, save.account.coin);
            Assert.Equal(5, save.account.paycount);
            Assert.Empty(save.paystrlist);
            Assert.NotNull(ShowAllRewardManager.GetInstance().transform);
        }
        finally
        {
            AccountServer.Stop();
        }
    }

    [Theory]
    [InlineData("default", new int[] { 1, 2, 3, 4, 5, 6 })]
    [InlineData("HneGameTV", new int[] { 1, 2, 7, 4, 5, 8 })]
    [InlineData("AheGameTV", new int[] { 1, 2, 2, 4, 5, 5 })]
    public void TheShopListsTheChannelsProps(string channel, int[] ids)
    {
        // The channel name is set before Boot so that the shop builds its list for this channel. A
        // channel list may repeat an id.
        GSDKUnityLib.GSDK.Instance.GSDKChannelName = channel;
        try
        {
            GameHost.Boot(save => { });
            ShopPanel.GetInstance().Show(true);
            List<int> shown = ShopPanel.GetInstance().iconlist.ConvertAll(icon => icon.payprop.id);
            Assert.Equal(ids, shown);
        }
        finally
        {
            GSDKUnityLib.GSDK.Instance.GSDKChannelName = "default";
        }
    }
}
