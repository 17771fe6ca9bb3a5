/*
 * SDKCall that maps product names to pay codes and calls the SDK "pay" API; initSDK and Exit do
 * nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class yidongjidiCall : SDKCall
{
	Dictionary<string, string> shopdict = new Dictionary<string, string>();
	public yidongjidiCall(){
		shopdict.Add("复活钻石x10","005");
		shopdict.Add("钻石x80","004");
		shopdict.Add("钻石x30","003");
		shopdict.Add("钻石x10","002");
		shopdict.Add("首充礼包","001");
	}

	internal override void initSDK ()
	{
	}
	
	internal override void Exit ()
	{
	}
	
	internal override void Pay (string name, int count)
	{
		// Only "首充礼包" is sent with isFixPrice false; count is not used.
		bool isFixPrice = true;
		if (name == "首充礼包")
		{
			isFixPrice = false;
		}
		// An unknown name throws KeyNotFoundException here.
		string payCode = shopdict[name];
		callSdkApi("pay", new object[] {payCode, isFixPrice});
	}
}
