using UnityEngine;

/// <summary>
/// Base of a scene's script: builds the GUI at start, calls OnBackClick on the back key and
/// OnResize on a new screen size.
/// </summary>
public class MScene : MonoBehaviour {
	int screenWidth, screenHeight;
	protected virtual void Start(){
		screenWidth=Screen.width;
		screenHeight=Screen.height;
		InitGui();
	}
	protected virtual void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			OnBackClick();
		}
		if(screenWidth!=Screen.width||screenHeight!=Screen.height){
			screenWidth=Screen.width;
			screenHeight=Screen.height;
			OnResize();
		}
	}
	protected virtual void InitGui(){
	}
	protected virtual void OnResize(){
	}
	protected virtual void OnBackClick(){
	}
	public MButton getButton(string name){
		return GameObject.Find(name).GetComponent<MButton>();
	}
	public MSound getSound(string name){
		return GameObject.Find(name).GetComponent<MSound>();
	}
}
