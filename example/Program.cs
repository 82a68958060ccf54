// The start: does the engine's part and no more. It builds scene 0 from the project's scripts, with
// their fields set as the scene would, and runs frames on commands typed on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using pumpkin.display;
using pumpkin.events;
using UnityEngine;

public static class Program {
	/// <summary>
	/// Printed once at start and appended to every error line, so a mistyped command shows the
	/// syntax again.
	/// </summary>
	const string Usage = "commands: frames N | click | touch | ui enter|down|up|leave CLIP | enter|exit A B | place NAME X Y Z";
	/// <summary>
	/// Turns the ui command's first word into the MouseEvent type string; any other word fails the
	/// ContainsKey check in Do.
	/// </summary>
	static readonly Dictionary<string, string> MouseEvents = new Dictionary<string, string> {
		["enter"] = MouseEvent.MOUSE_ENTER, ["down"] = MouseEvent.MOUSE_DOWN, ["leave"] = MouseEvent.MOUSE_LEAVE, ["up"] = MouseEvent.MOUSE_UP,
	};

	/// <summary>
	/// Print runs before any frame, when the stage is still empty, so the first state line reports
	/// no UI. The loop ends when ReadLine returns null at end of input.
	/// </summary>
	public static void Main() {
		Start();
		Console.WriteLine(Usage);
		Print();
		for (string line; (line = Console.ReadLine()) != null;) Do(line);
	}

	/// <summary>Registers scene 0 as level 0 and loads it.</summary>
	public static void Start() {
		// The builder must be registered before loading, because PlayerLoop.LoadLevel looks the
		// index up. A script's Application.LoadLevel(0) also rebuilds through this same Scene0 at
		// the end of that frame, after every loaded object is dropped.
		PlayerLoop.RegisterLevel(0, Scene0);
		PlayerLoop.LoadLevel(0);
	}

	static GameObject Add(string name, float x, float y, float z, string tag = "Untagged") {
		GameObject o = new GameObject(name) { tag = tag };
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	/// <summary>An object that the physics reports contacts for.</summary>
	static GameObject WithCollider(string name, float x, float y, float z, string tag = "Untagged") {
		GameObject o = Add(name, x, y, z, tag);
		o.AddComponent<Collider>();
		return o;
	}

	static Transform Platform(string name, float x, float y, float z) => WithCollider(name, x, y, z, "Platform").transform;

	/// <summary>
	/// AddComponent runs Awake at once, before the fields below are assigned; Start runs only on
	/// the first Frame, after all of them are set. Names must be unique, because Find returns the
	/// first object with a given name.
	/// </summary>
	static void Scene0() {
		GameObject chr = WithCollider("Char", 0f, 1f, 0f, "Player");
		chr.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
		chr.AddComponent<charMovement>();
		// A separate object with its own collider, so "enter footCollider X" reaches footCollide
		// without sending the message to Char.
		GameObject foot = WithCollider("footCollider", 0f, 0.5f, 0f);
		foot.AddComponent<footCollide>();
		WithCollider("loseTrigger", 0.5f, 1f, 0f).AddComponent<loseTrigger>();

		Camera startCam = Add("StartCamera", 0f, 2f, -10f).AddComponent<Camera>();
		GameObject gameCamObj = Add("GameCamera", 1f, 1f, -10f);
		Camera gameCam = gameCamObj.AddComponent<Camera>();
		gameCamObj.AddComponent<CamFollow>().tar = chr.transform;

		GameObject girl = Add("Girl", 0f, 0.5f, 0f);
		girl.AddComponent<Animation>();
		GirlAnim anim = girl.AddComponent<GirlAnim>();
		anim.Char = chr;
		anim.FootColli = foot;
		anim.LookAt = chr.transform;
		anim.myCam = gameCam;

		// Its x starts 2 ahead of Char; a test expects it at Char's x + 2 with y kept at -10.
		GameObject gameOver = WithCollider("gameOverTrig", 2f, -10f, 0f);
		gameOver.AddComponent<GameOverTrig>();
		gameOver.AddComponent<XAxisFollow>().target = chr.transform;

		GameObject ui = Add("UI", 0f, 0f, 0f);
		// Its Awake sets the static instance and a new Stage during this call, so both exist
		// before MainMenu is added. After a reload, Print and the ui command see the new stage.
		ui.AddComponent<MovieClipOverlayCameraBehaviour>();
		MainMenu menu = ui.AddComponent<MainMenu>();
		menu.startCam = startCam;
		menu.gameCam = gameCam;

		BuildingEvt level = Add("Level", 0f, 0f, 0f).AddComponent<BuildingEvt>();
		level.Floor1 = Platform("Floor1", 0f, 0f, 0f);
		level.Floor2 = Platform("Floor2", 399f, 0f, 0f);
		level.Build1 = Platform("Build1", 0f, 0f, 5f);
		level.Build2 = Platform("Build2", 200f, 0f, 5f);
		level.Build3 = Platform("Build3", 100f, 0f, 8f);
		level.Build4 = Platform("Build4", 300f, 0f, 8f);
		level.FarBuild = Platform("FarBuild", 150f, 0f, 60f);
		level.target = chr.transform;

		GameObject glass = WithCollider("Glass", 30f, 1f, 0f);
		glass.AddComponent<Renderer>();
		GameObject shards = Add("GlassShards", 0f, 0f, 0f);
		shards.AddComponent<ParticleEmitter>();
		glass.AddComponent<GlassEffect>().partic = shards;

		GameObject background = Add("Background", 0f, 5f, 80f);
		background.AddComponent<Renderer>();
		background.AddComponent<TextureOffset>();
	}

	/// <summary>Runs one typed command, then prints the state; a wrong one gets one line saying so.</summary>
	public static void Do(string line) {
		// Splitting drops repeated spaces; a blank line returns with nothing printed.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		try {
			switch (w[0]) {
			case "frames":
				// A missing count raises IndexOutOfRangeException and a non-number raises
				// FormatException; both are caught below. A count of zero or less runs no frame
				// but still prints the state.
				for (int n = int.Parse(w[1]); n > 0; n--) PlayerLoop.Frame();
				break;
			case "click":
				// Frame clears this after one frame, so "click" then "frames 3" presses only in
				// the first of the three frames.
				Input.mouseButton0Down = true;
				break;
			case "touch":
				Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
				break;
			case "ui":
				// A clip that is hidden or has mouseEnabled off is found, but dispatchEvent
				// ignores the event without any error.
				DisplayObject clip = Clip(MovieClipOverlayCameraBehaviour.instance.stage, w[2]);
				if (!MouseEvents.ContainsKey(w[1]) || clip == null) throw new ArgumentException("no UI event " + w[1] + " or clip " + w[2]);
				clip.dispatchEvent(new MouseEvent(MouseEvents[w[1]]));
				break;
			case "enter":
			case "exit":
				// Both objects get the message, each with the other's Collider, which is null when
				// that object has none. For example, "enter loseTrigger Floor1" calls
				// OnTriggerEnter on loseTrigger's scripts with Floor1's collider, and on Floor1's
				// scripts with loseTrigger's.
				GameObject a = Named(w[1]), b = Named(w[2]);
				string message = w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
				a.SendMessage(message, b.GetComponent<Collider>());
				b.SendMessage(message, a.GetComponent<Collider>());
				break;
			case "place":
				Named(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
				break;
			default:
				throw new ArgumentException("unknown command " + w[0]);
			}
		} catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException) {
			Console.WriteLine(e.Message + " (" + Usage + ")");
			return;
		}
		Print();
	}

	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static GameObject Named(string name) => GameObject.Find(name) ?? throw new ArgumentException("no object " + name);

