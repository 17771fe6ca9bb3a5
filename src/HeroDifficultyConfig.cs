/// <summary>
/// Holds only an _id string.
/// </summary>
public class HeroDifficultyConfig
{
	public string _id;
}
