/*
 * Play opens level select, Settings opens settings, and back quits.
 */
using UnityEngine;

public class Menu : MScene
{
	public GameObject music;
	protected override void InitGui ()
	{
		base.InitGui ();
		getButton ("PlayBtn").onClick = delegate(MButton a) {PlayClick();};
		getButton ("SettingsBtn").onClick = delegate(MButton a) {SettingClick();};
		// Music is created only if no object named Music exists. Naming the clone lets later
		// visits to the menu find it instead of adding another.
		if(GameObject.Find("Music")==null){
			GameObject m=(GameObject)Instantiate(music,Vector3.zero,Quaternion.identity);
			m.name="Music";
			GameObject.Find("Music").GetComponent<MMusic>().play();
			GameObject.Find ("Music").transform.position = new Vector3 (0, 0, 0);
		}
	}
	public void PlayClick(){
		Application.LoadLevel ("Levels");
	}
	public void SettingClick(){
		Application.LoadLevel ("Settings");
	}
	protected override void OnBackClick ()
	{
		base.OnBackClick ();
		Application.Quit();
	}
	
}
