/*
 * Runs the maze enemies, kept in parallel per-enemy arrays indexed 0 to ncpnum-1. setup takes grid
 * size, scale, speed and maze from its caller, fetches Main from the same object and spawns each
 * enemy in a maze quarter. Each coUpdate call steps every enemy one grid cell, choosing a
 * direction at junctions. Update eases the models toward their target cells, pulses the confusion
 * levels and kills the character when an enemy and it swap cells.
 */
using UnityEngine;

[System.Serializable]
public class Enemies : MonoBehaviour {
	
	private Main M;
	private GameObject Target;
	
	private float GameSpeed;
	
	private GameObject MAZE;
	
	private float upscale;
	
	private int gridsiz;
	private Vector3[,] grid;
	
	//some control shit
	private int ncpnum; //number of NCPs in the game
	private int ncpdifficulty; //1 - > 3
	
	
	public GameObject NCPprefab;
	
	//working variables no acsses
	private GameObject[] NCPs;	//the coloured models
	private bool[] NCPgot;	//have we been got?
	
	private Vector2[] NCPsloc;	//grid location
	private Vector3[] NCPTargetPosition; //world position we are heading towards
	private Vector2[] NCPslastloc;	//last location
	
	private int[] NCPdirection;	//Internal direction [up left down right]
	
	//the confsion allgothrims
	private int[] NCPdirectioncount; //random internal location
	private int[] NCPStaticConfusionlevel;	//do not touch
	private int[] NCPconfusionlevel;
	private float NCPconfusionlevelTimer;

	
	/// <summary>
	/// Counts coUpdate calls since setup; until it reaches MoveNumberofPasses, enemies ignore each
	/// other when checking cells.
	/// </summary>
	private int shouldmovepasses;
	private int MoveNumberofPasses;
	
	public Enemies(){
		gridsiz = 32;
		// can have error if gridsize is diff
		grid = new Vector3[gridsiz,gridsiz];
		
		ncpnum = 2;
		ncpdifficulty = 2;
		
		// The arrays hold 100 slots, so ncpnum above 100 would index past them.
		NCPs = new GameObject[100];
		NCPgot = new bool[100];
		
		NCPsloc = new Vector2[100];
		NCPTargetPosition = new Vector3[100];
		NCPslastloc = new Vector2[100];
		
		NCPdirection = new int[100];
		
		NCPdirectioncount = new int[100];
		NCPStaticConfusionlevel = new int[100];
		NCPconfusionlevel = new int[100];
		NCPconfusionlevelTimer = 1;
		
		MoveNumberofPasses = 3;
	}
	
	public virtual void Start(){
		
	}
	
	/// <summary>
	/// Parks the first ten slots at (50000,50000), a cell no grid position matches, so stale
	/// entries block nothing, and destroys their models.
	/// </summary>
	public virtual void empty(){
		for (int i=0;i<10;i++){
			Vector2 lo = new Vector2(50000,50000);
			
			NCPsloc[i] = lo;
			NCPslastloc[i] = lo;
			
			Destroy(NCPs[i]);
		}
	}
	
	public virtual void setup(	object siz,
								object grd,
								object ups,
								object GS,
								object mz,
								object ncpn,
								object ncpdiff
								){
		// Reset here so the opening passes after each setup ignore enemy-to-enemy blocking.
		shouldmovepasses = 0;
								
		empty();
		// M, upscale and MAZE must be set before setupNCPs, which uses all three.
		M = (Main)gameObject.GetComponent("Main");
		upscale = System.Convert.ToSingle(ups);
		gridsiz = System.Convert.ToInt32(siz);
		GameSpeed = System.Convert.ToSingle(GS);
		grid = (Vector3[,])grd;
		MAZE = (GameObject)mz;
		
		ncpnum = System.Convert.ToInt32(ncpn);
		ncpdifficulty = System.Convert.ToInt32(ncpdiff);

		setupNCPs();
		
		Target = GameObject.Find("mainchr");
	}
	
	/// <summary>
	/// Picks quarter signs by index modulo 4: 0 gives (-1,1), 1 gives (1,-1), 2 gives (1,1), 3
	/// gives (-1,-1); e.g. i=5 has laps 1 and wrapped 1, so (1,-1).
	/// </summary>
	public virtual Vector2 getmazesector(int i){
		int[] zx = new int[]{-1,1,
							 1,-1,};
		int[] zy = new int[]{1,-1,
							 1,-1,};
		Vector2 sector = new Vector2();
		
		if(i >= zx.Length){
			int laps = i/zx.Length;
			int wrapped = i - zx.Length * laps;
			sector = new Vector2(zx[wrapped],zy[wrapped]);
		}
		else{
			sector = new Vector2(zx[i],zy[i]);
		}
		return sector;
	}
	
