using System;


/// <summary>
/// SDK返回的数据体
/// </summary>
[Serializable()]
public class SDKReturnData
{
    //订单号
    public String orderid{ get; set;}
    
    //道具ID
    public String itemid{ get; set;}
    
    /// <summary>
    /// Compared against SDKCallBack.success, cancel and error.
    /// </summary>
    public int status { get; set;}  // 支付的状态  -2 是支付出现问题 ， -1 是用户自己取消了支付， 1 是支付成功
    
    public String msg { get; set;}

}
