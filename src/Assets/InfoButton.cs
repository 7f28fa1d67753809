/*
 * Shows a corner icon that hides while the main menu is in edit mode and, when tapped or clicked,
 * switches an info overlay on or off. Start builds a backdrop, an info graphic and a column of
 * link buttons under this object's parent. It sizes each from the camera's visible width and
 * height at this object's y depth and records where each one starts. While infoback is true, each
 * Update parks them off-screen to the left; when it is false, it brings them back, with the
 * buttons easing in. Taps or clicks on ButtonLayer colliders go to hitButton by collider name, and
 * hits on the icon go to infoswitch, which also tells MainMenu.
 */
using UnityEngine;

public class InfoButton : MonoBehaviour {
	private bool shouldshow = true;
	/// <summary>
	/// Offset in viewport units subtracted from the icon's y; 0 means fully shown.
	/// </summary>
	private float showpos;
	public Texture infoImg;
	public Texture backImg;
	public Camera cam;
	public float loc =0.05f;
	/// <summary>
	/// True means the overlay is hidden and the icon shows infoImg.
	/// </summary>
	private bool infoback=true;
	/// <summary>
	/// Fraction of screen height given to the buttons; createInfoGraphic may lower it before
	/// createButtons reads it.
	/// </summary>
	private float ButtonScreenPercentage=.5f;
	public GameObject BlackPrefab;
	private GameObject black;
	private Vector3 backStartpos;
	public GameObject infopagePrefab;
	private GameObject infopage;
	private Vector3 infopageStartpos;
	public GameObject TwitterButton;
	public GameObject buttonPrefab;
	public string[] ButtonNames;
	public Texture2D[] buttonTexture;
	public string[] ButtonNamesAndroid;
	public Texture2D[] buttonTextureAndroid;
	/// <summary>
	/// Only 12 slots, so ButtonNames may hold at most 12 entries, and buttonTexture and
	/// buttonTextureAndroid must be at least as long as ButtonNames.
	/// </summary>
	private GameObject[] buttons = new GameObject[12];
	private Vector3[] buttonsStartpos = new Vector3[12];
	private int numberofButtons=0;
	public GameObject matglogo;
	public GameObject shopbutton;
	public GameObject blankpage;
	public float Shopbuttonoffset;
	
	private GameObject M;
	private MainMenu mm;
	private float screenwidth;
	
	public LayerMask ButtonLayer;
	// Use this for initialization
	void  Start (){
		// Cached and used as the x coordinate for parking objects off-screen to the left.
		screenwidth=GetScreenWidth(gameObject.transform.position.y);
		M=GameObject.Find("Main");
		// Find returns null when no object is named "Main", and this line then throws.
		mm=(MainMenu)M.GetComponent("MainMenu");
		
		gameObject.guiTexture.texture=infoImg;
		// createInfoGraphic must run before createButtons because it can change
		// ButtonScreenPercentage.
		createBackground();
		createInfoGraphic();
		createButtons();
	}
	
	// Use this for initialization
	public virtual void createBackground (){
		float width=GetScreenWidth(gameObject.transform.position.y);
		
		black =(GameObject) Instantiate(BlackPrefab,Vector3.zero,Quaternion.identity);
		black.transform.parent=gameObject.transform.parent.transform;
		
		// Screen centre, 0.1 deeper than the info graphic so the backdrop sits behind it.
		Vector3 pos=GotoScreenPos(new Vector3(.5f,.5f,gameObject.transform.position.y+.1f));
		black.transform.position=pos;
		black.transform.localScale=Vector3.one*width/4;
		
		float s=width*4;
		
		// With width 10 this gives a scale of (2.5, 40, 40).
		black.transform.localScale=new Vector3(black.transform.localScale.x,s,s);
		
		backStartpos=pos;
	}
	
	public virtual void createInfoGraphic (){
	    float width=GetScreenWidth(gameObject.transform.position.y);
		float height=GetScreenHeight(gameObject.transform.position.y)*ButtonScreenPercentage;
		
		Vector3 pos=GotoScreenPos(new Vector3(.5f,1,gameObject.transform.position.y));
		
		infopage =(GameObject)Instantiate(infopagePrefab,Vector3.zero,Quaternion.identity);
        infopage.transform.parent=gameObject.transform.parent.transform;
		
		Vector2 whchild=GetChildHandW(infopage,"Graphic");
		// The smaller of the width-based and height-based scales wins, so the graphic fits both.
		// For example, width 8, height 6 and a child of 2 by 1 give 1 and 1.5, so the scale is 1.
		float scale=width/4/whchild.x;
		float scale2=height/4/whchild.y;
		if(scale>scale2)
			scale=scale2;
		
		infopage.transform.localScale=Vector3.one*(scale);
        infopage.transform.position =pos;
		infopageStartpos=pos;
		
		if(scale<scale2)
		{
			// When width limited the scale, the graphic uses less height, so the buttons get the
			// rest: 1 minus the graphic's world height over a quarter of the full height.
			ButtonScreenPercentage=1f-(infopage.transform.lossyScale.z*whchild.y)/(GetScreenHeight(gameObject.transform.position.y)/4);
		}
	}
	