	public virtual void setupNCPs(){

		int xid = -1; 
		
		empty();
		for (int i=0;i<ncpnum;i++){
			Vector2 ql = getmazesector(i);	// what quater are we puting the NCPs in?
			
			NCPs[i] = (GameObject)Instantiate(NCPprefab,Vector3.zero,Quaternion.identity);
			NCPs[i].transform.localScale = new Vector3(upscale,upscale,upscale);
			NCPs[i].transform.parent = MAZE.transform;
			
			// Main supplies the spawn cell for the chosen quarter; the model sits at that cell
			// times upscale and one upscale unit up, the same height NCPmovment later targets.
			Vector2 lo = M.findemptyposforEnemies((int)ql.x,(int)ql.y,xid);
			NCPsloc[i] = lo;
			
			
			NCPs[i].transform.localPosition = new Vector3(lo.x*upscale,upscale,lo.y*upscale);

			NCPTargetPosition[i] = NCPs[i].transform.localPosition;
			
			NCPs[i].name = "ncp"+i;
		
			NCPgot[i] = false;
			
			NCPdirection[i] = 1;
			NCPdirectioncount[i] = 0;

			// Random.Range with ints excludes the max, so this adds 0 or 1: difficulty 2 gives 2
			// or 3.
			NCPStaticConfusionlevel[i] = ncpdifficulty + Random.Range(0,2);
			NCPconfusionlevel[i] = NCPStaticConfusionlevel[i];
		}
	}
	
	/// <summary>
	/// Runs every frame for smooth motion and the confusion timer; grid steps only happen in
	/// coUpdate.
	/// </summary>
	public virtual void Update () {
		for (int i=0;i<ncpnum;i++){

			moveNCPtopos(i);
			runNCPconfusionlevel(i);
		}
		
		CollistionDetection();
	}
	
	public virtual void coUpdate(){
		for (int i=0;i<ncpnum;i++){
			NCPmovment(i);
		}										
		shouldmovepasses+=1;
	}
	
	public virtual void CollistionDetection(){
		for (int i=0;i<ncpnum;i++){
			charGetter(i);
		}
	}
	
	/// <summary>
	/// Kills only when enemy and character swapped cells: the enemy is on the character's last cell
	/// and the enemy's last cell is the character's current one. The x and z of Main's character
	/// positions are compared directly with grid cells.
	/// </summary>
	public virtual void charGetter(int num){
		
		Vector3 cach = M.charPos();
		Vector2 chrPos = new Vector2(cach.x,cach.z);
		Vector3 clast = M.charlastPos();
		Vector2 chrPosLast = new Vector2(clast.x,clast.z);
		
		if(NCPsloc[num].x == chrPosLast.x && NCPsloc[num].y == chrPosLast.y && NCPslastloc[num].x == chrPos.x && NCPslastloc[num].y == chrPos.y){
			//play the death animation
			M.Killed();
		}
	}
	
	/// <summary>
	/// True if another enemy shares this one's cell or the two have just swapped cells.
	/// </summary>
	public virtual bool NCPcharGetter(int num){
		bool met = false;
		for (int i=0;i<ncpnum;i++){
			if(i != num){
				Vector2 otherloc = NCPsloc[i];
				Vector2 otherlastloc = NCPslastloc[i];
				
				if(NCPsloc[num].x == otherloc.x && NCPsloc[num].y == otherloc.y){
					met = true;
				}
				if(NCPsloc[num].x == otherlastloc.x && NCPsloc[num].y == otherlastloc.y && NCPslastloc[num].x == otherloc.x && NCPslastloc[num].y == otherloc.y){
					met = true;
				}
			}
		}
		
		return met;
	}
	
