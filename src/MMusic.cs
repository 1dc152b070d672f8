using UnityEngine;

/// <summary>
/// Background music: plays looped and keeps its object across scene loads.
/// </summary>
public class MMusic : MonoBehaviour {
	void Start(){
		DontDestroyOnLoad(gameObject);
	}
	public void play(){
		if(MApplication.instance.profile.isMusic){
			AudioSource source=GetComponent<AudioSource>();
			source.loop=true;
			source.volume=MApplication.instance.profile.musicVolume;
			source.Play();
		}
	}
}
