// Stand-in for NGUI written for this project.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	// No momentum here: the panel moves only by SpringPanel, so a drag has nothing to add.
	public void Drag() { }
}
