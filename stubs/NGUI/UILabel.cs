// Replacement of NGUI's UILabel, written from the game's callers.
public class UILabel : UIWidget
{
	string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value; }
	}
}
