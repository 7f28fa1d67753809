/*
 * Drives the game scene through Host commands (frames, key, click, touch, platform) and then
 * checks named objects by their transforms, materials, textures, flags and opened addresses. Each
 * test begins with play, which calls Host.build before running its commands in order. Helpers turn
 * object names into screen pixels, so a click lands where the object is drawn. Input.click and
 * Input.touch only arm the next frames, so every click or touch must be followed by frames before
 * its effect can be checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time, each from the start's scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests {
	/// <summary>
	/// Commands run in the order given, and each one finishes before the next starts.
	/// </summary>
	static void play(params string[] commands){
		Host.build();
		foreach(string c in commands) Host.command(c);
	}
	
	/// <summary>
	/// Projects the object's world position through Camera.main into pixels; later tests check
	/// these against the 800 by 600 Screen size.
	/// </summary>
	static Vector3 screen(string name){
		return Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position);
	}
	
	/// <summary>
	/// Input.click holds the button down on the next frame and reports it released on the frame
	/// after, so two frames give one full press and release.
	/// </summary>
	static void clickOn(string name){
		Input.click(screen(name));
		Host.command("frames 2");
	}
	
	static Vector3 chr(){
		return GameObject.Find("mainchr").transform.localPosition;
	}
	
	/// <summary>
	/// The background's alpha marks the end screen: 214/255 while it shows and 0 after a restart.
	/// </summary>
	static float alpha(){
		return GameObject.Find("background").renderer.material.color.a;
	}
	
	static MainMenu menu(){
		return (MainMenu)GameObject.Find("Main").GetComponent("MainMenu");
	}
	
	// the character walks up, then down into ncp1, which walks up: they swap cells (15,18) and (15,17)
	static void caught(){
		play("frames 72", "key down", "frames 60");
	}
	
	[Fact]
	public void TitleIntroEndsAtOldcam(){
		play("frames 300");
		Transform view = GameObject.Find("Main Camera").transform, old = GameObject.Find("GameCamera").transform;
		Assert.Equal(old.position, view.position);
		Assert.Equal(old.rotation, view.rotation);
		Assert.Equal(60, view.camera.fieldOfView);
		Assert.Null(GameObject.Find("Title"));
		Assert.Null(GameObject.Find("TitleCamera"));
	}
	
	[Fact]
	public void WithoutTitleTheCameraStays(){
		play();
		Object.Destroy(GameObject.Find("Title"));
		Vector3 at = GameObject.Find("Main Camera").transform.position;
		Host.command("frames 30");
		Assert.Equal(at, GameObject.Find("Main Camera").transform.position);
		Assert.NotNull(GameObject.Find("TitleCamera"));
	}
	
	[Fact]
	public void TextureScalerFollowsProportionsAndTheAlternate(){
		play("frames 1");
		GameObject g = GameObject.Find("scaler");
		Material m = g.renderer.sharedMaterial;
		Assert.Equal("(1.00, 1.00) (0.90, 1.90)", m.GetTextureOffset("_MainTex") + " " + m.GetTextureScale("_MainTex"));
		((TextureScaler)g.GetComponent("TextureScaler")).setalternate(true);	// the alternate keeps the horizontal proportion
		Host.command("frames 1");
		Assert.Equal("(0.50, 0.50) (0.50, 1.00)", m.GetTextureOffset("_MainTex") + " " + m.GetTextureScale("_MainTex"));
		Application.isPlaying = false;	// outside play editalt (false) decides
		Host.command("frames 1");
		Assert.Equal("(1.00, 1.00) (0.90, 1.90)", m.GetTextureOffset("_MainTex") + " " + m.GetTextureScale("_MainTex"));
	}
	
	[Fact]
	public void InfoIconOpensAndClosesThePage(){
		// 776,576 lies near the bottom-right corner of the 800 by 600 screen; once the page opens,
		// its centre projects to x 400 within one pixel.
		play("frames 2", "click 776 576", "frames 3");
		GameObject icon = GameObject.Find("info");
		Assert.True(menu().returninfomode());
		Assert.Equal("backImg", icon.guiTexture.texture.name);
		Assert.Equal(400, screen("infopage(Clone)").x, 1);
		Host.command("click 776 576");
		Host.command("frames 3");
		Assert.False(menu().returninfomode());
		Assert.Equal("infoImg", icon.guiTexture.texture.name);
		Assert.True(screen("infopage(Clone)").x < 0);
		// With edit mode set, the icon must rise above viewport height 1 within 60 frames.
		menu().editmode = true;
		Host.command("frames 60");
		Assert.True(icon.transform.position.y > 1);
	}
	
	[Fact]
	public void OnAPhoneATouchOpensThePageAndTheAndroidTexturesApply(){
		play("platform Android");
		((InfoButton)GameObject.Find("info").GetComponent("InfoButton")).buttonTextureAndroid[1] = new Texture2D(64, 64) { name = "android" };
		Host.command("frames 2");
		Assert.Equal("android", GameObject.Find("zxplectrum").renderer.material.mainTexture.name);
		Host.command("touch 776 576");	// the touch also works the mouse button, as on a phone
		Host.command("frames 3");
		Assert.True(menu().returninfomode());
	}
	
	[Fact]
	public void InfoLinksOpenThePlatformsAddresses(){
		play("frames 2", "click 776 576", "frames 60");
		clickOn("zxplectrum");
		Host.command("platform Android");
		Input.touch(screen("zxplectrum"));
		Host.command("frames 2");
		Host.command("touch 16 552");
		Host.command("frames 2");
		// The addresses are expected in event order: the mouse click on the editor platform, then
		// the Android touch on the same link, then the touch at 16,552.
		Assert.Equal(new[] { "http://www.examplestudio.example/projects/zxplectrum/index.html",
			"https://play.google.com/store/apps/details?id=com.examplestudio.zxplectrum",
			"market://search?q=pub:Example+Studio" }, Application.opened);
	}
	
	[Fact]
	public void EnemiesStandAndMoveOnFreeCellsOfTheirQuadrants(){
		play("frames 1");
		Main m = (Main)GameObject.Find("Main").GetComponent("Main");
		Vector3[] cells = { GameObject.Find("ncp0").transform.localPosition, GameObject.Find("ncp1").transform.localPosition };
		Assert.True(cells[0].x < 16 && cells[0].z >= 16 && cells[1].x >= 16 && cells[1].z < 16);
		Vector3 first = new Vector3(cells[0].x, 0, cells[0].z);
		// Each frame rounds an enemy's position to its nearest cell; for example, x 14.6 gives
		// (int)15.1, which is 15. The cell must be free (grid 0) and at most one step from the
		// previous frame's cell.
		for(int f = 0; f < 300; f++){
			Host.command("frames 1");
			for(int i = 0; i < 2; i++){
				Vector3 p = GameObject.Find("ncp" + i).transform.localPosition;
				Vector3 c = new Vector3((int)(p.x + 0.5f), 0, (int)(p.z + 0.5f));
				Assert.Equal(0, m.getgrid((int)c.x, (int)c.z));
				Assert.True(Mathf.Abs(c.x - cells[i].x) + Mathf.Abs(c.z - cells[i].z) <= 1);
				cells[i] = c;
			}
		}
		Assert.NotEqual(first, cells[0]);
	}
	
	[Fact]
	public void TheConfusionPulseLastsTwoSecondsWhateverTheNumberOfEnemies(){
		play("frames 45");
		Enemies e = (Enemies)GameObject.Find("Main").GetComponent("Enemies");
		// The confusion levels are private, so reflection reads the live array, and renaming the
		// field breaks this test.
		int[] level = (int[])typeof(Enemies).GetField("NCPconfusionlevel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(e);
		e.NCPconfusion();
		// The pulse starts 45 frames in; 57 frames later both levels are still 10000, and 4 frames
		// after that both are below 10.
		Host.command("frames 57");
		Assert.True(level[0] == 10000 && level[1] == 10000);
		Host.command("frames 4");
		Assert.True(level[0] < 10 && level[1] < 10);
	}
	
	[Fact]
	public void ArrowKeysMoveTheCharacterUntilAWall(){
		// Keys last only one frame, yet one press carries the character from (15,1,15) to the wall
		// at x 1.
		play("key left", "frames 120");
		Assert.Equal(new Vector3(1, 1, 15), chr());
		Host.command("key up");
		Host.command("frames 7");
		Assert.True(chr().x == 1 && chr().z > 15);
	}
	
	[Fact]
	public void SwappingCellsWithAnEnemyOpensTheHighScoreScreen(){
		caught();
		// The end screen darkens the background to 214/255, and the character stays still for the
		// 40 frames after it.
		Assert.Equal(214 / 255f, alpha());
		Vector3 at = chr();
		Host.command("frames 40");
		Assert.Equal(at, chr());
		foreach(string name in new[] { "again", "tweet", "topscoreholder", "newtopscoreholder" }){
			Vector3 p = screen(name);
			Assert.True(p.x > 0 && p.x < 800 && p.y > 0 && p.y < 600, name);
		}
	}
	
	[Fact]
	public void GoAgainRestartsTheRoundUnlessTheInfoPageIsOpen(){
		caught();
		Host.command("frames 40");
		// While the info page is open, clicking again must leave the end screen in place.
		menu().Infomode(true);
		clickOn("again");
		Assert.Equal(214 / 255f, alpha());
		menu().Infomode(false);
		clickOn("again");
		Assert.Equal(0, alpha());
		// A restart puts the character back at (15,1,15), and it moves off again within 30 frames
		// without any key.
		Assert.Equal(new Vector3(15, 1, 15), chr());
		Host.command("frames 30");
		Assert.NotEqual(new Vector3(15, 1, 15), chr());
	}
	
	[Fact]
	public void TweetOpensTwitterWithTheLevelAndScore(){
		caught();
		Host.command("frames 40");
		clickOn("tweet");
		// Single also checks that exactly one address was opened; the message carries level 1 and
		// score 22, percent-encoded.
		Assert.Equal("twitter://post?message=Level%201%2C%20score%2022%20%40ExampleStudio", Application.opened.Single());
	}
}
