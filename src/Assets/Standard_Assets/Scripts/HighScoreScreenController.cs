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
		Color ccolour = background.renderer.material.color;
		ccolour.a = al;
		background.renderer.material.color = ccolour;
	}
	
	public virtual void Update () {
		float hyp = GetScreenWidth() * 0.175f;
		transform.localScale = new Vector3(hyp,hyp,hyp);
		buttondetectionstuff();
		
		bool hasmenuopen = false;
		Vector3 LPos = new Vector3();
		float speed = Time.deltaTime * 5;
		if(screenOpened){
			LPos = Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height * 0.8f,14));
			LPos.y = 6;
			newtopscoreholder.transform.position = Vector3.Lerp(newtopscoreholder.transform.position,LPos,speed);
			
			hasmenuopen = false;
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
			
			hasmenuopen = true;
			
							LPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height * 2.4f,14));
			LPos.y = 6;
			tweetitholder.transform.position = Vector3.Lerp(tweetitholder.transform.position,LPos,speed);
			
			LPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 2,Screen.height * 0.65f,14));
			LPos.y = 5;
			topscoreholder.transform.position = Vector3.Lerp(topscoreholder.transform.position,LPos,speed);
		}
		
		if(mm.getEditModeState())	hasmenuopen = false;
		
		if(!hasmenuopen){
			LPos = Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height * 0.15f,14));
			LPos.y = 6;
			goagainholder.transform.position = Vector3.Lerp(goagainholder.transform.position,LPos,speed);
		}else{
			LPos = Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height * 2.2f,14));
			LPos.y = 6;
			goagainholder.transform.position = Vector3.Lerp(goagainholder.transform.position,LPos,speed);
		}
	}
	
	public virtual float GetScreenWidth(){
		Camera CCC = Camera.main;
		Vector3 V3left = CCC.ScreenToWorldPoint(new Vector3(0,0,10));
		Vector3 V3right = CCC.ScreenToWorldPoint(new Vector3(Screen.width,0,10));
		if(Application.platform == RuntimePlatform.OSXPlayer)	V3right = CCC.ScreenToWorldPoint(new Vector3(Screen.width/2,0,10));
		return Vector2.Distance(V3left,V3right);
	}

	public virtual void openmenu(){
		screenOpened = true;
		int al = 214;
		Color ccolour = background.renderer.material.color;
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
		if(!mm.returninfomode()){
			Ray upyo;
			RaycastHit hit = new RaycastHit();
			if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android){
				for (int i=0;i<Input.touches.Length; ++i)
				{
					Touch iez5 = Input.touches[i];
					upyo = Camera.main.ScreenPointToRay(iez5.position);
					if(Physics.Raycast(upyo,out hit,Mathf.Infinity)){
						if(iez5.phase == TouchPhase.Ended){
							if(hit.collider.gameObject.name == again.name)	m.playAgain();
							if(hit.collider.gameObject.name == tweet.name)	m.tweetLevelandScore();
						}
					}
				}
			}else{
				if(Input.GetMouseButtonDown(0)){
					upyo = Camera.main.ScreenPointToRay(Input.mousePosition);
					if(Physics.Raycast(upyo,out hit,Mathf.Infinity)){
						if(hit.collider.gameObject.name == again.name)	m.playAgain();
						if(hit.collider.gameObject.name == tweet.name)	m.tweetLevelandScore();
					}
				}
			}
		}
	}
}