	/// <summary>
	/// The direction is chosen first, then the current cell is saved as the last one before
	/// stepping, so NCPslastloc holds the cell occupied before this pass.
	/// </summary>
	public virtual void NCPmovment(int num){
		NCPfindaJunction(num);
		
		int pa = 0;
		int pb = 0;
		
		Vector3 LLocation = new Vector3(NCPsloc[num].x,0,NCPsloc[num].y);
		NCPslastloc[num] = NCPsloc[num];
		
		int xPosition = (int)LLocation.x;
		int zPosition = (int)LLocation.z;

		bool shouldmove = false;
		
		//find which way we are facing
		int Dir = NCPdirection[num];
		
		// the acksis should travil along		    Z							X
		if(Dir == 1)	{	pa = 1; 		}// UP
		if(Dir == 3)	{	pa = -1; 		}// DOWN
		if(Dir == 4)	{	pb = -1; 		}// LEFT
		if(Dir == 2)	{	pb = 1; 		}// RIGHT
		
		
		//check the cube we are moveing to
		shouldmove = checkfuturePosforNCP(num,new Vector2(xPosition + pb,zPosition + pa));
		
		// Direction 1 steps +1 on grid y, 3 steps -1, 2 steps +1 on x and 4 steps -1; the step is
		// taken only when checkfuturePosforNCP clears that cell.
		if(shouldmove){
			NCPsloc[num] = new Vector2(xPosition + pb,zPosition + pa);
			
			// Target is the cell times upscale, raised by upscale; e.g. cell (3,5) with upscale 2
			// targets (6,2,10).
			NCPTargetPosition[num] = new Vector3(NCPsloc[num].x,0,NCPsloc[num].y) * upscale;
			NCPTargetPosition[num].y += upscale;
			
		}else{
			
			NCPsloc[num] = new Vector2(LLocation.x,LLocation.z);	//revert the possition to what we had before, we cant do a LLocation = Vector3.zero because aneum tipes are destroyed if not used
			
			NCPTargetPosition[num] = new Vector3(NCPsloc[num].x,0,NCPsloc[num].y) * upscale;
			NCPTargetPosition[num].y += upscale;
		}
	}

	/// <summary>
	/// Lerp fraction is upscale/GameSpeed*deltaTime*5; e.g. upscale 1, GameSpeed 0.5 and a 0.016 s
	/// frame give 0.16 of the remaining gap per frame.
	/// </summary>
	public virtual void moveNCPtopos(int num){
		float upconst = upscale/GameSpeed;
		
		float Ts = Time.deltaTime;
		float movSP = (upconst * Ts);
		
		// The check skips slots whose model is unset or destroyed.
		if(NCPs[num])NCPs[num].transform.localPosition = Vector3.Lerp(NCPs[num].transform.localPosition,NCPTargetPosition[num],movSP*5);
	}
	
	public virtual void NCPhitaWall(int num){
		//turn to a random way
		NCPdirection[num] = DirectionChsr(num);
	}
	
	public virtual void NCPfindaJunction(int num){
		// OppositeDir[d-1] reverses d: 1 and 3 swap, as do 2 and 4.
		int[] OppositeDir = new int[]{3,4,1,2};
		// Closed directions leave 0 in OpenDirs, which never matches the 1 to 4 that DirectionChsr
		// returns.
		int[] OpenDirs = new int[5];
		
		Vector2 NPos = NCPsloc[num];
		int lDir = NCPdirection[num];
		int oDir = 0;
		if(lDir > 0)		oDir = OppositeDir[lDir-1];
		
		int DirectionsAvaible = 0;
		bool upfree = checkfuturePosforNCP(num,new Vector2(NPos.x+0,NPos.y+1));
		bool downfree = checkfuturePosforNCP(num,new Vector2(NPos.x+0,NPos.y-1));
		bool rightfree = checkfuturePosforNCP(num,new Vector2(NPos.x+1,NPos.y+0));
		bool leftfree = checkfuturePosforNCP(num,new Vector2(NPos.x-1,NPos.y+0));
		if(upfree){	DirectionsAvaible += 1;	OpenDirs[0] = 1;}
		if(downfree){	DirectionsAvaible += 1;	OpenDirs[1] = 3;}
		if(rightfree){	DirectionsAvaible += 1;	OpenDirs[2] = 2;}
		if(leftfree){	DirectionsAvaible += 1;	OpenDirs[3] = 4;}
			
		// With two or more exits it makes a little over 200 picks for an open one that is not a
		// reversal, leaving the direction unchanged if none succeeds; with one or no exit it
		// reverses.
		if(DirectionsAvaible > 1){
			int dirsel = 1;
			bool chosen = false;
			int tries = 0;
			
			while(!chosen){
				dirsel = DirectionChsr(num);
				if(dirsel != oDir){
					if(isinarrayint(dirsel,OpenDirs)){
						NCPdirection[num] = dirsel;
						chosen = true;
					}
				}
				
				tries += 1;
				if(tries > 200)	chosen = true;
			}
		}
		else{
			NCPdirection[num] = oDir;
			
		}
	}
	
