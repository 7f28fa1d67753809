/*
 * Slides the high-score panels and the go-again button between on-screen and off-screen points,
 * while openmenu and closemenu toggle the open flag and the dimmed background. Taps or clicks on
 * the again and tweet objects become calls on Main. Start must find an object named Main carrying
 * Main and MainMenu components, which Update and the button check use every frame.
 */
using UnityEngine;

[System.Serializable]
public class HighScoreScreenController : MonoBehaviour {
	
	bool screenOpened;
	GameObject M;
	Main m;
	MainMenu mm;
	

	public GameObject goagainholder;
	public GameObject tweetitholder;	
	public GameObject newtopscoreholder;
	public GameObject topscoreholder;
	public GameObject background;
	
	public GameObject again;
	public GameObject tweet;
	public GameObject score;
	
	
	public virtual void Start (){
		M = GameObject.Find("Main");
		m = (Main)M.GetComponent("Main");
		mm = (MainMenu)M.GetComponent("MainMenu");
	
		//background opence is 214
		int al = 0;
		// The backdrop starts fully transparent, as closemenu leaves it.
		Color ccolour = background.renderer.material.color;
		ccolour.a = al;
		background.renderer.material.color = ccolour;
	}
	
	public virtual void Update () {
		// Scales to 17.5% of the visible world width at depth 10, so the panel follows screen
		// size.
		float hyp = GetScreenWidth() * 0.175f;
		transform.localScale = new Vector3(hyp,hyp,hyp);
		buttondetectionstuff();
		
		bool hidegoagain = false;
		Vector3 LPos = new Vector3();
		// Each frame closes deltaTime*5 of a panel's remaining gap, about 0.083 at 60 fps, so
		// panels ease in.
		float speed = Time.deltaTime * 5;
		if(screenOpened){
			// Targets are screen points projected at depth 14, then given a fixed height in y;
			// closed targets lie past the screen edge, e.g. twice the screen height, so panels
			// slide out of view.
			LPos = Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height * 0.8f,14));
			LPos.y = 6;
			newtopscoreholder.transform.position = Vector3.Lerp(newtopscoreholder.transform.position,LPos,speed);
			
			hidegoagain = false;
						LPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height * 0.4f,14));
			LPos.y = 6;
			tweetitholder.transform.position = Vector3.Lerp(tweetitholder.transform.position,LPos,speed);
			
			LPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height * 0.65f,14));
			LPos.y = 5;
			topscoreholder.transform.position = Vector3.Lerp(topscoreholder.transform.position,LPos,speed);
		}
		
		if(!screenOpened){
			LPos = Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height * 2,14));
			LPos.y = 6;
			newtopscoreholder.transform.position = Vector3.Lerp(newtopscoreholder.transform.position,LPos,speed);
			
			hidegoagain = true;
			
							LPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height * 2.4f,14));
			LPos.y = 6;
			tweetitholder.transform.position = Vector3.Lerp(tweetitholder.transform.position,LPos,speed);
			
			LPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 2,Screen.height * 0.65f,14));
			LPos.y = 5;
			topscoreholder.transform.position = Vector3.Lerp(topscoreholder.transform.position,LPos,speed);
		}
		
		// The go-again button also stays visible in edit mode, even with the menu closed.
		if(mm.getEditModeState())	hidegoagain = false;
		
		if(!hidegoagain){
			LPos = Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height * 0.15f,14));
			LPos.y = 6;
			goagainholder.transform.position = Vector3.Lerp(goagainholder.transform.position,LPos,speed);
		}else{
			LPos = Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height * 2.2f,14));
			LPos.y = 6;
			goagainholder.transform.position = Vector3.Lerp(goagainholder.transform.position,LPos,speed);
		}
	}
	
	/// <summary>
	/// World distance between the bottom-left and bottom-right screen corners at depth 10, with z
	/// ignored by Vector2.Distance; on the OSXPlayer platform only half the screen width is used.
	/// </summary>
	public virtual float GetScreenWidth(){
		Camera cam = Camera.main;
		Vector3 V3left = cam.ScreenToWorldPoint(new Vector3(0,0,10));
		Vector3 V3right = cam.ScreenToWorldPoint(new Vector3(Screen.width,0,10));
		if(Application.platform == RuntimePlatform.OSXPlayer)	V3right = cam.ScreenToWorldPoint(new Vector3(Screen.width/2,0,10));
		return Vector2.Distance(V3left,V3right);
	}

	public virtual void openmenu(){
		screenOpened = true;
		int al = 214;
		Color ccolour = background.renderer.material.color;
		// 214/255 gives an alpha of about 0.84.
		ccolour.a = al / 255f;
		background.renderer.material.color = ccolour;
	}
	public virtual void closemenu(){
		screenOpened = false;
		int al = 0;
		Color ccolour = background.renderer.material.color;
		ccolour.a = al;
		background.renderer.material.color = ccolour;
	}
	
	public virtual void buttondetectionstuff(){
		// Input is ignored while MainMenu reports info mode. Buttons match by the hit object's
		// name, so any collider named like again or tweet makes the same call; touch devices fire
		// when a touch ends, others on a left mouse press.
		if(!mm.returninfomode()){
			Ray ray;
			RaycastHit hit = new RaycastHit();
			if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android){
				for (int i=0;i<Input.touches.Length; ++i)
				{
					Touch touch = Input.touches[i];
					ray = Camera.main.ScreenPointToRay(touch.position);
					if(Physics.Raycast(ray,out hit,Mathf.Infinity)){
						if(touch.phase == TouchPhase.Ended){
							if(hit.collider.gameObject.name == again.name)	m.playAgain();
							if(hit.collider.gameObject.name == tweet.name)	m.tweetLevelandScore();
						}
					}
				}
			}else{
				if(Input.GetMouseButtonDown(0)){
					ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					if(Physics.Raycast(ray,out hit,Mathf.Infinity)){
						if(hit.collider.gameObject.name == again.name)	m.playAgain();
						if(hit.collider.gameObject.name == tweet.name)	m.tweetLevelandScore();
					}
				}
			}
		}
	}
}
