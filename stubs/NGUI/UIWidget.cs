// Stand-in for NGUI written for this project.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[SerializeField] int mWidth = 100;
	[SerializeField] int mHeight = 100;
	[SerializeField] Color mColor = Color.white;

	public int width { get { return mWidth; } set { mWidth = value; } }
	public int height { get { return mHeight; } set { mHeight = value; } }
	public Color color { get { return mColor; } set { mColor = value; } }

	// No atlas here, so there is no sprite size to snap to: the size stays as it is.
	public void MakePixelPerfect() { }
}
