/*
 * Posts data as UTF-8 JSON to ServerUrl plus the method name and hands the parsed reply to the
 * callback. After a request or JSON error it logs and calls back with default(TResult). Nothing is
 * sent until the returned enumerator is run, for example as a coroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;
using Newtonsoft.Json;

/// <summary>
/// 与服务器交换数据：把数据以JSON发到 Global.ServerUrl + 方法名，等待回复后把解析的结果交给回调
/// （出错时记录错误并回调默认值）
/// </summary>
public class ConvertHelper
{
	public static IEnumerator Send<TSend, TResult>(ExchangeMethod method, TSend data, Action<TResult> callback)
	{
		WWW www = new WWW(Global.ServerUrl + method, Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(data)));
		yield return www;
		TResult result = default(TResult);
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.LogError(method + ": " + www.error);
		}
		else
		{
			try
			{
				result = JsonConvert.DeserializeObject<TResult>(www.text);
			}
			catch (JsonException e)
			{
				Debug.LogError(method + ": " + e.Message);
			}
		}
		callback(result);
	}

	public IEnumerator SendAlone<TSend, TResult>(ExchangeMethod method, TSend data, Action<TResult> callback)
	{
		return Send<TSend, TResult>(method, data, callback);
	}
}
