/*
 * Plays the Unity player's part against the engine's static scene list. start clears all engine
 * state, sets build as the load callback and requests a level. In the first of its two frames the
 * scene is empty, and the load runs build at that frame's end. The second frame runs the new
 * objects' Start and first Update.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The Unity player's part: builds each scene that the scripts load out of blank placeholder
/// objects, with the scripts' Inspector fields set, and runs frames at 60 a second.
/// </summary>
public static class Host {
	public static void start(string level){
		Engine.reset();
		Engine.onLoad=build;
		Application.LoadLevel(level);
		step(2);
	}
	public static void step(int frames){
		// Frames stop early once Application.Quit has set Engine.quit.
		for(int i=0;i<frames&&!Engine.quit;i++){
			Engine.frame();
		}
	}
	// Mouse down and up, a few frames apart, at the object's screen point; a scene that the click
	// loads has started after it.
	public static void click(GameObject target){
		Input.mousePosition=Camera.main.WorldToScreenPoint(target.transform.position);
		Input.mouse=true;
		// The press shows in the first of these frames, because Input reports one only when the
		// mouse was up the frame before.
		step(3);
		Input.mouse=false;
		step(2);
	}
	public static GameObject find(string name, int index=0){
		// index counts only objects of that name, in scene order; with fewer matches the result is
		// null, which Program checks.
		return Engine.scene.Where(g=>g.name==name).ElementAtOrDefault(index);
	}

	static void build(string level){
		System.Console.WriteLine("scene "+level);
		// Any other name, such as Settings, builds an empty scene.
		switch(level){
		case "Menu": menu(); break;
		case "Levels": levels(); break;
		case "Game": game(); break;
		}
	}
	static GameObject sprite(string name, float x, float y, float width, float height, GameObject parent=null){
		GameObject g=new GameObject(name);
		g.AddComponent<Renderer>().size=new Vector2(width,height);
		// This is set before parenting because the parent setter keeps the world position, so x
		// and y stay world coordinates and become the offset from the parent.
		g.transform.position=new Vector3(x,y,0);
		if(parent!=null){
			g.transform.parent=parent.transform;
		}
		return g;
	}
	static T button<T>(string name, float x, float y, float size) where T : MButton, new() {
		GameObject g=sprite(name,x,y,size,size);
		g.AddComponent<BoxCollider2D>();
		return g.AddComponent<T>();
	}
	static void camera(string name){
		GameObject g=new GameObject(name);
		g.tag="MainCamera";
		g.AddComponent<Camera>();
		g.transform.position=new Vector3(0,0,-10);
	}
	static void sound(string name){
		GameObject g=new GameObject(name);
		g.AddComponent<AudioSource>();
		g.AddComponent<MSound>();
	}

	static void menu(){
		camera("UICamera");
		button<MButton>("PlayBtn",0,1,1.5f);
		button<MButton>("SettingsBtn",0,-1,1.5f);
		// prefab takes the object out of the scene, so it runs no Start and cannot be found until
		// cloned; the Menu script reaches it only through its music field.
		GameObject music=Engine.prefab(new GameObject("music"));
		music.AddComponent<AudioSource>();
		music.AddComponent<MMusic>();
		new GameObject("Menu").AddComponent<Menu>().music=music;
	}
	static void levels(){
		camera("UICamera");
		// 17.8 by 10 fills a 1280x720 view at orthographic size 5: the height is 10 and the width
		// is 10*1280/720, about 17.8.
		sprite("Back",0,0,17.8f,10).AddComponent<MSprite>();
		button<MButton>("BackBtn",-8,4.5f,1);
		GameObject tile=button<MLevelButton>("tile",0,0,2).gameObject;
		// The label becomes the tile's child 0, so the three stars are children 1 to 3; SetStars
		// passes over the label because it has no MSprite.
		sprite("label",0,0.3f,1.5f,0.5f,tile).AddComponent<tk2dTextMesh>().text="Locked";
		for(int i=0;i<3;i++){
			GameObject star=sprite("star",i*0.5f-0.5f,-0.5f,0.4f,0.4f,tile);
			star.GetComponent<Renderer>().color=new Color(1,1,1,0);
			star.AddComponent<MSprite>();
		}
		sound("UpSnd");
		sound("DownSnd");
		new GameObject("Levels").AddComponent<Levels>().tile=tile;
	}
	static void game(){
		camera("BackCamera");
		GameObject player=new GameObject("PlayerLayer");
		ScrollingScript linked=player.AddComponent<ScrollingScript>();
		linked.isLinkedToCamera=true;
		linked.direction=new Vector2(1,0);
		ScrollingScript background=new GameObject("Background").AddComponent<ScrollingScript>();
		background.isLooping=true;
		background.direction=new Vector2(0.5f,0);
		for(int i=0;i<3;i++){
			sprite("part",i*10,0,10,10,background.gameObject).AddComponent<MSprite>();
		}
		ScrollingScript obstacles=new GameObject("Obstacles").AddComponent<ScrollingScript>();
		obstacles.direction=Vector2.zero;
		obstacles.column=Engine.prefab(sprite("column",0,0,1,4));
		obstacles.bonus=Engine.prefab(sprite("bonus",0,0,1,1));
		GameObject effect=sprite("Effect",0,0,1,1);
		effect.AddComponent<ParticleSystem>();
		effect.AddComponent<CFX_MyScript>();
		sprite("spark",0,0,0.5f,0.5f,effect).AddComponent<ParticleSystem>();
	}
}
