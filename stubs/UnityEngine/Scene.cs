// A plain stand-in for Unity 4's UnityEngine, not the engine: a scene of named objects,
// their components and the frame loop of the engine's player. Children follow their
// parent's position and scale, not its rotation.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }
		
		public static implicit operator bool(Object o){
			return o != null && !o.destroyed;
		}
		
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			// Only GameObjects can be copied here, since the cast throws for anything else, and
			// the copy has no parent. Unity also accepts components.
			GameObject copy = ((GameObject)original).copy(null);
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
		
		public static void Destroy(Object o){
			// Here destruction is immediate, and the object leaves the list at once. Unity delays
			// it until the current frame's updates are over.
			if(o) o.destroy();
		}
		
		internal virtual void destroy(){
			destroyed = true;
		}
	}
	
	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		List<Component> components = new List<Component>();
		public int layer;
		
		public GameObject(string name){
			this.name = name;
			all.Add(this);
			AddComponent<Transform>();
		}
		
		public static GameObject Find(string name){
			// Matches the whole name only. Unity's Find also accepts paths separated by slashes.
			return all.FirstOrDefault(g => g.name == name);
		}
		
		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
		public GUITexture guiTexture { get { return (GUITexture)GetComponent(typeof(GUITexture)); } }
		public Camera camera { get { return (Camera)GetComponent(typeof(Camera)); } }
		
		public Component GetComponent(string type){
			return components.FirstOrDefault(c => c.GetType().Name == type);
		}
		
		public Component GetComponent(Type type){
			return components.FirstOrDefault(type.IsInstanceOfType);
		}
		
		public Component[] GetComponentsInChildren(Type type){
			return components.Where(type.IsInstanceOfType)
				.Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren(type))).ToArray();
		}
		
		public T AddComponent<T>() where T : Component, new(){
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		
		internal List<MonoBehaviour> scripts(){
			return components.OfType<MonoBehaviour>().ToList();
		}
		
		internal GameObject copy(Transform parent){
			GameObject g = new GameObject(name);
			g.layer = layer;
			g.components = components.Select(c => c.copy(g)).ToList();
			g.transform.children = new List<Transform>();
			g.transform.up = parent;
			if(parent) parent.children.Add(g.transform);
			foreach(Transform t in transform.children) t.gameObject.copy(g.transform);
			return g;
		}
		
		internal override void destroy(){
			base.destroy();
			all.Remove(this);
			if(transform.parent) transform.parent.children.Remove(transform);
			foreach(Transform t in transform.children.ToList()) t.gameObject.destroy();
		}
	}
	
	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public Camera camera { get { return gameObject.camera; } }
		
		public Component GetComponent(string type){
			return gameObject.GetComponent(type);
		}
		
		public Component GetComponent(Type type){
			return gameObject.GetComponent(type);
		}
		
		internal virtual Component copy(GameObject owner){
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}
	
	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		internal Transform up;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;
		
		public Transform parent {
			get { return up; }
			set {
				Vector3 p = position;
				if(up) up.children.Remove(this);
				up = value;
				if(up) up.children.Add(this);
				position = p;
			}
		}
		
		public Vector3 lossyScale { get { return up ? Vector3.scale(up.lossyScale, localScale) : localScale; } }
		
		public Vector3 position {
			get { return up ? up.position + Vector3.scale(up.lossyScale, localPosition) : localPosition; }
			set {
				Vector3 s = up ? up.lossyScale : Vector3.one;
				localPosition = up ? Vector3.scale(value - up.position, new Vector3(1 / s.x, 1 / s.y, 1 / s.z)) : value;
			}
		}
	}
	
	public class MonoBehaviour : Component {
		public static void print(object message){
			Debug.Log(message);
		}
	}
	
	// The host's side: an empty scene, and the frame loop of the engine's player.
	public static class Scene {
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		
		public static void Clear(){
			GameObject.all.Clear();
			started.Clear();
			Random.generator = new System.Random(1);
			Input.next();	//two frames without input leave no button, touch or key
			Input.next();
			Application.platform = RuntimePlatform.WindowsEditor;
			Application.isPlaying = true;
			Application.opened.Clear();
		}
		
		// Start once, then Update, on every live script (outside play only [ExecuteInEditMode] ones).
		public static void Frame(float deltaTime){
			Time.deltaTime = deltaTime;
			MonoBehaviour[] live = GameObject.all.SelectMany(g => g.scripts())
				.Where(s => Application.isPlaying || s.GetType().IsDefined(typeof(ExecuteInEditMode), true)).ToArray();
			// Only Start and Update are called. Unity also calls Awake, OnEnable, LateUpdate and
			// other messages.
			foreach(MonoBehaviour s in live) if(started.Add(s)) call(s, "Start");
			foreach(MonoBehaviour s in live) if(s.gameObject) call(s, "Update");
			Input.next();
		}
		
		static void call(MonoBehaviour s, string method){
			MethodInfo m = s.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if(m != null) ((Action)Delegate.CreateDelegate(typeof(Action), s, m))();
		}
	}
}