	/// <summary>
	/// Searches depth first in child order and returns the first match; a container whose own name
	/// matches is returned without looking inside it.
	/// </summary>
	static DisplayObject Clip(DisplayObjectContainer parent, string name) {
		foreach (DisplayObject child in parent.children) {
			DisplayObject found = child.name == name ? child : child is DisplayObjectContainer c ? Clip(c, name) : null;
			if (found != null) return found;
		}
		return null;
	}

	static string X(string name) => GameObject.Find(name).transform.position.x.ToString(CultureInfo.InvariantCulture);

	static void Print() {
		Stage stage = MovieClipOverlayCameraBehaviour.instance.stage;
		// Each clip prints like "startBtn:shown a1 s1.2"; "(no mouse)" is added when mouseEnabled
		// is off. The "txt" clip is cast to TextField, so it must exist once the stage has
		// children.
		string ui = stage.children.Count == 0 ? "no UI before the first frame" : "text \"" + ((pumpkin.text.TextField)Clip(stage, "txt")).text + "\" "
			+ string.Join(" ", new[] { "title", "startBtn", "cover", "guides" }.Select(n => Clip(stage, n)).Select(c => string.Format(CultureInfo.InvariantCulture,
				"{0}:{1}{2} a{3:0.##} s{4:0.##}", c.name, c.visible ? "shown" : "hidden", c.mouseEnabled ? "" : "(no mouse)", c.alpha, c.scaleX)));
		GameObject chr = GameObject.Find("Char");
		charMovement mov = chr.GetComponent<charMovement>();
		Rigidbody body = chr.GetComponent<Rigidbody>();
		Animation anim = GameObject.Find("Girl").GetComponent<Animation>();
		Console.WriteLine($"frame {Time.frameCount} | {ui}");
		Console.WriteLine($"Char {chr.transform.position} v{body.velocity} torque{body.torque} {body.constraints} isGame {mov.isGame} isLose {mov.isLose} "
			+ $"isGround {GameObject.Find("footCollider").GetComponent<footCollide>().isGround} | clip {new[] { "standing", "run", "jump", "fall" }.FirstOrDefault(anim.IsPlaying)}");
		Console.WriteLine(string.Join(" | ", new[] { "StartCamera", "GameCamera" }.Select(n => GameObject.Find(n)).Select(c =>
			$"{c.name} {(c.GetComponent<Camera>().enabled ? "on" : "off")} {c.transform.position} rot{c.transform.eulerAngles}"))
			+ $" | gameOverTrig {GameObject.Find("gameOverTrig").transform.position}");
		Console.WriteLine("x: " + string.Join(" ", new[] { "Floor1", "Floor2", "Build1", "Build2", "Build3", "Build4", "FarBuild" }.Select(n => n + " " + X(n))));
		GameObject glass = GameObject.Find("Glass");
		Console.WriteLine($"glass {(glass.GetComponent<Renderer>().enabled ? "shown" : "hidden")}, emitter {(GameObject.Find("GlassShards").particleEmitter.emit ? "on" : "off")}"
			+ $" | background offset {GameObject.Find("Background").GetComponent<Renderer>().material.GetTextureOffset("_MainTex")}");
	}
}
