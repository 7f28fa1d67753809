// The start: it plays the host's part that Unity would. It builds the game's scene in code
// on the UnityEngine stand-in, then reads commands, one a line, from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The scene is built once. Nothing moves until a frames command, because Start and Update run only
// inside Scene.Frame.
Host.build();
// Reading stops at end of input. A command that throws prints the line and the message, and the
// next line is still read.
for(string line; (line = Console.ReadLine()) != null;){
	try { Host.command(line); }
	catch(Exception e){ Console.WriteLine(line + ": " + e.Message); }
}

public static class Host {
	static readonly Vector3 parked = new Vector3(-1000, -1000, -1000);	//prefabs stand out of every view
	
	/// <summary>
	/// Because position is set after the parent, it is taken as a world position and stored
	/// relative to the parent. Scale stays local and is multiplied by the parent's lossyScale.
	/// </summary>
	static GameObject make(string name, Vector3 position, Vector3 scale, GameObject parent = null){
		GameObject g = new GameObject(name);
		if(parent) g.transform.parent = parent.transform;
		g.transform.position = position;
		g.transform.localScale = scale;
		return g;
	}
	
	/// <summary>
	/// The Renderer gives the object a material, and where prints texture, alpha, offset and tiling
	/// only for objects that have one.
	/// </summary>
	static GameObject shown(string name, Vector3 position, Vector3 scale, GameObject parent = null){
		GameObject g = make(name, position, scale, parent);
		g.AddComponent<Renderer>();
		return g;
	}
	
	/// <summary>
	/// The name lets where say which texture a GUITexture or a material holds.
	/// </summary>
	static Texture2D blank(string name){
		return new Texture2D(64, 64) { name = name };
	}
	
	public static void build(){
		// Clearing first empties the object list and reseeds Random with 1, so every build starts
		// from the same state.
		Scene.Clear();
		// oldcam, the game view from above, is the first camera and so Camera.main; "Main Camera" eases into it
		GameObject game = make("GameCamera", new Vector3(15.5f, 40, 15.5f), Vector3.one);
		game.transform.rotation = Quaternion.Euler(90, 0, 0);
		Camera oldcam = game.AddComponent<Camera>();
		GameObject view = make("Main Camera", new Vector3(15.5f, 70, -20), Vector3.one);
		view.transform.rotation = Quaternion.Euler(50, 0, 0);
		view.AddComponent<Camera>().fieldOfView = 30;
		CameraControll intro = view.AddComponent<CameraControll>();
		intro.oldcam = oldcam;
		intro.colour = new Color(0, 0, 0.2f, 1);
		shown("Title", new Vector3(0, 20, -30), Vector3.one);
		make("TitleCamera", new Vector3(0, 20, -40), Vector3.one).AddComponent<Camera>();
		
		GameObject screen = make("HighScoreScreen", Vector3.zero, Vector3.one);
		HighScoreScreenController hs = screen.AddComponent<HighScoreScreenController>();
		hs.background = shown("background", new Vector3(15.5f, 20, 15.5f), new Vector3(40, 1, 40));
		hs.newtopscoreholder = make("newtopscoreholder", parked, Vector3.one, screen);
		hs.topscoreholder = make("topscoreholder", parked, Vector3.one, screen);
		hs.goagainholder = make("goagainholder", parked, Vector3.one, screen);
		hs.tweetitholder = make("tweetitholder", parked, Vector3.one, screen);
		// The button's world position is 0.5 to the right of its holder, so its local position is
		// (0.5, 0, 0) and it follows the holder when the holder is moved.
		hs.again = shown("again", parked + new Vector3(0.5f, 0, 0), new Vector3(0.8f, 0.2f, 0.3f), hs.goagainholder);
		hs.tweet = shown("tweet", parked - new Vector3(0.5f, 0, 0), new Vector3(0.8f, 0.2f, 0.3f), hs.tweetitholder);
		// The colliders make both buttons reachable by Physics.Raycast as boxes of their
		// lossyScale, 0.8 by 0.2 by 0.3 here, on layer 0.
		hs.again.AddComponent<Collider>();
		hs.tweet.AddComponent<Collider>();
		
		GameObject main = make("Main", Vector3.zero, Vector3.one);
		Main m = main.AddComponent<Main>();
		m.MAZE = make("MAZE", Vector3.zero, Vector3.one);
		m.wallPrefab = shown("wall", parked, Vector3.one);
		m.highscore = hs;
		// Main and Enemies must share one object, because Main.Start finds Enemies with
		// GetComponent on its own object.
		main.AddComponent<MainMenu>();
		main.AddComponent<Enemies>().NCPprefab = shown("NCP", parked, Vector3.one);
		// Main.Start looks the character up by this exact name and moves it under MAZE.
		shown("mainchr", Vector3.zero, Vector3.one);
		
		GameObject ui = make("UI", Vector3.zero, Vector3.one);
		// For a GUITexture, the x and y of the position are fractions of the screen, 0.9 here,
		// which HitTest and where scale by Screen.width and Screen.height.
		GameObject icon = make("info", new Vector3(0.9f, 0.9f, 0), Vector3.zero, ui);
		icon.AddComponent<GUITexture>();
		InfoButton info = icon.AddComponent<InfoButton>();
		info.infoImg = blank("infoImg");
		info.backImg = blank("backImg");
		info.cam = oldcam;
		info.BlackPrefab = shown("black", parked, Vector3.one);
		info.infopagePrefab = make("infopage", parked, Vector3.one);
		shown("Graphic", parked, new Vector3(4, 0.1f, 3), info.infopagePrefab);
		info.buttonPrefab = make("link", parked, Vector3.one);
		GameObject button = shown("Button", parked, new Vector3(4, 0.1f, 1), info.buttonPrefab);
		button.AddComponent<Collider>();
		button.layer = 8;
		// 1 << 8 is 256, the mask of layer 8 alone, so a raycast with it finds the Button collider
		// and passes over again and tweet on layer 0.
		info.ButtonLayer = 1 << 8;
		info.ButtonNames = new string[] { "Twitter", "zxplectrum", "caedere", "poobarr" };
		// Makes one blank texture per name, in the same order and named after it.
		info.buttonTexture = info.ButtonNames.Select(blank).ToArray();
		info.ButtonNamesAndroid = info.ButtonNames;
		// The array has the same length as the names, and every entry is null.
		info.buttonTextureAndroid = new Texture2D[info.ButtonNames.Length];
		info.shopbutton = make("shop", new Vector3(0.02f, 0.9f, 0), Vector3.zero, ui);
		info.shopbutton.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 48, 48);
		info.shopbutton.guiTexture.texture = blank("shop");
		
