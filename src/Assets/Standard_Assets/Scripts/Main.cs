/*
 * Runs a grid maze game. Start builds a 32 by 32 grid, with walls on the border and at each cell
 * whose coordinates are both even, and puts a wall instance under MAZE for each of them before
 * starting a round through playAgain. Update reads the arrow keys every frame. Once GameSpeed
 * seconds have gathered, it moves the character one cell in the held direction unless a wall
 * blocks it, scores one per move, places the character and passes the step on to Enemies.coUpdate.
 * Killed ends the round and opens the high score menu, and playAgain closes the menu and resets
 * the character, the score and the enemies.
 */
using UnityEngine;

[System.Serializable]
public class Main : MonoBehaviour {
	
	public GameObject MAZE;
	public GameObject wallPrefab;
	public HighScoreScreenController highscore;
	
	public float upscale = 1;
	public float GameSpeed = 0.2f;	//seconds a step
	public int ncpnum = 2;
	public int level = 1;	//the NCPs' difficulty
	
	private int gridsiz = 32;
	private Vector3[,] grid;	//(x, 1 for a wall 0 for free, y)
	
	private Enemies enemies;
	private GameObject chr;
	private Vector2 chrStart;
	private Vector2 chrPos;
	private Vector2 chrlastPos;
	private int direction = 1;	//1 up +y, 2 right +x, 3 down, 4 left
	private int score;
	private bool running;
	private float steptimer;
	
	public virtual void Start(){
		enemies = (Enemies)GetComponent("Enemies");
		chr = GameObject.Find("mainchr");
		chr.transform.parent = MAZE.transform;
		
		grid = new Vector3[gridsiz,gridsiz];
		for (int x=0;x<gridsiz;x++){
			for (int y=0;y<gridsiz;y++){
				// Cell (2,4) is a wall, while (2,3) and (1,1) are free, so every cell inside the
				// border with both coordinates odd is open.
				bool wall = x == 0 || y == 0 || x == gridsiz-1 || y == gridsiz-1 || (x%2 == 0 && y%2 == 0);
				grid[x,y] = new Vector3(x,wall ? 1 : 0,y);
				if(wall){
					GameObject w = (GameObject)Instantiate(wallPrefab,Vector3.zero,Quaternion.identity);
					w.transform.localScale = new Vector3(upscale,upscale,upscale);
					w.transform.parent = MAZE.transform;
					w.transform.localPosition = new Vector3(x*upscale,upscale,y*upscale);
				}
			}
		}
		chrStart = new Vector2(gridsiz/2-1,gridsiz/2-1);
		playAgain();
	}
	
	public virtual void Update(){
		if(Input.GetKey(KeyCode.UpArrow))	direction = 1;
		if(Input.GetKey(KeyCode.RightArrow))	direction = 2;
		if(Input.GetKey(KeyCode.DownArrow))	direction = 3;
		if(Input.GetKey(KeyCode.LeftArrow))	direction = 4;
		
		if(!running)	return;
		steptimer += Time.deltaTime;
		if(steptimer < GameSpeed)	return;
		// Subtracting keeps the leftover time, so the step rate follows GameSpeed, and at most one
		// step is taken in a frame.
		steptimer -= GameSpeed;
		
		int pa = 0;
		int pb = 0;
		if(direction == 1)	pa = 1;
		if(direction == 3)	pa = -1;
		if(direction == 4)	pb = -1;
		if(direction == 2)	pb = 1;
		
		chrlastPos = chrPos;
		// pb moves along x and pa along y. A blocked step leaves chrPos and chrlastPos equal and
		// adds no score.
		if(getgrid((int)chrPos.x + pb,(int)chrPos.y + pa) == 0){
			chrPos = new Vector2(chrPos.x + pb,chrPos.y + pa);
			score += 1;
		}
		placechr();
		enemies.coUpdate();
	}
	
	public virtual void placechr(){
		chr.transform.localPosition = new Vector3(chrPos.x*upscale,upscale,chrPos.y*upscale);
	}
	
	public virtual int getgrid(int x, int y){
		return (int)grid[x,y].y;
	}
	
	//a random free cell in quadrant (qx, qy), -1 the lower half of that axis and 1 the upper
	public virtual Vector2 findemptyposforEnemies(int qx, int qy, int xid){
		int h = gridsiz/2;
		while(true){
			// With qx 1 and gridsiz 32, x is drawn from 16 to 31, and with qx -1 or 0 it is drawn
			// from 0 to 15.
			int x = Random.Range(0,h) + (qx > 0 ? h : 0);
			int y = Random.Range(0,h) + (qy > 0 ? h : 0);
			if(getgrid(x,y) == 0 && (x != chrPos.x || y != chrPos.y))	return new Vector2(x,y);
		}
	}
	
	public virtual Vector3 charPos(){
		return new Vector3(chrPos.x,0,chrPos.y);
	}
	
	public virtual Vector3 charlastPos(){
		return new Vector3(chrlastPos.x,0,chrlastPos.y);
	}
	
	public virtual float getrad(Vector2 a, Vector2 b){
		return Mathf.Atan2(a.y - b.y,a.x - b.x);
	}
	
	public virtual void Killed(){
		// The guard stops a second Killed in the same round from opening the menu again.
		if(!running)	return;
		running = false;
		highscore.openmenu();
	}
	
	public virtual void playAgain(){
		highscore.closemenu();
		chrPos = chrStart;
		chrlastPos = chrStart;
		score = 0;
		placechr();
		enemies.setup(gridsiz,grid,upscale,GameSpeed,MAZE,ncpnum,level);
		running = true;
	}
	
	public virtual void tweetLevelandScore(){
		Application.OpenURL("twitter://post?message=" + System.Uri.EscapeDataString("Level " + level + ", score " + score + " @ExampleStudio"));
	}
}
