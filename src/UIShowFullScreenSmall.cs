/*
 * Holds a back sprite and a flag, hidden in the Inspector, that starts true.
 */
using UnityEngine;

public class UIShowFullScreenSmall : MonoBehaviour {

    void Awake()
    {

    }

    [HideInInspector ]
    public bool isShowFullScreenSmalling = true ;

    public UISprite spriteBack;
}