	public virtual void createButtons (){
		numberofButtons=ButtonNames.Length;
		
	    float width=GetScreenWidth(gameObject.transform.position.y);
		float height=GetScreenHeight(gameObject.transform.position.y)*ButtonScreenPercentage;
		
		// Bottom-right corner of the screen; every button starts here.
		Vector3 pos=GotoScreenPos(new Vector3(1,0,gameObject.transform.position.y));
		
		for(int i=0;i<numberofButtons;i++)
		{
			buttons[i] =(GameObject)Instantiate(buttonPrefab,Vector3.zero,Quaternion.identity);
			ChangeChildTextureAndName(buttons[i],"Button",buttonTexture[i],ButtonNames[i]);
		    
			buttons[i].transform.parent=gameObject.transform.parent.transform;
			
			Vector2 whchild=GetChildHandW(buttons[i],ButtonNames[i]);
			// Height-based scale shared among the buttons. For example, height 4, child depth 1
			// and 4 buttons give 0.25, so button i is placed i*1 further along z.
			float scale=(height/4*whchild.y)/numberofButtons;
			float scaleX=width/4/whchild.x;
			buttons[i].transform.position =pos;
			
			// Spacing uses the scale before the width clamp below, so the stacking stays the same
			// even when a button is shrunk.
			float buttonpos=buttons[i].transform.position.z+i*4*scale;
			Vector3 vec=buttons[i].transform.position;
			vec.z=buttonpos;
			buttons[i].transform.position=vec;
			buttonsStartpos[i]=buttons[i].transform.position;
			
			if(whchild.x*scale>width/4)
				scale=scaleX;
			
			buttons[i].transform.localScale=Vector3.one*(scale);
			
			
			
			// A null texture slot skips this. The child was renamed to ButtonNames[i] above, so it
			// is found here and renamed again. That changes the collider name that hitButton later
			// receives.
			if(buttonTextureAndroid[i])
				ChangeChildTextureAndName(buttons[i],ButtonNames[i],buttonTextureAndroid[i],ButtonNamesAndroid[i]);
		}
		
	}
	
	/// <summary>
	/// Retextures and renames every descendant named c, g itself included; each match needs a
	/// renderer.
	/// </summary>
	public virtual void ChangeChildTextureAndName (GameObject g, string c, Texture2D tex, string nm){
		Component[] allChil = g.GetComponentsInChildren(typeof(Transform));
		foreach (Transform chi in allChil) {
			if (chi.name == c) {
			chi.renderer.material.mainTexture = tex;
			chi.name=nm;
			}
			}
		    
	}
	
	/// <summary>
	/// Returns the first match's local x and z scale, or zero if none matches, in which case
	/// callers divide by zero.
	/// </summary>
	public virtual Vector2 GetChildHandW (GameObject g, string c){
		Component[] allChil = g.GetComponentsInChildren(typeof(Transform));
			foreach (Transform chi in allChil) {
				if (chi.name == c) {
					return new Vector2(chi.transform.localScale.x,chi.transform.localScale.z);
				}
			}
		    
		return Vector2.zero;
	}
	
