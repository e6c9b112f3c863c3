// Stand-in for NGUI written for this project.
public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1f;
}
