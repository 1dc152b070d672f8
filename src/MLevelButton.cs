using UnityEngine;

/// <summary>
/// A level tile: shows as many of its own star sprites as the stars given and hides the rest.
/// </summary>
public class MLevelButton : MButton {
	public void SetStars(int stars){
		int shown=0;
		for(int i=0;i<transform.childCount;i++){
			MSprite star=transform.GetChild(i).GetComponent<MSprite>();
			if(star!=null){
				star.alpha=shown<stars?1:0;
				shown++;
			}
		}
	}
}
