// Stand-in for the TV platform's GSDK pay types (not served / not rebuilt): the order sent to billing and its answer.
namespace GSDKUnityLib.Pay
{
    public enum EPayResultStatus
    {
        Success,
        Failed,
        Canceled,
    }

    public class PayInfo
    {
        public string PropID;
        public long PriceInCurrency;
        public string PropName;
        public string PropDesc;
        public string UserID;
        public string ServerID;
        public string UserAccount;
    }

    public class PayResultInfo
    {
        public EPayResultStatus Status = EPayResultStatus.Failed;
        public string OrderIDStr = string.Empty;
    }
}
