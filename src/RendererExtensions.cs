using UnityEngine;

public static class RendererExtensions {
	/// <summary>
	/// True while the renderer's bounds overlap the camera's view.
	/// </summary>
	public static bool IsVisibleFrom(this Renderer renderer, Camera camera){
		Vector3 min=camera.WorldToViewportPoint(renderer.bounds.min);
		Vector3 max=camera.WorldToViewportPoint(renderer.bounds.max);
		return max.x>=0&&min.x<=1&&max.y>=0&&min.y<=1;
	}
}
