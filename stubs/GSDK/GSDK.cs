// Stand-in for the TV platform's GSDK service (not served / not rebuilt): channel and exchange answers plain, billing answers unpaid.
using System;
using GSDKUnityLib.Pay;

namespace GSDKUnityLib
{
    public class GSDK
    {
        public static readonly GSDK Instance = new GSDK();

        // 普通渠道名：没有任何渠道特有的分支
        public string GSDKChannelName = "default";

        private PayResultInfo nextPayResult;

        public bool IsInternalNetworkPlatform()
        {
            return false;
        }

        public bool GetIsOpenCheckOrder()
        {
            return false;
        }

        // 补单回调：本平台不开补单，不会回调
        public void SetReturnCheckOrder(Action<string> callback)
        {
        }

        // 价格单位为“货币”（元），价格以分计
        public string GetExchangeName()
        {
            return "Currency";
        }

        public float GetExchangePrice(int priceInFen)
        {
            return priceInFen / 100f;
        }

        // 没有真的计费服务：回答“未支付”（Failed，无订单号）；
        // 只有测试自己调用 SetNextPayResultForTest 才能让下一次回答别的结果，用一次即清除
        public void StartPayAsync(PayInfo payInfo, Action<PayResultInfo> callback)
        {
            PayResultInfo result = nextPayResult;
            nextPayResult = null;
            if (result == null)
            {
                result = new PayResultInfo();
                result.Status = EPayResultStatus.Failed;
            }
            callback(result);
        }

        public void SetNextPayResultForTest(PayResultInfo result)
        {
            nextPayResult = result;
        }

        public bool hasPlatformExitGame()
        {
            return false;
        }

        // 平台的退出确认：没有平台对话框，直接确认退出
        public void platformExitGame(Action<bool> callback)
        {
            callback(true);
        }

        public void OnAppExiting()
        {
            UnityEngine.Application.Quit();
        }
    }

    public static class Util
    {
        public static bool IsPlatformWindows()
        {
            return OperatingSystem.IsWindows();
        }
    }
}
