// The engine's part for the game's scripts: builds the game's two levels, runs the frame loop at
// 50 frames a second and turns typed lines into the player's buttons and keys and into what the
// physics would report. README.md lists the lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	// Each on-screen button and what NGUI sends to Controller when it is pressed and released.
	static string[][] buttons = new[]
	{
		"play OnPlayClick", "forward OnMoveForwardClick OnMoveForwardRelease",
		"back OnMoveBackwardClick OnMoveBackwardRelease", "left OnTurnLeftdClick OnTurnLeftRelease",
		"right OnTurnRightClick OnTurnRightRelease", "hook OnHookClick", "vision OnSwitchVisionClick",
		"help OnHelpClick", "sound OnSoundMuteClick", "pause OnPauseClick", "yes YesClick", "more OnMoreGameClick"
	}.Select(b => b.Split(' ')).ToArray();

	// Controller's panels and buttons, each an object of the same name.
	static FieldInfo[] panels = typeof(Controller).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(f => f.FieldType == typeof(GameObject)).ToArray();

	public static void Main()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Start(0);
		Console.WriteLine(Report());
		for (string line; (line = Console.ReadLine()) != null; )
		{
			Console.WriteLine("> " + line);
			try
			{
				Run(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("not done: " + e.Message);
			}
			Console.WriteLine(Report());
		}
	}

	// An 800x480 screen, the two levels, and the first frame of the level asked for.
	public static void Start(int level)
	{
		Screen.width = 800;
		Screen.height = 480;
		Engine.levels = new List<Action> { Level0, Level1 };
		Engine.Load(level);
		Engine.Step(0.02f);
	}

	// One typed line, then one frame; "wait" runs its own frames.
	public static void Run(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string[] button = buttons.FirstOrDefault(b => b[0] == w.Last());
		int frames = 1;
		KeyCode key;
		if (w[0] == "release" && Enum.TryParse(w[1], true, out key))
			Input.SetKey(key, false);
		else if (button != null)
			GameObject.Find("Controller").SendMessage(button[w[0] == "release" ? 2 : 1]);
		else if (Enum.TryParse(w[0], true, out key))
		{
			// Space is held until it is released; R and F1 are tapped.
			Input.SetKey(key, true);
			if (key != KeyCode.Space)
			{
				Engine.Step(0.02f);
				Input.SetKey(key, false);
			}
		}
		else if (w[0] == "move")
			GameObject.Find(w[1]).transform.position = new Vector3(float.Parse(w[2]), float.Parse(w[3]), float.Parse(w[4]));
		else if (w[0] == "touch")
			GameObject.Find(w[1]).SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find(w[2]) });
		else if (w[0] == "rpm")
			GameObject.Find(w[1]).GetComponent<WheelCollider>().rpm = float.Parse(w[2]);
		else if (w[0] == "drag")
		{
			// Only the camera panel, while it is shown, passes a drag on to the camera.
			if (GameObject.Find("panelCameraRotation"))
				GameObject.Find("MainCamera").SendMessage("OnDrag", new Vector2(float.Parse(w[1]), 0));
		}
		else if (w[0] == "wait")
			frames = (int)Math.Round(float.Parse(w[1]) * 50);
		else
			throw new ArgumentException("unknown line");
		for (int i = 0; i < frames; i++)
			Engine.Step(0.02f);
	}

	// The level, the HUD, the wheels, the hitch, the camera, the volume and the panels shown.
	public static string Report()
	{
		Car car = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
		string report = "level " + Application.loadedLevel + ": " + string.Join(", ", Engine.labels);
		foreach (WheelCollider wheel in new[] { car.frontLeft, car.frontRight, car.backLeft, car.backRight })
		{
			Transform mesh = GameObject.Find(wheel.name + "Mesh").transform;
			report += $"\n  {wheel.name}: motor {wheel.motorTorque:0.#} brake {wheel.brakeTorque} steer {wheel.steerAngle:0.#} mesh {mesh.position} facing {mesh.rotation * new Vector3(0, 0, 1)}";
		}
		report += $"\n  connected {car.gameScript.connected}, camera {GameObject.Find("MainCamera").transform.position}, volume {AudioListener.volume}";
		Controller controller = GameObject.Find("Controller").GetComponent<Controller>();
		return report + "\n  shown: " + string.Join(" ", panels.Select(p => (GameObject)p.GetValue(controller)).Where(o => o.activeSelf).Select(o => o.name));
	}

	static GameObject Make(string name, string tag, float x, float y, float z, GameObject parent = null)
	{
		GameObject made = new GameObject(name);
		made.tag = tag;
		made.transform.parent = parent?.transform;
		made.transform.localPosition = new Vector3(x, y, z);
		return made;
	}

	// Gives the object a collider box of that size.
	static GameObject Box(GameObject made, float x, float y, float z)
	{
		made.AddComponent<Collider>().size = new Vector3(x, y, z);
		return made;
	}

	// Four sensors at the corners of the object.
	static void Corners(GameObject parent, string tag, float z)
	{
		foreach (float x in new[] { -0.8f, 0.8f })
			foreach (float side in new[] { -z, z })
				Make(tag, tag, x, 0, side, parent);
	}

	// A wheel collider under the truck and the wheel mesh that follows it.
	static WheelCollider AddWheel(GameObject truck, string name, float x, float z)
	{
		WheelCollider wheel = Make(name, "Untagged", x, -0.5f, z, truck).AddComponent<WheelCollider>();
		wheel.radius = 0.4f;
		wheel.suspensionDistance = 0.2f;
		Make(name + "Mesh", "Untagged", x, -0.5f, z, truck).AddComponent<Wheel>().wCollider = wheel;
		return wheel;
	}

	// What both levels hold: the ground, the game, the truck, the controls and the camera.
	static void Common()
	{
		Box(Make("ground", "Untagged", 0, -0.5f, 0), 200, 1, 200);
		game gameScript = Make("game", "game", 0, 0, 0).AddComponent<game>();
		gameScript.timeLeft = 120;
		gameScript.timerDelay = 2;
		GameObject truck = Box(Make("truck", "car", 0, 1, 0), 2, 1.5f, 5);
		truck.AddComponent<Rigidbody>();
		Car car = truck.AddComponent<Car>();
		car.maxAngle = 30;
		car.maxTorque = 5000;
		car.brakeTorque = 1000;
		car.turnSpeed = 60;
		car.frontLeft = AddWheel(truck, "frontLeft", -0.9f, 1.6f);
		car.frontRight = AddWheel(truck, "frontRight", 0.9f, 1.6f);
		car.backLeft = AddWheel(truck, "backLeft", -0.9f, -1.6f);
		car.backRight = AddWheel(truck, "backRight", 0.9f, -1.6f);
		Corners(truck, "carsensor", 2);
		Make("hook", "hook", 0, -0.2f, -2.6f, truck);
		Controller controller = Make("Controller", "Untagged", 0, 0, 0).AddComponent<Controller>();
		foreach (FieldInfo panel in panels)
			panel.SetValue(controller, Make(panel.Name, "Untagged", 0, 0, 0));
		controller.SoundButton.AddComponent<UITexture>();
		Make("MainCamera", "Untagged", 0, 0, 0).AddComponent<MouseOrbit>().target = truck.transform;
	}

	// Level 0: the truck alone, its parking spot and a cone.
	static void Level0()
	{
		Common();
		Box(Make("spot", "Untagged", 0, 1, 20), 3, 3, 6).AddComponent<CarParkingSpot>();
		Box(Make("cone", "cone", 3, 0.5f, 10), 0.5f, 1, 0.5f);
	}

	// Level 1: the truck, a trailer whose guide waits near the hook, a crate on the trailer, a
	// garage for the truck, a spot for the trailer and a wall.
	static void Level1()
	{
		Common();
		GameObject guide = Make("guide", "guide", 0, 0.8f, -2.8f);
		guide.AddComponent<Rigidbody>();
		guide.AddComponent<Guide>().connectSpeed = 2;
		// The trailer hangs on its guide, as a joint would hold it.
		GameObject trailer = Box(Make("trailer", "trailer", 0, 0.2f, -4, guide), 2, 1.5f, 6);
		trailer.AddComponent<Rigidbody>();
		trailer.AddComponent<Trailer>();
		Corners(trailer, "sensor", 2.5f);
		Make("sensor", "sensor", 0, 0, 0, trailer);
		GameObject crate = Box(Make("crate", "crate", 0, 1.25f, 0, trailer), 1, 1, 1);
		crate.AddComponent<Rigidbody>();
		crate.AddComponent<Cargo>();
		Box(Make("garage", "Untagged", 0, 1, 30), 3, 3, 6).AddComponent<Garage>().parkCar = true;
		Box(Make("trailerSpot", "Untagged", 0, 1, 23.4f), 3, 3, 8).AddComponent<parkingspot>();
		Box(Make("wall", "wall", -5, 1, 15), 1, 2, 10);
	}
}
