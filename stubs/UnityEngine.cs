// Stand-in for the Unity engine: values, input, storage, cameras, physics, sound and effects.
// Only the members that src/, the example and the tests call; not the engine itself.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public enum Space { World, Self }
	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y){ this.x=x; this.y=y; }
		public static Vector2 zero { get { return new Vector2(0,0); } }
		public static implicit operator Vector2(Vector3 v){ return new Vector2(v.x,v.y); }
		public static implicit operator Vector3(Vector2 v){ return new Vector3(v.x,v.y,0); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z){ this.x=x; this.y=y; this.z=z; }
		public static Vector3 zero { get { return new Vector3(0,0,0); } }
		public static Vector3 one { get { return new Vector3(1,1,1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x+b.x,a.y+b.y,a.z+b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x-b.x,a.y-b.y,a.z-b.z); }
		public static Vector3 operator *(Vector3 a, float d){ return new Vector3(a.x*d,a.y*d,a.z*d); }
		public static Vector3 Scale(Vector3 a, Vector3 b){ return new Vector3(a.x*b.x,a.y*b.y,a.z*b.z); }
		public override string ToString(){ return string.Format(CultureInfo.InvariantCulture,"({0:F2}, {1:F2}, {2:F2})",x,y,z); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w){ this.x=x; this.y=y; this.z=z; this.w=w; }
		public static Quaternion identity { get { return new Quaternion(0,0,0,1); } }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a=1){ this.r=r; this.g=g; this.b=b; this.a=a; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height){ this.x=x; this.y=y; this.width=width; this.height=height; }
		public float yMax { get { return y+height; } }
	}

	public struct Bounds {
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size){ this.center=center; this.size=size; }
		public Vector3 min { get { return center-size*0.5f; } }
		public Vector3 max { get { return center+size*0.5f; } }
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction){ this.origin=origin; this.direction=direction; }
	}

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Mathf {
		public static float Max(float a, float b){ return Math.Max(a,b); }
	}

	public static class Random {
		static System.Random random=new System.Random();
		public static int Range(int min, int max){ return random.Next(min,max); }
		public static int RandomRange(int min, int max){ return Range(min,max); }
		public static float RandomRange(float min, float max){ return min+(float)random.NextDouble()*(max-min); }
	}

	public static class Time {
		/// <summary>
		/// deltaTime is fixed at 1/60 in this stub, so 60 frames make exactly one second of
		/// Time.time; Unity measures it each frame.
		/// </summary>
		public static float deltaTime=1f/60, time;
	}

	public static class Screen {
		public static int width=1280, height=720;
	}

	public static class Debug {
		public static void Log(object message){ Console.WriteLine(message); }
	}

	/// <summary>Input as the host sets it: touches, the mouse position and left button, keys pressed this frame.</summary>
	public static class Input {
		public static Touch[] touches=new Touch[0];
		public static Vector3 mousePosition;
		public static bool mouse;
		internal static bool lastMouse;
		public static HashSet<KeyCode> keys=new HashSet<KeyCode>();
		public static int touchCount { get { return touches.Length; } }
		/// <summary>
		/// The button number is ignored in this stub, so 1 and 2 answer as 0 does; Unity tracks
		/// each button apart.
		/// </summary>
		public static bool GetMouseButtonDown(int button){ return mouse&&!lastMouse; }
		public static bool GetMouseButton(int button){ return mouse; }
		public static bool GetMouseButtonUp(int button){ return !mouse&&lastMouse; }
		public static bool GetKeyDown(KeyCode key){ return keys.Contains(key); }
	}

	public static class Application {
		public static string persistentDataPath=Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),"Game");
		public static string loadedLevelName;
		public static void LoadLevel(string name){ Engine.pending=name; }
		public static void Quit(){ Engine.quit=true; }
		// Writes a blank 1x1 image: there is no renderer to capture.
		public static void CaptureScreenshot(string filename){
			Directory.CreateDirectory(Path.GetDirectoryName(filename));
			File.WriteAllBytes(filename,Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII="));
		}
	}

	/// <summary>Kept in memory; Save writes them to a file under persistentDataPath that the next run reads.</summary>
	public static class PlayerPrefs {
		internal static Dictionary<string,object> prefs;
		static string file { get { return Path.Combine(Application.persistentDataPath,"prefs.txt"); } }
		static Dictionary<string,object> all {
			get {
				if(prefs==null){
					prefs=new Dictionary<string,object>();
					if(File.Exists(file))
						foreach(string[] p in File.ReadAllLines(file).Select(l=>l.Split('\t')))
							prefs[p[0]]=p[1]=="i"?int.Parse(p[2]):(object)float.Parse(p[2],CultureInfo.InvariantCulture);
				}
				return prefs;
			}
		}
		public static bool HasKey(string key){ return all.ContainsKey(key); }
		public static int GetInt(string key){ return all.TryGetValue(key,out object v)&&v is int i?i:0; }
		public static float GetFloat(string key){ return all.TryGetValue(key,out object v)&&v is float f?f:0; }
		public static void SetInt(string key, int value){ all[key]=value; }
		public static void SetFloat(string key, float value){ all[key]=value; }
		public static void Save(){
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(file,all.Select(p=>p.Key+"\t"+(p.Value is int?"i":"f")+"\t"+string.Format(CultureInfo.InvariantCulture,"{0}",p.Value)));
		}
	}

	/// <summary>Placeholder art: a size in world units at scale 1, no image.</summary>
	public class Renderer : Component {
		/// <summary>
		/// size and color exist only in this stub; Unity's Renderer has neither, and color is a
		/// SpriteRenderer member there.
		/// </summary>
		public Vector2 size=new Vector2(1,1);
		public Color color=new Color(1,1,1);
		public int sortingOrder, sortingLayerID;
		public string sortingLayerName="Default";
		public Bounds bounds {
			get { Vector3 s=transform.lossyScale; return new Bounds(transform.position,new Vector3(size.x*s.x,size.y*s.y,0)); }
		}
	}

	/// <summary>Orthographic, looking along +z; the host's Screen size sets its aspect.</summary>
	public class Camera : Behaviour {
		public float orthographicSize=5;
		public float aspect { get { return (float)Screen.width/Screen.height; } }
		public static Camera main {
			get { return Engine.scene.Where(g=>g.tag=="MainCamera").Select(g=>g.GetComponent<Camera>()).FirstOrDefault(c=>c!=null); }
		}
		public Vector3 WorldToViewportPoint(Vector3 position){
			Vector3 p=transform.position;
			return new Vector3((position.x-p.x)/(2*orthographicSize*aspect)+0.5f,(position.y-p.y)/(2*orthographicSize)+0.5f,position.z-p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position){
			Vector3 v=WorldToViewportPoint(position);
			return new Vector3(v.x*Screen.width,v.y*Screen.height,v.z);
		}
		public Ray ScreenPointToRay(Vector3 position){
			Vector3 p=transform.position;
			return new Ray(new Vector3(p.x+(position.x/Screen.width-0.5f)*2*orthographicSize*aspect,p.y+(position.y/Screen.height-0.5f)*2*orthographicSize,p.z),new Vector3(0,0,1));
		}
	}

	public abstract class Collider2D : Behaviour {
		internal abstract bool contains(float x, float y);
	}
	public class BoxCollider2D : Collider2D {
		public Vector2 size=new Vector2(1,1);
		internal override bool contains(float x, float y){
			// Scale is not applied to size in this stub, unlike Unity, where a 1x1 box on an
			// object scaled 2 covers 2x2.
			return Math.Abs(x-transform.position.x)*2<=size.x&&Math.Abs(y-transform.position.y)*2<=size.y;
		}
	}
	public class CircleCollider2D : Collider2D {
		public float radius=0.5f;
		internal override bool contains(float x, float y){
			float dx=x-transform.position.x, dy=y-transform.position.y;
			return dx*dx+dy*dy<=radius*radius;
		}
	}

	public struct RaycastHit2D {
		public Collider2D collider;
	}

	public static class Physics2D {
		// The first enabled collider in the scene under the ray's origin.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction){
			// direction is ignored in this stub and only the origin point is tested, while Unity
			// casts along the direction and returns the nearest hit.
			return new RaycastHit2D{ collider=Engine.scene.SelectMany(g=>g.components).OfType<Collider2D>().FirstOrDefault(c=>c.enabled&&c.contains(origin.x,origin.y)) };
		}
	}

	public class AudioSource : Behaviour {
		public bool loop, isPlaying;
		public float volume=1;
		/// <summary>
		/// Play only sets isPlaying in this stub, and it then stays true; in Unity it turns false
		/// when the clip ends.
		/// </summary>
		public void Play(){ isPlaying=true; }
	}

	public class ParticleSystem : Component {
		public bool isPlaying;
		/// <summary>
		/// Only this system starts in this stub; Unity's Play also starts child systems by default.
		/// </summary>
		public void Play(){ isPlaying=true; }
	}
}
