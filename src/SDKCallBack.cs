using System;
using LitJson;

using U3DXT.iOS.Native;
using UnityEngine;

/// <summary>
/// Receives a payment result as a JSON string, parses it into SDKReturnData with LitJson, and shows
/// a message on the info label by status. The status codes are 1 for success, -1 for cancel and -2
/// for error.
/// </summary>
public class SDKCallBack : MonoBehaviour
{

    static public int		success = 1;
    static public int		cancel = -1;
    static public int		error = -2;

    public UILabel			info;

    public void PayReturn(String jsonstr)
    {
        // With no label assigned, nothing is logged or parsed.
        if (info != null)
        {
            Debug.Log("SDKCallback - OnSDKCallback message: jsonstr=" + jsonstr);
            SDKReturnData returnData = JsonMapper.ToObject<SDKReturnData>(jsonstr);
            // Any status other than the three codes leaves the label text unchanged.
            if (returnData.status == SDKCallBack.success)
            {
                info.text = "购买成功：" + jsonstr;
            }
            else if (returnData.status == SDKCallBack.cancel)
            {
                info.text = "取消购买";
            }
            else if (returnData.status == SDKCallBack.error)
            {
                info.text = "购买出错：" + jsonstr;
            }

        }

    }
}
