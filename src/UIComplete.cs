/*
 * Panel that, when shown, parents itself under the in-play UI root and resets every child's scale;
 * Retry resets the game through GameController, and hide destroys the panel.
 */
using UnityEngine;

public class UIComplete : MonoBehaviour {
	
	public static UIComplete instance ;
	
	public UIButton btRetry ;
	
	public UIButton btMenu ;
	
	void Awake () {
		instance = this ;
		// Handlers are assigned with =, so any delegate already on these buttons is replaced.
		UIEventListener.Get(btRetry.gameObject).onClick = retry ;
		UIEventListener.Get(btMenu.gameObject).onClick = menu ;
	}
	
	void OnDestroy () {
		instance = null ;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	void retry ( GameObject obj ){
		GameController.instance.reset() ;
	}
	
	void menu ( GameObject obj ){
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void show (){
		transform.parent = UIControlInPlay.instance.transform ;
		normaliseScale();
	}
	
	public void hide () {
		Destroy( gameObject ) ;
	}
	
	private void normaliseScale () {
		// GetComponentsInChildren also returns this object's own transform, so the root's scale is
		// reset too.
		Transform[] trans = transform.GetComponentsInChildren <Transform>() ;
		for ( int i = 0 ; i < trans.Length ; i++ ){
			trans[i].localScale = Vector3.one ;	
		}
	}
}
