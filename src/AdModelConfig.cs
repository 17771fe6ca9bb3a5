/// <summary>
/// An empty type; its instances carry no data.
/// </summary>
public class AdModelConfig
{
}
