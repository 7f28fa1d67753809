/*
 * Each frame, including in the editor, writes _MainTex offset and tiling onto the shared material
 * from one of two setting sets, so every renderer using that material changes. alt picks the set:
 * setalternate sets it during play, and editalt sets it outside play.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TextureScaler : MonoBehaviour {


	public float yoffset = 1.0f;
	public float xoffset = 1.0f;
	public float buffer = 0.0f;
	public bool verhorzScale = false; //1 maintains proportion vertical, o horizontal
	
	public float yoffsetalt = 1.0f;
	public float xoffsetalt = 1.0f;
	public float bufferalt = 0.0f;
	public bool verhorzScalealt = false; //1 maintains proportion vertical, o horizontal
	public bool editalt = false;
	
	private bool alt = false;


	// Use this for initialization
	void Start () 
	{
	
	}
	void Update() 
	{
	
		float top =1.0f;
		float ZtoX=transform.lossyScale.z/transform.lossyScale.x;
		float ZtoY=transform.lossyScale.z/transform.lossyScale.x;
	   Vector2 yxScale=new Vector2();
		
		Vector2 offset;
		
		offset=new Vector2(xoffset,yoffset);
		
		if(!Application.isPlaying)
			alt=editalt;
		
		if(!alt)
		{
			// With world scale (2,1,4), ZtoX is 2, so a buffer of 0.1 gives tiling (0.9, 1.9); the
			// other branch gives (0.5, 1).
			if(verhorzScale)
				yxScale=new Vector2(top-buffer,top*ZtoX-buffer);
			else
				yxScale=new Vector2(top/ZtoY,top);
		}
		else
		{
			offset=new Vector2(xoffsetalt,yoffsetalt);
			if(verhorzScalealt)
				yxScale=new Vector2(top-bufferalt,top*ZtoX-bufferalt);
			else
				yxScale=new Vector2(top/ZtoY,top);
		}
		renderer.sharedMaterial.SetTextureOffset("_MainTex", offset);
		renderer.sharedMaterial.SetTextureScale("_MainTex", yxScale);
	}
	
	public virtual void setalternate(bool b) {
		alt = b;
	}
}
