// Stand-in for the Unity engine: objects, components and the engine's own loop that the host drives.
// Only the members that src/, the example and the tests call; not the engine itself.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		static GameObject copy(GameObject g, Dictionary<Object,Object> map){
			GameObject c=(GameObject)g.MemberwiseClone();
			map[g]=c;
			c.components=g.components.Select(k=>{Component n=(Component)k.MemberwiseClone(); map[k]=n; return n;}).ToList();
			foreach(Transform t in g.transform.children) copy(t.gameObject,map);
			return c;
		}
		// Clones the object with its children and components; references among them point to the clone's own.
		public static Object Instantiate(Object original){
			Dictionary<Object,Object> map=new Dictionary<Object,Object>();
			GameObject root=copy((GameObject)original,map);
			foreach(Object o in map.Values.ToList()){
				for(Type t=o.GetType();t!=typeof(object);t=t.BaseType)
					foreach(FieldInfo f in t.GetFields(BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.DeclaredOnly))
						if(f.GetValue(o) is Object v && map.TryGetValue(v,out Object n)) f.SetValue(o,n);
				if(o is Transform tr) tr.children=tr.children.Select(k=>(Transform)map[k]).ToList();
				if(o is MonoBehaviour b) b.started=false;
				if(o is GameObject g){ g.kept=false; Engine.scene.Add(g); }
			}
			root.name+="(Clone)";
			root.transform._parent=null;
			return root;
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			GameObject g=(GameObject)Instantiate(original);
			// The rotation argument is ignored in this stub, unlike Unity, which gives the clone
			// that rotation.
			g.transform.position=position;
			return g;
		}
		/// <summary>
		/// With no delay the object leaves the scene at once in this stub, while Unity waits until
		/// the end of the frame; only GameObjects are accepted here, where Unity can also destroy a
		/// single component.
		/// </summary>
		public static void Destroy(Object obj, float t=0){
			if(t>0) Engine.destroys.Add((Time.time+t,(GameObject)obj));
			else Engine.destroy((GameObject)obj);
		}
		public static void DontDestroyOnLoad(Object obj){
			GameObject g=(GameObject)obj;
			g.kept=true;
			foreach(Transform t in g.transform.children) DontDestroyOnLoad(t.gameObject);
		}
	}

	public class GameObject : Object {
		public string tag="Untagged";
		public Transform transform;
		internal List<Component> components=new List<Component>();
		internal bool destroyed, kept;
		public GameObject(string name){
			this.name=name;
			transform=AddComponent<Transform>();
			Engine.scene.Add(this);
		}
		public T AddComponent<T>() where T : Component, new() {
			T c=new T();
			c.gameObject=this;
			components.Add(c);
			return c;
		}
		public T GetComponent<T>(){ return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type){ return components.FirstOrDefault(type.IsInstanceOfType); }
		public Component GetComponentInChildren(Type type){
			return GetComponent(type)??transform.children.Select(t=>t.gameObject.GetComponentInChildren(type)).FirstOrDefault(c=>c!=null);
		}
		public static GameObject Find(string name){ return Engine.scene.FirstOrDefault(g=>g.name==name); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public T GetComponent<T>(){ return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type){ return gameObject.GetComponent(type); }
		public Component GetComponentInChildren(Type type){ return gameObject.GetComponentInChildren(type); }
	}

	public class Behaviour : Component {
		public bool enabled=true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public void Invoke(string methodName, float time){ Engine.invokes.Add((Time.time+time,this,methodName)); }
		// Calls a method by its name, private ones and those of base classes too.
		internal void call(string methodName){
			for(Type t=GetType();t!=null;t=t.BaseType){
				MethodInfo m=t.GetMethod(methodName,BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.DeclaredOnly,Type.EmptyTypes);
				if(m!=null){ m.Invoke(this,BindingFlags.DoNotWrapExceptions,null,null,null); return; }
			}
		}
	}

	public class Transform : Component {
		public Vector3 localPosition, localScale=Vector3.one;
		internal Transform _parent;
		internal List<Transform> children=new List<Transform>();
		public Transform parent {
			get { return _parent; }
			set { Vector3 p=position; _parent?.children.Remove(this); _parent=value; value?.children.Add(this); position=p; }
		}
		// A child keeps its offset from its parent, so it moves with it.
		public Vector3 position {
			// A parent's scale is not applied to the offset in this stub, unlike Unity, where a
			// child 1 unit from a parent scaled 2 sits 2 units away.
			get { return _parent==null?localPosition:_parent.position+localPosition; }
			set { localPosition=_parent==null?value:value-_parent.position; }
		}
		public Vector3 lossyScale { get { return _parent==null?localScale:Vector3.Scale(_parent.lossyScale,localScale); } }
		public int childCount { get { return children.Count; } }
		public int GetChildCount(){ return children.Count; }
		public Transform GetChild(int index){ return children[index]; }
		public void Translate(Vector3 translation, Space relativeTo=Space.Self){ position=position+translation; }
	}

	/// <summary>The engine's loop: the host builds scenes, sets Input and Screen, and calls frame().</summary>
	public static class Engine {
		public static List<GameObject> scene=new List<GameObject>();
		// Called with a scene's name once the current one has ended; the host builds it.
		public static Action<string> onLoad;
		public static bool quit;
		internal static string pending;
		internal static List<(float time,MonoBehaviour target,string method)> invokes=new List<(float,MonoBehaviour,string)>();
		internal static List<(float time,GameObject target)> destroys=new List<(float,GameObject)>();

		public static void reset(){
			scene.Clear(); invokes.Clear(); destroys.Clear();
			pending=null; quit=false; Time.time=0; PlayerPrefs.prefs=null;
			Input.touches=new Touch[0]; Input.mouse=Input.lastMouse=false; Input.keys.Clear();
		}
		// Takes an object and its children out of the scene: a prefab, seen only through its clones.
		public static GameObject prefab(GameObject g){
			scene.Remove(g);
			foreach(Transform t in g.transform.children) prefab(t.gameObject);
			return g;
		}
		internal static void destroy(GameObject g){
			g.destroyed=true;
			scene.Remove(g);
			invokes.RemoveAll(i=>i.target.gameObject==g);
			foreach(Transform t in g.transform.children) destroy(t.gameObject);
		}
		public static void frame(){
			List<MonoBehaviour> all=scene.SelectMany(g=>g.components).OfType<MonoBehaviour>().ToList();
			foreach(MonoBehaviour b in all)
				if(!b.started&&b.enabled&&!b.gameObject.destroyed){ b.started=true; b.call("Start"); }
			foreach(MonoBehaviour b in all)
				if(b.started&&b.enabled&&!b.gameObject.destroyed) b.call("Update");
			Input.lastMouse=Input.mouse;
			Input.keys.Clear();
			Time.time+=Time.deltaTime;
			foreach(var i in invokes.Where(i=>i.time<=Time.time).OrderBy(i=>i.time).ToList())
				if(invokes.Remove(i)) i.target.call(i.method);
			foreach(var d in destroys.Where(d=>d.time<=Time.time).ToList()){
				destroys.Remove(d);
				destroy(d.target);
			}
			if(pending!=null){
				string level=pending;
				pending=null;
				foreach(GameObject g in scene.ToList()) if(!g.kept) destroy(g);
				Application.loadedLevelName=level;
				onLoad?.Invoke(level);
			}
		}
	}
}
