/*
 * SDKCall that initializes the SDK with appid and appkey, and pays by looking up a product's pay
 * code and passing it with the count.
 */
using UnityEngine;
using System.Collections.Generic;

public class yidongmmCall : SDKCall
{
	Dictionary<string, string> shopdict = new Dictionary<string, string>();

	public string appid = "YOUR_MM_APP_ID";
	public string appkey = "YOUR_MM_APP_KEY";

	public yidongmmCall(){
		shopdict.Add("复活钻石x10","YOUR_MM_PAYCODE_05");
		shopdict.Add("钻石x80","YOUR_MM_PAYCODE_01");
		shopdict.Add("钻石x30","YOUR_MM_PAYCODE_02");
		shopdict.Add("钻石x10","YOUR_MM_PAYCODE_03");
		shopdict.Add("首充礼包","YOUR_MM_PAYCODE_04");
	}

	internal override void initSDK ()
	{
		callSdkApi("initSDK", new object[] {appid,appkey});
	}

	internal override void Pay (string name, int count)
	{
		// Unknown names log an error and send no call instead of throwing.
		if(shopdict.ContainsKey(name)){
			callSdkApi("pay", new object[] {shopdict[name] , count});
		} else {
			Debug.LogError("找不到需要购买的商品");
		}
	}

	internal override void Exit ()
	{
	}
}
