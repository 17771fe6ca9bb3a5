/// <summary>
/// Holds only an _id; Global keeps one as mStageDifficultyConfig.
/// </summary>
public class StageDifficultyConfig
{
	public string _id;
}
