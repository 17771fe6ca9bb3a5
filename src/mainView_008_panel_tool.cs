/*
 * Asks the server for enough power to reach 15 and stores the returned string as the role's power.
 * For example, power 4 asks for 11.
 */
using UnityEngine;
using System;

/// <summary>
/// 商城的道具面板：购买体力成功后把体力补满到15
/// </summary>
public class mainView_008_panel_tool : MonoBehaviour
{
	public void BuyPowerSucceed()
	{
		AddPowerConfig config = new AddPowerConfig();
		config.RoleID = Global.CurrentRole._id;
		config.PowerNum = 15 - Global.CurrentRole.power;
		GetComponent<GlobalMethod>().AddPower(config, delegate(string power) {
			Global.CurrentRole.power = Convert.ToInt32(power);
		});
	}
}
