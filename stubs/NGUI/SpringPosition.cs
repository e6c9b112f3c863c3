// Stand-in for NGUI written for this project.
using UnityEngine;

// The game only fetches it and switches it off; nothing here moves by it.
public class SpringPosition : MonoBehaviour
{
}
