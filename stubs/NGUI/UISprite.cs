// Replacement for the NGUI UI library's UISprite, written from its callers: a sprite by name.
public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
}
