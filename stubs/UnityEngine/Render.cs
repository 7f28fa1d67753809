// A plain stand-in for Unity 4's UnityEngine, not the engine: a perspective camera, textures,
// materials, GUI textures and box colliders hit by rays. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Camera : Component {
		public float fieldOfView = 60;
		public Color backgroundColor;
		
		/// <summary>
		/// Gives the camera of the first object, in creation order, that has one. Unity instead
		/// returns the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return GameObject.all.Select(g => g.camera).FirstOrDefault(c => c != null); } }
		
		// camera space (x right, y up, z ahead) of screen point p, one unit ahead
		Vector3 ahead(Vector3 p){
			float h = (float)Math.Tan(fieldOfView * Math.PI / 360);
			return new Vector3((p.x * 2 / Screen.width - 1) * h * Screen.width / Screen.height, (p.y * 2 / Screen.height - 1) * h, 1);
		}
		
		public Vector3 ScreenToWorldPoint(Vector3 p){
			return transform.position + transform.rotation * (ahead(p) * p.z);
		}
		
		public Ray ScreenPointToRay(Vector3 p){
			return new Ray(transform.position, transform.rotation * ahead(p));
		}
		
		public Vector3 WorldToScreenPoint(Vector3 p){
			Vector3 v = transform.rotation.inverse * (p - transform.position);
			Vector3 corner = ahead(new Vector3(Screen.width, Screen.height, 0));
			return new Vector3((v.x / v.z / corner.x + 1) * Screen.width / 2, (v.y / v.z / corner.y + 1) * Screen.height / 2, v.z);
		}
	}
	
	public class Texture : Object {
		public int width, height;
	}
	
	public class Texture2D : Texture {
		public Texture2D(int width, int height){
			this.width = width;
			this.height = height;
		}
	}
	
	public class Material : Object {
		public Texture mainTexture;
		public Color color = new Color(1, 1, 1, 1);
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
		
		public void SetTextureOffset(string name, Vector2 offset){ offsets[name] = offset; }
		public void SetTextureScale(string name, Vector2 scale){ scales[name] = scale; }
		public Vector2 GetTextureOffset(string name){ return offsets.GetValueOrDefault(name, Vector2.zero); }
		public Vector2 GetTextureScale(string name){ return scales.GetValueOrDefault(name, new Vector2(1, 1)); }
		
		internal Material copy(){
			Material m = (Material)MemberwiseClone();
			m.offsets = new Dictionary<string, Vector2>(offsets);
			m.scales = new Dictionary<string, Vector2>(scales);
			return m;
		}
	}
	
	public class Renderer : Component {
		/// <summary>
		/// In this stub, material and sharedMaterial are one and the same object. Unity copies the
		/// material on the first read of material, so that change stays with this renderer alone.
		/// </summary>
		public Material material = new Material();
		public Material sharedMaterial { get { return material; } set { material = value; } }
		
		internal override Component copy(GameObject owner){
			Renderer r = (Renderer)base.copy(owner);
			r.material = material.copy();
			return r;
		}
	}
	
	public class GUITexture : Component {
		public Texture texture;
		public Rect pixelInset;
		public Color color = new Color(.5f, .5f, .5f, .5f);
		
		// the screen rectangle of its viewport position moved by pixelInset
		public bool HitTest(Vector3 screenPosition){
			float x = transform.position.x * Screen.width + pixelInset.x;
			float y = transform.position.y * Screen.height + pixelInset.y;
			return screenPosition.x >= x && screenPosition.x < x + pixelInset.width && screenPosition.y >= y && screenPosition.y < y + pixelInset.height;
		}
		
		public bool HitTest(Vector3 screenPosition, Camera camera){
			// The camera is ignored here, and the test is the same as the one-argument overload.
			return HitTest(screenPosition);
		}
	}
	
	// A box the size of the object's lossyScale at its position.
	public class Collider : Component {
		internal float distance(Ray ray){
			Vector3 c = transform.position, s = transform.lossyScale;
			float[] o = { ray.origin.x - c.x, ray.origin.y - c.y, ray.origin.z - c.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] h = { Math.Abs(s.x / 2), Math.Abs(s.y / 2), Math.Abs(s.z / 2) };
			float near = 0, far = float.PositiveInfinity;
			for(int i = 0; i < 3; i++){
				if(d[i] == 0){
					if(Math.Abs(o[i]) > h[i]) return -1;
					continue;
				}
				float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			// A ray that starts inside the box hits it at distance 0 in this stub, while Unity's
			// raycasts do not detect a collider the ray starts in. The box also ignores the
			// object's rotation.
			return near <= far ? near : -1;
		}
	}
	
	public struct Ray {
		public Vector3 origin, direction;
		
		public Ray(Vector3 origin, Vector3 direction){
			this.origin = origin;
			this.direction = direction / direction.magnitude;
		}
	}
	
	public struct RaycastHit {
		public Collider collider;
	}
	
	public struct LayerMask {
		public int value;
		
		public static implicit operator int(LayerMask mask){ return mask.value; }
		public static implicit operator LayerMask(int value){ return new LayerMask { value = value }; }
	}
	
	public static class Physics {
		// the nearest live collider along the ray within distance, on a layer in the mask
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask = -1){
			hit = new RaycastHit();
			foreach(GameObject g in GameObject.all){
				Collider c = (Collider)g.GetComponent(typeof(Collider));
				if(c == null || (layerMask & 1 << g.layer) == 0) continue;
				float t = c.distance(ray);
				if(t >= 0 && t <= distance){
					distance = t;
					hit.collider = c;
				}
			}
			return hit.collider;
		}
	}
}
