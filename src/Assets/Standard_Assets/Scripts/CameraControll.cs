/*
 * Eases this camera's field of view, rotation and position toward oldcam and its background toward
 * colour, while sliding the Title object toward a fixed point; once Title settles, it snaps to
 * oldcam, destroys the title objects and stops for good.
 */
using UnityEngine;

[System.Serializable]
public class CameraControll : MonoBehaviour {

	public Camera oldcam;
	public float sp;

	GameObject title;
	public Color colour;

	bool shouldrun;	//use this to make the script stop runing when the game starts
	public CameraControll(){
		shouldrun = true;
	}


	public virtual void Start () {
		title = GameObject.Find("Title");
		// Without a Title object the intro never runs, since Update reads title's transform.
		if(!title)	shouldrun = false;
	}
	public virtual void Update () {
		if(shouldrun){
			sp = Time.deltaTime * 10;
			camera.fieldOfView = camera.fieldOfView - (camera.fieldOfView - oldcam.fieldOfView) * sp;
			transform.rotation = Quaternion.Lerp(transform.rotation, oldcam.transform.rotation, sp);
			transform.position = Vector3.Lerp(transform.position, oldcam.transform.position, sp);
			camera.backgroundColor = Color.Lerp(camera.backgroundColor, colour, Time.deltaTime);
			
			
			Vector3 loc = new Vector3(0, 8, -30);
			title.transform.position = Vector3.Lerp(title.transform.position, loc, Time.deltaTime);
			
			// Vector2.Distance drops z, so only the title's x and y must come within 0.01.
			float title_dist = Vector2.Distance(title.transform.position, loc);
			if(title_dist < 0.01f){
				transform.position = oldcam.transform.position;
				transform.rotation = oldcam.transform.rotation;
				camera.fieldOfView = oldcam.fieldOfView;
				camera.backgroundColor = colour;
				
				Destroy(GameObject.Find("TitleCamera"));
				Destroy(GameObject.Find("Title"));
				
				shouldrun = false;
			}
		}
	}
}
