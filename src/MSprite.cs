/*
 * Exposes a sprite's Transform and Renderer as single numbers. Each setter copies the struct,
 * changes one field and writes it back, because changing a field of a returned copy would not
 * reach the object. x and y are world positions and scale is local; width and height include every
 * parent's scale.
 */
using UnityEngine;

/// <summary>
/// A sprite seen through its position, local scale, rendered size and alpha.
/// </summary>
public class MSprite : MonoBehaviour {
	public float x{
		get{ return transform.position.x; }
		set{ Vector3 p=transform.position; p.x=value; transform.position=p; }
	}
	public float y{
		get{ return transform.position.y; }
		set{ Vector3 p=transform.position; p.y=value; transform.position=p; }
	}
	public float scaleX{
		get{ return transform.localScale.x; }
		set{ Vector3 s=transform.localScale; s.x=value; transform.localScale=s; }
	}
	public float scaleY{
		get{ return transform.localScale.y; }
		set{ Vector3 s=transform.localScale; s.y=value; transform.localScale=s; }
	}
	public float width{
		get{ return renderer.bounds.size.x; }
	}
	public float height{
		get{ return renderer.bounds.size.y; }
	}
	public float alpha{
		get{ return renderer.color.a; }
		set{ Color c=renderer.color; c.a=value; renderer.color=c; }
	}
}
