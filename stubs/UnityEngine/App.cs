// A plain stand-in for Unity 4's UnityEngine, not the engine: input that the host feeds,
// time, the screen, the platform and the log.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Stationary, Ended }
	
	public enum KeyCode { UpArrow, DownArrow, RightArrow, LeftArrow }
	
	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}
	
	public static class Input {
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();	//host: held for the next frame
		static bool down, up;
		
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index){ return touches[index]; }
		/// <summary>
		/// Only button 0 ever reports here; Unity tracks other buttons too.
		/// </summary>
		public static bool GetMouseButtonDown(int button){ return button == 0 && down; }
		public static bool GetMouseButtonUp(int button){ return button == 0 && up; }
		public static bool GetKey(KeyCode key){ return keys.Contains(key); }
		
		// host: the mouse button goes down at p for the next frame, up the one after
		public static void click(Vector3 p){
			mousePosition = p;
			down = true;
		}
		
		// host: a touch at p that begins on the next frame and ends the one after; as on a phone, it works the mouse button too
		public static void touch(Vector2 p){
			click(p);
			touches = new Touch[] { new Touch { position = p, phase = TouchPhase.Began } };
		}
		
		internal static void next(){
			up = down;
			down = false;
			keys.Clear();
			touches = touches.Where(t => t.phase == TouchPhase.Began).Select(t => new Touch { position = t.position, phase = TouchPhase.Ended }).ToArray();
		}
	}
	
	public static class Time {
		public static float deltaTime;
	}
	
	public static class Screen {
		public static int width = 800, height = 600;
	}
	
	public enum RuntimePlatform { OSXEditor, WindowsEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, WindowsWebPlayer, IPhonePlayer, Android }
	
	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static bool isPlaying = true;
		public static List<string> opened = new List<string>();	//every address given to OpenURL
		
		public static bool isEditor { get { return platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor; } }
		
		/// <summary>
		/// Records the address rather than opening it, as Unity does.
		/// </summary>
		public static void OpenURL(string url){
			opened.Add(url);
			Console.WriteLine("OpenURL " + url);
		}
	}
	
	public static class Debug {
		public static void Log(object message){
			Console.WriteLine(message);
		}
	}
	
	public class ExecuteInEditMode : Attribute {}
}
