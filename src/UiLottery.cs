/// <summary>
/// A prize entry; Number and Probability are strings.
/// </summary>
public class UiLottery
{
	public string ID;
	public string Number;
	public string Probability;
}
