/*
 * A gift with a price, gold, diamond and an equipment id list.
 */
using System.Collections.Generic;

public class UiGift
{
	public int Diamond;
	public List<int> Equips = new List<int>();
	public int Gold;
	public string Id;
	public string ID;
	public string Name;
	public int Price;
}
