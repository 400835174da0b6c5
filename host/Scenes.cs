// The scenes Unity would load, built from placeholder objects: no art, only named empty sprites, clips and
// textures, the colliders the scripts' rays look for, and the inspector values the scripts expect.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host {

/// <summary>
/// Each builder makes the objects of one scene by name. It wires every inspector field the scripts
/// read and gives them the names, tags and layers their Find, FindWithTag and raycast calls look
/// for.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Masks are built as 1 &lt;&lt; layer. For example, Proxy 8 gives 256 and Runner 9 gives 512.
	/// </summary>
	public const int Proxy = 8, Runner = 9, Barrier = 10, Bull = 11, Scenery = 12;

	/// <summary>startUpScript.tradGame: false for the star-mode game.</summary>
	public static bool tradGame = true;

	/// <summary>
	/// Engine.LoadScene calls this with waking held back, so every object of a scene exists before
	/// any Awake runs. "menu" and "menu2" build the same scene.
	/// </summary>
	public static void Build (string name) {
		switch (name) {
			case "startUp": StartUp(); break;
			case "menu": case "menu2": Menu(); break;
			case "polSplash": new GameObject("splash").AddComponent<splash2>(); break;
			case "smash": Smash(); break;
			default: Engine.Log("error Level '" + name + "' couldn't be loaded"); break;
		}
	}

	/// <summary>
	/// SetParent keeps local values (worldPositionStays false), so a localPosition set afterwards
	/// is relative to the parent.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, params Type[] components) {
		var go = new GameObject(name, components);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go;
	}

	static Image Picture (string name, string sprite) {
		Image image = Obj(name, null, typeof(RectTransform)).AddComponent<Image>();
		// A null sprite leaves the Image empty; Game's show command prints it as "none".
		image.sprite = sprite == null ? null : new Sprite(sprite);
		return image;
	}

	static Text Label (string name, string text = "") {
		Text label = Obj(name, null, typeof(RectTransform)).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Sprite[] Sprites (params string[] names) => names.Select(n => new Sprite(n)).ToArray();
	static AudioClip[] Clips (params string[] names) => names.Select(n => new AudioClip(n)).ToArray();
	static Texture2D[] Textures (params string[] names) => names.Select(n => new Texture2D(n)).ToArray();

	/// <summary>
	/// The layer goes on the child that carries the collider, because the rays test that object's
	/// layer. center sets the child's localPosition, and the collider's own center stays at its
	/// default.
	/// </summary>
	static GameObject Box (string name, GameObject parent, int layer, Vector3 center, Vector3 size) {
		GameObject go = Obj(name, parent);
		go.layer = layer;
		go.transform.localPosition = center;
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}

	static GameObject GuiTexture (string name) => Obj(name, null, typeof(GUITexture));

	/// <summary>
	/// googlePlayScript.Awake calls DontDestroyOnLoad, and it runs after this builder returns. That
	/// is how the two GooglePlay objects outlive later scene loads, which later scenes need because
	/// they find them by name.
	/// </summary>
	static void StartUp () {
		startUpScript s = Obj("startUp").AddComponent<startUpScript>();
		s.tradGame = tradGame;
		s.winAds = Obj("winAds", null, typeof(adPlugin));
		s.metroAds = Obj("metroAds", null, typeof(adPlugin));
		s.uniRate = Obj("UniRateManager", null, typeof(UniRate));
		s.uniRateP = Obj("UniRateManager", null, typeof(UniRate));
		s.smashAds = Obj("smashAds", null, typeof(adPlugin));
		s.starAds = Obj("starAds", null, typeof(adPlugin));
		s.googleSmash = Obj("GooglePlay Smash", null, typeof(googlePlayScript));
		s.googlePolit = Obj("GooglePlay Polit", null, typeof(googlePlayScript));
		// Only Polit's leaderboard is set here. Smash keeps the field initializer's
		// GPGSids.leaderboard_best_distances.
		s.googlePolit.GetComponent<googlePlayScript>().leaderboard = "LEADERBOARD_BEST_TIMES_ID";
	}

	static void Menu () {
		GameObject go = Obj("menu", null, typeof(AudioSource));
		menuScript m = go.AddComponent<menuScript>();
		go.AddComponent<menuLinks>().stores = new[] { GuiTexture("playStore"), GuiTexture("appStore"), GuiTexture("winStore") };
		go.AddComponent<rateScript>();
		m.licensedLogo = GuiTexture("licensedLogo");
		m.logoText = Picture("logoText", "logo_text").gameObject;
		m.reset = Obj("reset");
		m.statGos = new[] { Label("distance"), Label("stats") };
		m.cam = Obj("Main Camera", null, typeof(Camera)).GetComponent<Camera>();
		// The tag lets FindWithTag("MainCamera"), as Game's look command uses, find the menu
		// camera.
		m.cam.gameObject.tag = "MainCamera";
		m.gameCam = Obj("gameCam");
		m.fader = Fader();
		m.soc = Obj("SOC", null, typeof(highscoreScript));
		// eng and esp must keep the same order and length (six each), so the same index gives the
		// same line in either language.
		m.eng = new[] { "New best distance!", "Best distance: ", "Hold the screen to slow the runners down",
			"Hit runners to fill the meter", "A full meter starts SMASH mode", "Swipe left or right to change lanes" };
		m.esp = new[] { "¡Nueva mejor distancia!", "Mejor distancia: ", "Mantén pulsada la pantalla para frenar a los corredores",
			"Golpea corredores para llenar el medidor", "Con el medidor lleno empieza el modo SMASH", "Desliza a izquierda o derecha para cambiar de carril" };
		m.polImage = new Texture2D("share_star");
		m.smashImage = new Texture2D("share_bull");
		m.iosShares = new[] { Obj("iosShare") };
		m.shareButton = Obj("share");
		m.helpImages = Sprites("help_en", "help_es");
		m.instructions = Picture("instructions", "help_en").gameObject;
		m.quitb = new Texture2D("quit");
		m.advert = GuiTexture("advert");
		m.sounds = Clips("unlock");
		m.playButton = GuiTexture("playButton");
		m.bullSelect = Picture("bullSelect", "bull_0").gameObject;
		m.bullUnlock = Sprites("bull_1_locked", "bull_2_locked");
		// These are three entries, like playerScript.bullTextures, which is indexed by the
		// currentBull pref. A currentBull outside 0 to 2 throws in playerScript.Start.
		m.bullTypes = Sprites("bull_0", "bull_1", "bull_2");
		m.stores = new[] { GuiTexture("storeGoogle"), GuiTexture("storeApple") };
		m.locButton = Picture("locButton", "loc_world").gameObject;
		m.locSprites = Sprites("loc_world", "loc_spain");
		m.starTime = Obj("starTime");
		m.logoImages = Sprites("logo_world", "logo_spain");
		m.logoBack = Picture("logoBack", "logo_bull").gameObject;
	}

	// The full-screen fade image, starting opaque.
	static GameObject Fader () {
		Image image = Picture("fader", null);
		// Alpha 1 makes the fade image start fully black.
		image.color = new Color(0, 0, 0, 1);
		image.gameObject.AddComponent<faderScript>();
		return image.gameObject;
	}

	// A straight, 6 long and 1.78 wide. Its first child is the ground that setupScript names by the piece
	// count; the edge proxy stands 0.7 right of the centre, so the lanes lie 0.4 right, on and 0.4 left of it.
	static GameObject Straight () {
		GameObject road = Engine.Prefab(Obj("road"));
		// The ground's top is at y -0.01. playerScript's downward ray starts 0.25 up and reaches
		// 0.5, so it hits the ground. Names of four letters or more, such as "ground" or "edge",
		// are skipped by playerScript's length test until setupScript renames the ground.
		Box("ground", road, Proxy, new Vector3(0, -0.06f, 0), new Vector3(1.7776f, 0.1f, 6));
		// The edge's inner face is at x 0.7, and it spans y -0.05 to 0.45, so the sideways ray in
		// getLane hits it at the bull's height. Tracing the lanes: lane 1 moves -0.3 to x 0.4,
		// lane 2 moves -0.7 to 0, and lane 3 moves -1.1 to -0.4.
		Box("edge", road, Proxy, new Vector3(0.75f, 0.2f, 0), new Vector3(0.1f, 0.5f, 6));
		return road;
	}

	// A corner, 1.78 square, in the frame of the road it leads to (setupScript turns it). Its turn proxy, in
	// that frame's rotation, stands across the incoming lanes; a runner's ray meets it and turns. A left
	// corner's turn proxy is the outer edge of the road it leads to, and the incoming road's edge runs on to
	// it; a right corner has no edge, so a runner keeps its place across it.
	static GameObject Corner (string name, bool right) {
		GameObject corner = Engine.Prefab(Obj(name));
		Box("cornerGround", corner, Proxy, new Vector3(0, -0.06f, 0), new Vector3(1.7776f, 0.1f, 1.7776f));
		if (right) {
			// The turn box has no local rotation, so a forward ray that meets it turns the bull or
			// runner to the corner's own rotation.
			Box("turn", corner, Proxy, new Vector3(-0.55f, 0.2f, -0.0444f), new Vector3(0.1f, 0.5f, 1.6888f));
		} else {
			Box("turn", corner, Proxy, new Vector3(0.75f, 0.2f, 0.0444f), new Vector3(0.1f, 0.5f, 1.6888f));
			// This edge runs across the corner at z -0.75 (a face at -0.7), where the incoming
			// road's edge meets it.
			Box("edge", corner, Proxy, new Vector3(-0.0444f, 0.2f, -0.75f), new Vector3(1.6888f, 0.5f, 0.1f));
		}
		return corner;
	}

	// A runner's model: its animations, a box on the runner layer, manHookScript and a rig of 15 bones
	// (manScript puts a carried item on bone 11 or 14).
	static GameObject Model (string name, string sex) {
		// The model's box spans y -0.025 to 0.425, and the bull's eye ray at y 0.1 falls inside
		// that range.
		GameObject model = Engine.Prefab(Obj(name));
		model.layer = Runner;
		model.AddComponent<Animation>().clip = new AnimationClip(sex + "_run");
		BoxCollider box = model.AddComponent<BoxCollider>();
		box.center = new Vector3(0, 0.2f, 0);
		box.size = new Vector3(0.2f, 0.45f, 0.2f);
		model.AddComponent<manHookScript>();
		GameObject bone = model;
		// bone1 to bone14 are each nested in the one before and set 0.025 higher, so bone14 ends
		// 0.35 above the model's origin.
		for (int i = 1; i < 15; i++) {
			bone = Obj("bone" + i, bone);
			bone.transform.localPosition = new Vector3(0, 0.025f, 0);
		}
		return model;
	}

	static GameObject Prop (string name, Vector3 size) {
		GameObject prop = Engine.Prefab(Obj(name));
		// Scenery appears in none of the masks set in this file except ambuScript's own targets.
		// Runner, proxy and barrier rays pass over props, but Game's look command still lists
		// them.
		prop.layer = Scenery;
		prop.AddComponent<BoxCollider>().size = size;
		return prop;
	}

	static void Smash () {
		// The pref is read once, when the scene is built. Changing it later does not change this
		// scene's Gui wiring.
		bool star = PlayerPrefs.GetInt("starMode", 0) == 1;
		// These are eight candidates, matching playerScript.maxStars values 3 and 7 (indices 0 to
		// 7) and the eight candidate clips given to introScript.
		GameObject[] stars = Enumerable.Range(1, 8).Select(i => Model("Candidate " + i, "man")).ToArray();

		GameObject runner = Engine.Prefab(Obj("runner", null, typeof(AudioSource)));
		manScript man = runner.AddComponent<manScript>();
		man.manPrefab = new[] { Model("man", "man"), Model("woman", "woman") };
		man.starPrefab = stars;
		man.proxyMask = 1 << Proxy;
		man.runnerMask = 1 << Runner;
		man.barrierMask = 1 << Barrier;
		// The nine clips are six man hits and then three woman hits.
		man.sounds = Clips("man_hit1", "man_hit2", "man_hit3", "man_hit4", "man_hit5", "man_hit6", "woman_hit1", "woman_hit2", "woman_hit3");
		man.pups = new[] { Engine.Prefab(Obj("rocketItem")), Engine.Prefab(Obj("hatItem")) };
		man.manShadow = Engine.Prefab(Obj("manShadow"));
		man.pointer = Engine.Prefab(Obj("pointer"));

		GameObject barrier = Engine.Prefab(Obj("barrier"));
		barrier.AddComponent<Animation>().clip = new AnimationClip("barrier_hit");
		// The box spans y -0.055 to 0.295, so the bull's eye ray at y 0.1 meets it.
		GameObject barrierBox = Box("barrierBox", barrier, Barrier, new Vector3(0, 0.12f, 0), new Vector3(0.3f, 0.35f, 0.1f));
		barrierBox.AddComponent<AudioSource>();
		// barrierScript sits on the box, not on the barrier root, because playerScript sends doHit
		// to the collider's own object. On the root, the message would find no receiver.
		barrierBox.AddComponent<barrierScript>().bash = new AudioClip("bash");

		GameObject ambulance = Engine.Prefab(Obj("ambulance"));
		GameObject ambu = Box("ambu", ambulance, Scenery, new Vector3(0, 0, 0), new Vector3(0.4f, 0.4f, 0.8f));
		ambu.AddComponent<AudioSource>();
		ambuScript a = ambu.AddComponent<ambuScript>();
		a.proxyMask = 1 << Proxy;
		a.barrierMask = 1 << Barrier;
		a.runnerMask = 1 << Runner;
		// The Bull layer is the layer given to the bull's box below.
		a.bullMask = 1 << Bull;
		a.smash = new AudioClip("ambulance_smash");

		GameObject setup = Obj("setup");
		// playerScript.Start finds setupScript through this tag.
		setup.tag = "setup";
		setupScript s = setup.AddComponent<setupScript>();
		s.road = new[] { Straight() };
		s.leftCorner = new[] { Corner("leftCorner", false) };
		s.rightCorner = new[] { Corner("rightCorner", true) };
		s.barrier = barrier;
		s.manP = runner;
		s.maxRunners = 5;
		s.sounds = Clips("crowd");
		s.ambulance = ambulance;
		s.lastBanner = Prop("lastBanner", new Vector3(1.6f, 0.3f, 0.05f));
		// A Renderer is added only to give the banner a material to hold its texture.
		s.lastBanner.AddComponent<Renderer>().material.mainTexture = new Texture2D("banner_last");
		s.bestBanner = Prop("bestBanner", new Vector3(1.6f, 0.3f, 0.05f));
		s.bestBanner.AddComponent<Renderer>().material.mainTexture = new Texture2D("banner_best");
		s.banTex = Textures("banner_last_es", "banner_best_es");

		GameObject music = Obj("music", null, typeof(AudioSource));
		musicScript ms = music.AddComponent<musicScript>();
		ms.setup = setup;
		ms.music = Clips("run_music", "smash_music");
		Obj("ambient", null, typeof(AudioSource));
		// starCam must exist before the Gui wiring below finds it by name.
		Obj("starCam", null, typeof(Camera));
		Obj("SOC", null, typeof(highscoreScript));

		GameObject camera = Obj("Main Camera", null, typeof(Camera));
		// The tag lets Game's look command find this camera.
		camera.tag = "MainCamera";
		cameraScript cs = camera.AddComponent<cameraScript>();
		cs.transformer = Obj("camTarget");

		GameObject player = Obj("player", null, typeof(AudioSource));
		player.tag = "Player";
		player.transform.position = new Vector3(0, 0, -2.5f);
		// The name "bull" is what playerScript.Start finds. Its box is raised 0.2 by its collider
		// center, so the bull's collider spans y 0 to 0.4.
		GameObject bull = Box("bull", player, Bull, new Vector3(0, 0, 0), new Vector3(0.3f, 0.4f, 0.6f));
		bull.GetComponent<BoxCollider>().center = new Vector3(0, 0.2f, 0);
		bull.AddComponent<Animation>().clip = new AnimationClip("bull_run");
		bull.AddComponent<AudioSource>();
		// A Renderer is needed because playerScript.Start sets its material texture from the
		// chosen bull.
		bull.AddComponent<Renderer>();
		cs.target = bull;
		playerScript p = player.AddComponent<playerScript>();
		p.gameCamera = camera;
		p.musicPlayer = music;
		p.hat = Obj("hat", bull);
		// The hat starts inactive; playerScript.doHat and loseHat switch it.
		p.hat.SetActive(false);
		p.proxyMask = 1 << Proxy;
		p.runnerMask = 1 << Runner;
		p.barrierMask = 1 << Barrier;
		p.sounds = Clips("passed");
		p.bullTextures = Textures("bull_0", "bull_1", "bull_2");

		Obj("swipe").AddComponent<swipeScript>().playerGo = player;

		// playerScript.Start finds the Gui by this name.
		GameObject gui = Obj("Gui", null, typeof(AudioSource));
		guiScript g = gui.AddComponent<guiScript>();
		g.bar = Picture("bar", "bar").gameObject;
		g.life = Picture("life", "life").gameObject;
		g.player = player;
		g.bullIcons = new[] { Picture("bullIcon1", "bull_icon").gameObject, Picture("bullIcon2", "bull_icon").gameObject };
		g.scoreBack = Picture("scoreBack", "score_back").gameObject;
		g.charBack = Textures("char_back");
		g.distance = Label("distance").gameObject;
		g.info1 = new Sprite("info_swipe");
		g.info2 = new Sprite("info_hold");
		g.info = Picture("info", "info_swipe").gameObject;
		g.sounds = Clips("best", "smash_music");
		g.message = Label("message").gameObject;
		g.pauseb = Picture("pause", "pause").gameObject;
		g.quitb = Picture("quit", "quit").gameObject;
		g.fader = Fader();
		g.pauseTxt = Sprites("pause", "play");
		// These Finds work during building only because the GooglePlay and winAds objects survived
		// from the start-up scene.
		g.gameCam = GameObject.Find(star ? "GooglePlay Polit" : "GooglePlay Smash");
		g.winAds = GameObject.Find("winAds");
		g.starCam = GameObject.Find("starCam").GetComponent<Camera>();
		g.showTimer = star;
		g.smash = Picture("smash", "smash_banner").gameObject;
		g.smash.AddComponent<smashAnim>();
		g.uiBits = new[] { Picture("searching", "searching").gameObject };

		// playerScript.Start finds the intro by this name.
		GameObject intro = Obj("intro", null, typeof(AudioSource));
		introScript i = intro.AddComponent<introScript>();
		i.scene = Obj("introScene");
		i.scene.transform.position = new Vector3(0, -5, 0);
		i.shadow = Obj("introShadow", i.scene);
		i.camPod = Obj("camPod", i.scene);
		i.camPod.transform.localPosition = new Vector3(0, 0.3f, -1.2f);
		i.cutSceneCam = Obj("cutSceneCam", null, typeof(Camera));
		// The cut-scene camera starts disabled; playerScript.playCut disables it again when a
		// cut-scene ends.
		i.cutSceneCam.GetComponent<Camera>().enabled = false;
		i.sounds = Clips(Enumerable.Range(1, 8).Select(n => "candidate_" + n).ToArray());
		i.fxs = Clips("flee", "name", "cheer", "applause");
		// The Gui and the intro share one fader object.
		i.fader = g.fader;
		i.man = man.manPrefab[0];
		i.stars = stars;
		i.pname = Label("pname");
	}
}
}
