// Stand-in for the Unity engine: nothing is drawn and physics knows only unit boxes. The host
// (the start) registers the scenes and drives a frame loop on a fixed step of game time, with no
// real waiting. Only the members that the scripts, the other stand-ins and the start call are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the engine: scenes by name, the frame loop, keys and clicks.
	/// </summary>
	public static class Engine
	{
		internal const float Step = 0.02f;
		internal static int frame;
		static float time => frame * Step;

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly HashSet<GameObject> doomed = new HashSet<GameObject>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static string nextScene, key, click;
		internal static StringBuilder gui = new StringBuilder();
		static string shownGui = "";

		public static void Register(string name, Action build){
			scenes[name] = build;
		}

		/// <summary>
		/// Every object goes, the scene's builder makes the new ones and sets their scene fields,
		/// then Awake runs for each script.
		/// </summary>
		public static void Load(string name){
			objects.Clear();
			scripts.Clear();
			routines.Clear();
			touching.Clear();
			shownGui = "";
			scenes[name]();
			foreach (MonoBehaviour script in scripts.ToList()) {
				script.Send("Awake");
			}
		}

		/// <summary>
		/// Takes the object and its children out of the scene, so that they are never found,
		/// updated or colliding.
		/// </summary>
		public static GameObject Prefab(GameObject root){
			foreach (GameObject o in root.Tree()) {
				Unlist(o);
			}
			return root;
		}

		static void Unlist(GameObject o){
			objects.Remove(o);
			scripts.RemoveAll(s => s.gameObject == o);
			routines.RemoveAll(r => r.owner.gameObject == o);
		}

		public static void Press(string name){
			key = name;
			Frame();
		}

		public static void Click(string name){
			click = name;
			Frame();
		}

		public static void Run(float seconds){
			for (int n = (int)Math.Round(seconds / Step); n > 0; n--) {
				Frame();
			}
		}

		public static void Frame(){
			frame++;
			foreach (MonoBehaviour script in Live()) {
				if (!script.started) {
					script.started = true;
					script.Send("Start");
				}
			}
			Physics();
			if (click != null) {
				GameObject clicked = GameObject.Find(click);
				foreach (MonoBehaviour script in Live().Where(s => s.gameObject == clicked)) {
					script.Send("OnClick");
				}
			}
			Send("Update");
			foreach (Routine routine in routines.ToList()) {
				if (routine.due <= frame) {
					routine.Next();
				}
			}
			Send("LateUpdate");
			gui.Clear();
			Send("OnGUI");
			string shown = gui.ToString().TrimEnd();
			if (shown != shownGui && (shownGui = shown) != "") {
				Print(shown);
			}
			key = click = null;
			foreach (GameObject o in doomed.SelectMany(d => d.Tree()).ToList()) {
				o.transform.parent = null;
				Unlist(o);
			}
			doomed.Clear();
			if (nextScene != null) {
				string name = nextScene;
				nextScene = null;
				Load(name);
			}
		}

		public static void Print(string text){
			foreach (string line in text.Split('\n')) {
				Console.WriteLine(time.ToString("0.00") + " " + line);
			}
		}

		static List<MonoBehaviour> Live(){
			return scripts.Where(s => s.gameObject.activeInHierarchy).ToList();
		}

		static void Send(string message){
			foreach (MonoBehaviour script in Live().Where(s => s.started)) {
				script.Send(message);
			}
		}

		/// <summary>
		/// Each collider is a unit cube at its object's position; a pair that begins to overlap
		/// sends OnCollisionEnter to the scripts of both.
		/// </summary>
		static void Physics(){
			List<Collider> colliders = objects.Where(o => o.activeInHierarchy)
				.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Vector3 a = colliders[i].transform.position, b = colliders[j].transform.position;
					if (Math.Abs(a.x - b.x) < 1 && Math.Abs(a.y - b.y) < 1 && Math.Abs(a.z - b.z) < 1) {
						now.Add((colliders[i], colliders[j]));
					}
				}
			}
			foreach ((Collider a, Collider b) in now.Where(pair => !touching.Contains(pair))) {
				Collide(a, b);
				Collide(b, a);
			}
			touching = now;
		}

		static void Collide(Collider self, Collider other){
			foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour>()) {
				script.Send("OnCollisionEnter", new Collision { collider = other });
			}
		}
	}

	internal class Routine
	{
		internal MonoBehaviour owner;
		internal IEnumerator body;
		internal int due;

		/// <summary>
		/// Runs to the next yield; a wait resumes on the first frame at least that long after this
		/// one, any other yield on the next frame.
		/// </summary>
		internal void Next(){
			if (!body.MoveNext()) {
				Engine.routines.Remove(this);
				return;
			}
			WaitForSeconds wait = body.Current as WaitForSeconds;
			due = Engine.frame + (wait == null ? 1 : Math.Max(1, (int)Math.Ceiling(wait.seconds / Engine.Step - 0.001f)));
		}
	}

	public class Object
	{
		public string name;

		public static void Destroy(Object obj){
			Engine.doomed.Add((GameObject)obj);
		}

		public static Object Instantiate(Object original){
			return ((GameObject)original).Copy(null);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public Transform transform { get; }

		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value){
			active = value;
		}

		public static GameObject Find(string name){
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new() {
			return (T)Attach(new T());
		}

		internal Component Attach(Component component){
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour script) {
				Engine.scripts.Add(script);
			}
			return component;
		}

		internal IEnumerable<GameObject> Tree(){
			return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));
		}

		internal GameObject Copy(Transform parent){
			GameObject copy = new GameObject(name) { active = active };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.eulerAngles = transform.eulerAngles;
			foreach (Component component in components.Skip(1)) {
				copy.Attach(component.Clone());
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Copy(copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		internal Component Clone(){
			return (Component)MemberwiseClone();
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		/// <summary>
		/// In degrees, local to the object; the parent's turn does not move its children here.
		/// </summary>
		public Vector3 eulerAngles;

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public IEnumerator GetEnumerator(){
			return children.ToList().GetEnumerator();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine){
			Routine started = new Routine { owner = this, body = routine };
			Engine.routines.Add(started);
			started.Next();
		}

		/// <summary>
		/// Messages are found by name, private ones too, and go only to scripts of active objects.
		/// </summary>
		internal void Send(string message, params object[] args){
			if (gameObject.activeInHierarchy) {
				GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
	}

	public class Collision
	{
		public Collider collider;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds){
			this.seconds = seconds;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public override string ToString(){
			return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ", " + z.ToString("0.##") + ")";
		}
	}

	public static class Debug
	{
		public static void Log(object message){
			Engine.Print(message == null ? "Null" : message.ToString());
		}
	}

	/// <summary>
	/// Ints kept for the run; a key never set reads 0.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key){
			return ints.GetValueOrDefault(key);
		}

		public static void SetInt(string key, int value){
			ints[key] = value;
		}
	}

	public static class Input
	{
		public static bool GetKeyDown(string name){
			return Engine.key == name;
		}
	}

	public static class Application
	{
		/// <summary>
		/// The scene changes at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name){
			Engine.nextScene = name;
		}

		public static void OpenURL(string url){
			Engine.Print("open " + url + " (there is no browser here)");
		}
	}

	/// <summary>
	/// Each control is a line of the frame's GUI text; a group only arranges its controls, so it adds
	/// nothing here.
	/// </summary>
	public static class GUILayout
	{
		public static void Label(string text){
			Engine.gui.AppendLine(text);
		}

		public static bool Button(string text){
			Engine.gui.AppendLine("[" + text + "]");
			return Engine.click == text;
		}

		public static void BeginHorizontal(){
		}

		public static void EndHorizontal(){
		}
	}
}
