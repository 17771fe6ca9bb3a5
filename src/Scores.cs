/// <summary>
/// Challenge points from Global.returnScore, where LoseScore comes out negative.
/// </summary>
public class Scores
{
	public int LoseScore;
	public int WinScore;
}
