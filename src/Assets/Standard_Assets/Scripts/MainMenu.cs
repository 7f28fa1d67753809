/*
 * Keeps two flags for other scripts: edit mode, set directly, and info mode, set through Infomode.
 */
using UnityEngine;

[System.Serializable]
public class MainMenu : MonoBehaviour {
	
	public bool editmode;
	private bool infomode;
	
	public virtual bool getEditModeState(){
		return editmode;
	}
	
	public virtual void Infomode(bool b){
		infomode = b;
	}
	
	public virtual bool returninfomode(){
		return infomode;
	}
}