	/// <summary>
	/// Negative coordinates clamp to 0 and ones above gridsiz to gridsiz-1. A wall (grid value
	/// above 0) blocks; after the first MoveNumberofPasses passes, a cell another enemy holds or
	/// has just left also blocks.
	/// </summary>
	public virtual bool checkfuturePosforNCP(int num,Vector2 pos){
		int ix = (int)pos.x;
		int iy = (int)pos.y;
		
		if(ix<0)	ix = 0;
		if(ix>gridsiz)	ix = gridsiz-1;
		if(iy<0)	iy = 0;
		if(iy>gridsiz)	iy = gridsiz-1;
			
		if(M.getgrid(ix,iy) > 0){
			return false;
		}else{
			if(shouldmovepasses < MoveNumberofPasses) return true;
			for (int i=0;i<ncpnum;i++){
				if(i != num){
					if(NCPsloc[i].x == ix && NCPsloc[i].y == iy){
						return false;
					}
					if(ix == NCPslastloc[i].x && iy == NCPslastloc[i].y){
						return false;
					}
				}
			}
			return true;
		}

	}
	
	public virtual bool isinarrayint(int i,int[] a){
		for (int z=0;z<a.Length;z++){
			if(i == a[z]){
				return true;
			}
		}
		return false;
	}
	
	//pulsed levels of ncp confusion
	
	public virtual void runNCPconfusionlevel(int num){
		if(num == 0)	NCPconfusionlevelTimer -= Time.deltaTime;	//one shared timer: it runs once a frame
		
		// While the timer runs, level 10000 keeps DirectionChsr's counter from resetting, so
		// nearly every choice follows the sector; afterwards the static level returns and the
		// timer rests at 0.
		if(NCPconfusionlevelTimer > 0)	NCPconfusionlevel[num] = 10000;
		if(NCPconfusionlevelTimer <= 0){
			NCPconfusionlevel[num] = NCPStaticConfusionlevel[num];
			NCPconfusionlevelTimer = 0;
		}
	}
	
	public virtual void NCPconfusion(){
		// Starts a two-second pulse of the raised level for all enemies.
		NCPconfusionlevelTimer = 2;
	}
	
	/// <summary>
	/// Counter 0 picks a random direction; counts 1 up to the confusion level use the sector from
	/// M.getrad. E.g. level 3: counts 0,1,2,3 give random, sector, sector, sector, then 4 exceeds 3
	/// and resets to 0.
	/// </summary>
	public virtual int DirectionChsr(int num){
	
		Vector2 NPos = NCPsloc[num];
		int dir = Random.Range(1,5);

		Vector3 CPos = M.charPos();
		Vector2 CPz = new Vector2(CPos.x,CPos.z);
		
		//detect the devasion point
		float rdcon = Mathf.PI/4;
		// rad = (3π/4 + angle)/(2π); e.g. angle 0 gives 0.375, Sect 1, direction 2, and angle π/2
		// gives 0.625, Sect 2, direction 1. Sect must land in 0 to 3 to index DirsFromSecs.
		float rad = (rdcon*3 + M.getrad(CPz,NPos))/(rdcon*8f);
		int Sect = (int)(rad*4);
		
		int[] DirsFromSecs = new int[]{3,2,1,4};
		
		if(NCPdirectioncount[num] > 0)	dir = DirsFromSecs[Sect];
		
		//increment the counter
		NCPdirectioncount[num]+=1;
		if(NCPdirectioncount[num] > NCPconfusionlevel[num]){
			//reset the counter
			NCPdirectioncount[num] = 0;
		}
		
		int pa = 0;
		int pb = 0;
		if(dir == 1)	pa = 1;
		if(dir == 3)	pa = -1;
		if(dir == 4)	pb = -1;
		if(dir == 2)	pb = 1;
		
		// A blocked choice is replaced by a random direction that is not checked again.
		if(!checkfuturePosforNCP(num,new Vector2(NPos.x+pb,NPos.y+pa))){
			return Random.Range(1,5);
		}
		
		return dir;
	}
}
