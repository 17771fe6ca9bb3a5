/// <summary>
/// A mission entry; Diamond and Gold are strings.
/// </summary>
public class UiMission
{
	public string Diamond;
	public string Gold;
	public string ID;
	public string Name;
}
