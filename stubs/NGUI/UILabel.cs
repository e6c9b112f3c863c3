// Stand-in for NGUI written for this project.
public class UILabel : UIWidget
{
	public string text = "";
}
