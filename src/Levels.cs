/*
 * Builds the level-select grid. showBtns clones the tile template into raws × cols buttons below
 * the back button, keeps them in btns and destroys the template. Clicking one of the first three
 * tiles stores its index as the current level and loads the Game scene. OnResize moves the same
 * buttons.
 */
using UnityEngine;
using System.Collections.Generic;

public class Levels : MScene {
	public GameObject tile;
	List<GameObject> btns;
	static MButton.Func cl;
	static MButton.Func cm;

	public int cols=4;
	public int raws = 4;
    protected override void InitGui() {
		base.InitGui ();


		
		getButton("BackBtn").onClick = delegate(MButton a) {	Application.LoadLevel("Menu");};
		getButton ("BackBtn").onDown = delegate(MButton a) {
		};
		showBtns ();
		// screenShot reschedules itself, so a capture is saved every 3 seconds while this scene
		// runs.
		Invoke ("screenShot", 3);
	}
	void screenShot(){
		string path=Application.persistentDataPath+"/screen"+Random.Range(0,11111).ToString()+".png";
		Debug.Log (path);
		Application.CaptureScreenshot (path);
		Invoke ("screenShot", 3);

	}


	void showBtns(){
		btns = new List<GameObject>();

		// Rows share the height left after a strip 1.1 times the back button's height. With width
		// 8 and 4 cols, w is 2, so column 1 is centred at x + 3.
		float hei = getButton ("BackBtn").height*1.1f;
		float w = MApplication.instance.worldViewArea.width / cols;
		float h = (MApplication.instance.worldViewArea.height - hei)/ raws;
		for (int i=0; i<raws; i++) {
			for(int j=0; j<cols; j++){
				float px = MApplication.instance.worldViewArea.x +w*(j+0.5f);
				float py = MApplication.instance.worldViewArea.yMax-hei-h*(i+0.5f)+0.1f;

				GameObject b = (GameObject)Instantiate (tile, new Vector3 (px, py, 0), Quaternion.identity);
				MLevelButton mb = (MLevelButton)b.GetComponent (typeof(MLevelButton));
				mb.scaleX *= GameObject.Find ("Back").GetComponent<MSprite> ().scaleX*0.8f;
				mb.scaleY *= GameObject.Find ("Back").GetComponent<MSprite> ().scaleY*0.8f;

				int stars = MApplication.instance.profile.getStars (i*cols+j);
				int levels = MApplication.instance.profile.levels;
				// Tiles are numbered row by row as i*cols+j. Tiles 0 to 2 get stars and handlers,
				// and the rest are disabled.
				if (i*cols+j<3) { 
					
					mb.SetStars (stars);
					mb.onClick = delegate(MButton target) {
						getSound("UpSnd").play();
						// The list position equals i*cols+j because tiles are added in the same
						// order.
						MApplication.instance.currentLevel = btns.IndexOf (target.gameObject);
						Application.LoadLevel ("Game");
					};
					mb.onDown = delegate(MButton a) {
						getSound("DownSnd").play();
					};
				}
				else{
					mb.enable=false;
				}
				tk2dTextMesh text = (tk2dTextMesh)b.GetComponentInChildren (typeof(tk2dTextMesh));
				switch(i*cols+j+1){
				case 1:
					text.text="Easy";
					text.color=new Color(0,1,0);
					break;
				case 2:
					text.text="Normal";
					text.color=new Color(1,1,0);
					break;
				case 3:
					text.text="Hard";
					text.color=new Color(1,0,0);
					break;
				}
				btns.Add (b);
			}
		}
		Destroy (tile);
	}
	protected override void OnResize ()
	{
		base.OnResize ();

		float hei = getButton ("BackBtn").height*1.1f;
		float w = MApplication.instance.worldViewArea.width / cols;
		float h = (MApplication.instance.worldViewArea.height - hei)/ raws;
		for (int i=0; i<raws; i++) {
			for(int j=0; j<cols; j++){
				// Reads btns by the same row-major index, so the cols and raws used in showBtns
				// must still hold here.
				GameObject b=btns[i*cols+j];
				MButton mb = (MButton)b.GetComponent (typeof(MButton));
				mb.x = MApplication.instance.worldViewArea.x +w*(j+0.5f);
				mb.y = MApplication.instance.worldViewArea.yMax-hei-h*(i+0.5f)+0.1f;
			}
		}
	}

	protected override void OnBackClick ()
	{
		base.OnBackClick ();
		Application.LoadLevel ("Menu");
	}
}