	// Update is called once per frame
	void  Update (){
		int i=0;
		
		
		shouldshow= ! mm.getEditModeState();
		
		int height=Screen.height;
		int width=Screen.width;
		
		
		// When shown, showpos shrinks by 10% per frame toward 0. When hidden, it moves toward -2,
		// and from 0 with a deltaTime of 0.02 it becomes -0.04, which pushes the icon up past the
		// top edge.
		if(shouldshow)
		 showpos*=.9f;
		else
		showpos+=(-showpos-2)*Time.deltaTime;
		
		// The icon is 8% of screen height wide, and its height keeps the image's aspect ratio. For
		// example, at a screen height of 1000 a 64×128 image gives 80 by 160 pixels.
		float locScale=Screen.height*.08f;
		float relImgScale=(float)infoImg.height/infoImg.width;
		float locScale2= locScale*(relImgScale);
        gameObject.guiTexture.pixelInset = new Rect(0,0,locScale,locScale2);
		
		// The GUITexture position is in viewport units, so this keeps the icon's right edge at the
		// screen's right edge.
		float xoffpersent=1-(locScale/width);
		Vector3 xpos=gameObject.transform.position;
		xpos.x=xoffpersent;
		gameObject.transform.position=xpos;
		
		float yoffpersent=1-(locScale2/height)-showpos;
		Vector3 ypos=gameObject.transform.position;
		ypos.y=yoffpersent;
		gameObject.transform.position=ypos;
		
		
		if(infoback)
		{
				gameObject.guiTexture.texture=infoImg;
			
			Color col=gameObject.guiTexture.color;
			col.a=1;
			gameObject.guiTexture.color=col;
			// Only x changes, so restoring the start positions later puts y and z back unchanged.
			for(i=0;i<numberofButtons;i++)
			{
				var bpos = buttons[i].transform.position;
				bpos.x=-screenwidth;
				buttons[i].transform.position=bpos;	
			}
			
			var pagepos = infopage.transform.position;
			pagepos.x=-screenwidth;
			infopage.transform.position=pagepos;
			
			var backpos = black.transform.position;
			backpos.x=-screenwidth;
			black.transform.position=backpos;
		}
		else
		{
			Color col=gameObject.guiTexture.color;
			col.a=.25f;
			gameObject.guiTexture.color=col;
			for(i=0;i<numberofButtons;i++)
			    buttons[i].transform.position=Vector3.Lerp(buttons[i].transform.position,buttonsStartpos[i],Time.deltaTime*(3*(i+1)));
			
			
			infopage.transform.position=infopageStartpos;
			black.transform.position=backStartpos;
		}
		
		
		
		Ray ray;
		var hit = new RaycastHit();
	
//----------     button code      ---------
		for(i=0;i<Input.touchCount;i++)
		{
			ray = cam.ScreenPointToRay(Input.GetTouch(i).position);
		    
			if ( Input.GetTouch(i).phase == TouchPhase.Ended)
			{
				if( Physics.Raycast(ray,out hit, Mathf.Infinity,ButtonLayer))
					{
					hitButton(hit.collider.gameObject.name);
					}
			 }
		}
		
		if(systemUsesMouse())
			if( Input.GetMouseButtonDown(0))
			{
				ray = cam.ScreenPointToRay(Input.mousePosition);
				
				if( Physics.Raycast(ray,out hit, Mathf.Infinity,ButtonLayer))
				{
					hitButton(hit.collider.gameObject.name);
				}
			}
		
		// On devices, the icon and the shop button react to touch ends; in the editor, a mouse
		// release on the icon does the same.
		if(!Application.isEditor)
		{ // trigger touch with mobile device
			
			for(i=0;i<Input.touchCount;i++)
			{
				if(gameObject.guiTexture.HitTest(Input.GetTouch(i).position, cam))
				{
					if(Input.GetTouch(i).phase == TouchPhase.Began)
						print("Touch has began on image");
					
					if(Input.GetTouch(i).phase == TouchPhase.Stationary)
						print("Touch is on image");
					
					if(Input.GetTouch(i).phase == TouchPhase.Moved)
						print("Touch is moving on image");
					
					if(Input.GetTouch(i).phase == TouchPhase.Ended)
					{
						print("Touch has been ended on image");
						infoswitch();
					}
				}
				
				// shopbutton must carry a GUITexture.
				if(shopbutton.guiTexture.HitTest(Input.GetTouch(i).position, cam))
					if(Input.GetTouch(i).phase == TouchPhase.Ended)
				{
					shopbutt();
					print("Togo shop");
				}
			}
		}
		else
		{//accept a mouse click for debug
		    if(Input.GetMouseButtonUp(0))
			{
				if(gameObject.guiTexture.HitTest(Input.mousePosition))
				{
					infoswitch();	
				}
			}
		}
		
		
		//Second Touch system for OP systems
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsPlayer ||Application.platform == RuntimePlatform.OSXWebPlayer)
			if( Input.touchCount==0 && Input.GetMouseButtonUp(0))
			{
				if(gameObject.guiTexture.HitTest(Input.mousePosition))
				{
					infoswitch();
				}
			}
		
		
		
			
	}
	
	/// <summary>
	/// The mouse-platform branch is checked first. Names that match no case open nothing, but each
	/// call is still logged.
	/// </summary>
	public virtual void hitButton (string s){
		var f = "%40ExampleStudio";
		
		if(systemUsesMouse())
		{
			if(s=="Twitter")
				Application.OpenURL("twitter://post?message="+f);
			
			if(s=="zxplectrum")
				Application.OpenURL("http://www.examplestudio.example/projects/zxplectrum/index.html");
			
			if(s=="caedere")
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.caedere");
			
			if(s=="poobarr")
				Application.OpenURL("http://www.examplestudio.example/projects/poobarr/index.html");
			
		}else
		{
			if(Application.platform==RuntimePlatform.Android)
			{
				if(s=="Twitter")
				    Application.OpenURL("twitter://post?message="+f);
				
				if(s=="zxplectrum")
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.zxplectrum");
				
				if(s=="caedere")
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.caedere");
				
				if(s=="poobarr")
					Application.OpenURL("http://www.examplestudio.example/projects/poobarr/index.html");
			}
			if(Application.platform==RuntimePlatform.IPhonePlayer)
			{
				if(s=="Twitter")
					Application.OpenURL("twitter://post?message="+f);
				
				if(s=="zxplectrum")
					Application.OpenURL("http://itunes.apple.com/app/idZXPLECTRUM_APP_ID");
				
				if(s=="caedere")
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.caedere");
				
				if(s=="poobarr")
					Application.OpenURL("http://itunes.apple.com/app/idPOOBARR_APP_ID");
			}
		}
			Debug.Log("this name is"+s);
		
	}
	
	/// <summary>
	/// True in the editor, in the desktop players and in the web players listed.
	/// </summary>
	public virtual bool  systemUsesMouse (){
		if(Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer || Application.isEditor || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsPlayer)
		return true;
		
		return false;
	}
	
	public virtual void  infoswitch (){
			// infoback flips first, so MainMenu receives true exactly when the overlay is now
			// visible.
			infoback = ! infoback;
		mm.Infomode(!infoback);
		if(infoback)
			gameObject.guiTexture.texture=infoImg;
		else
			gameObject.guiTexture.texture=backImg;
	}
	
	public virtual void  shopbutt (){
		// Does nothing outside Android.
		if(Application.platform == RuntimePlatform.Android)
		{
			Application.OpenURL("market://search?q=pub:Example+Studio");
		}

	}
	
	//Returns the size in world space of 'Aproxpixels' pixels at distance 'Distance'
	//eg. wolrdSizeinPixles(128,1) returns the size of 128 pixels in world space if distance from camera is 1
	public virtual float wolrdSizeinPixles (float Aproxpixels, float Distance){
		Camera cam = Camera.main;
		Vector3 v1 = cam.ScreenToWorldPoint(new Vector3(0, 0, Distance));
		Vector3 v2 = cam.ScreenToWorldPoint(new Vector3(0, Aproxpixels, Distance));
		return Vector2.Distance(v1, v2);
	}
	
	//Returns the size in world space of the game camera's width at distance 'Distance'
	public virtual float GetScreenWidth (float depth){
		Camera cam = Camera.main;
		// Distance between the bottom-left and bottom-right screen corners projected at this
		// depth.
		Vector3 v1 = cam.ScreenToWorldPoint(new Vector3(0, 0, depth));
		Vector3 v2 = cam.ScreenToWorldPoint(new Vector3(Screen.width, 0, depth));
		return Vector2.Distance(v1, v2);
	}
	
	//Returns the size in world space of the game camera's height at distance 'Distance'
	public virtual float GetScreenHeight (float depth){
		Camera cam = Camera.main;
		// Measures along the bottom edge from x 0 to x Screen.height pixels at this depth.
		Vector3 v1 = cam.ScreenToWorldPoint(new Vector3(0, 0, depth));
		Vector3 v2 = cam.ScreenToWorldPoint(new Vector3(Screen.height, 0, depth));
		return Vector2.Distance(v1, v2);
	}
	
	//Goes to a location on the screen based on screen width and height percentages 
	//currently returns a vector where the x and y are a % and z is absolute
	public virtual Vector3 GotoScreenPos (Vector3 vec){
		Camera cam = Camera.main;
		// x and y scale the screen size, and vec.z is the distance from the camera.
		Vector3 pos = cam.ScreenToWorldPoint(new Vector3(Screen.width*vec.x, Screen.height*vec.y, vec.z));
		return pos;
	}
}