		TextureScaler scaler = shown("scaler", parked, new Vector3(2, 1, 4)).AddComponent<TextureScaler>();
		scaler.verhorzScale = true;
		scaler.buffer = 0.1f;
		scaler.bufferalt = 0.2f;
		scaler.xoffsetalt = 0.5f;
		scaler.yoffsetalt = 0.5f;
	}
	
	public static void command(string line){
		// Splitting drops empty entries, so extra spaces do no harm. number parses with the
		// invariant culture, so 0.5 reads the same in every locale, and a missing or bad word
		// throws to the loop above.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(w.Length == 0) return;
		Func<int, float> number = i => float.Parse(w[i], CultureInfo.InvariantCulture);
		switch(w[0]){
			// Each frame lasts 1/30 s, so frames 30 advances one second of game time. The count is
			// truncated, so 2.9 runs two frames and zero or less runs none.
			case "frames": for(int i = (int)number(1); i > 0; i--) Scene.Frame(1 / 30f); break;
			case "click": Input.click(new Vector3(number(1), number(2), 0)); break;
			case "touch": Input.touch(new Vector2(number(1), number(2))); break;
			// The word gets Arrow appended and is parsed ignoring case, so key up gives
			// KeyCode.UpArrow.
			case "key": Input.keys.Add(Enum.Parse<KeyCode>(w[1] + "Arrow", true)); break;
			// This parse keeps case, so the word must match a RuntimePlatform member exactly.
			case "platform": Application.platform = Enum.Parse<RuntimePlatform>(w[1]); break;
			// Takes the rest of the line from the second word on, so a name with spaces such as
			// Main Camera stays whole.
			case "where": where(line.Substring(line.IndexOf(w[1]))); break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
	}
	
	static void where(string name){
		// Find gives the first object with exactly that name, so among several clones only the
		// earliest made is reported.
		GameObject g = GameObject.Find(name);
		if(!g){
			Console.WriteLine(name + ": none");
			return;
		}
		Vector3 p = g.transform.position;
		GUITexture gui = g.guiTexture;
		// A GUITexture's screen point is the middle of its pixel rectangle: on a screen 800 wide,
		// x 0.02 with a 48-pixel inset starting at 0 gives 16 + 24 = 40. Any other object is
		// projected through Camera.main, and z is its depth in front of that camera.
		Vector3 onscreen = gui ? new Vector3(p.x * Screen.width + gui.pixelInset.x + gui.pixelInset.width / 2, p.y * Screen.height + gui.pixelInset.y + gui.pixelInset.height / 2, 0) : Camera.main.WorldToScreenPoint(p);
		string s = name + ": position " + p + " screen " + onscreen + " scale " + g.transform.lossyScale;
		// A missing texture prints as nothing, and alpha is given to three places in the invariant
		// culture.
		if(gui) s += " texture " + gui.texture?.name + " alpha " + gui.color.a.ToString("F3", CultureInfo.InvariantCulture);
		if(g.renderer){
			Material m = g.renderer.material;
			s += " texture " + m.mainTexture?.name + " alpha " + m.color.a.ToString("F3", CultureInfo.InvariantCulture) + " offset " + m.GetTextureOffset("_MainTex") + " tiling " + m.GetTextureScale("_MainTex");
		}
		Console.WriteLine(s);
	}
}
