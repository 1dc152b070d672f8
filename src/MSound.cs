using UnityEngine;

/// <summary>
/// A sound effect: plays once when sound is on.
/// </summary>
public class MSound : MonoBehaviour {
	public void play(){
		if(MApplication.instance.profile.isSound){
			AudioSource source=GetComponent<AudioSource>();
			source.volume=MApplication.instance.profile.soundVolume;
			source.Play();
		}
	}
}
