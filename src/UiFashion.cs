/// <summary>
/// A fashion item whose price, gold, life, slow and speed values are strings; Dress and Own are
/// flags.
/// </summary>
public class UiFashion
{
	public string AssetBundleName;
	public string AtlasName;
	public string Color;
	public string Description;
	public string Diamond;
	public bool Dress;
	public string Gold;
	public string ID;
	public string Life;
	public string Name;
	public bool Own;
	public string Price;
	public string Slow;
	public string Speed;
	public string SpriteName;
	public string Type;
}
