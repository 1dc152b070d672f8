/*
 * Puts this object's renderer and its direct children's renderers on the "main" sorting layer at
 * order 3. Its play method starts particle systems on those same objects.
 */
using UnityEngine;
public class CFX_MyScript : MonoBehaviour {
	void Start(){
		renderer.sortingOrder=3;
		renderer.sortingLayerID=3;
		renderer.sortingLayerName="main";
		for(int i=0;i<transform.GetChildCount();i++){
			if(transform.GetChild(i).renderer!=null){
				transform.GetChild(i).renderer.sortingOrder=3;
				transform.GetChild(i).renderer.sortingLayerID=3;
				transform.GetChild(i).renderer.sortingLayerName="main";
			}
		}
	}
	public void play(){
		ParticleSystem particle = GetComponent<ParticleSystem>();
		if (particle != null) {
			particle.Play ();
		}
		// Only direct children are reached. Deeper descendants are not played.
		for (int i=0; i<transform.GetChildCount(); i++) {
			ParticleSystem par=transform.GetChild(i).GetComponent<ParticleSystem>();
			if (par != null) {
				par.Play();
			}
		}
	}
	void Update () {

	}
}
