using UnityEngine;

/// <summary>
/// One for the whole run: the player's profile, the level being played and the world rectangle that
/// the main camera shows.
/// </summary>
public class MApplication {
	public static MApplication instance=new MApplication();
	public BaseProfile profile=new BaseProfile();
	public int currentLevel;
	public Rect worldViewArea{
		get{
			Camera camera=Camera.main;
			float h=camera.orthographicSize, w=h*camera.aspect;
			Vector3 p=camera.transform.position;
			return new Rect(p.x-w,p.y-h,2*w,2*h);
		}
	}
}
