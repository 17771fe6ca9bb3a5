// Replacement of NGUI's UISprite, written from the game's callers.
public class UISprite : UIWidget
{
	public UIAtlas atlas { get; set; }
	public string spriteName { get; set; }
}
