/// <summary>
/// 待核对的支付订单
/// </summary>
public class paystrInfo
{
    public bool hasSendMessage;
    public string orderid;
    public string propid;
}
