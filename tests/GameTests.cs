/*
 * Drives the example host as a player would. Each test builds a level with Program.Start, feeds it
 * typed lines through Program.Run, then reads the result back through scene lookups, Engine.labels
 * or the printed output. Many expected numbers follow from the sizes and places the example's
 * levels give the truck, wheels, spots and camera.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job played through the example's levels and typed lines, then the rules the jobs rest on.
public class GameTests
{
	/// <summary>
	/// Looked up again on each use, because a reload drops every object and a kept reference would
	/// still point at the old scene.
	/// </summary>
	static Car Car => GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
	static game Game => GameObject.FindGameObjectWithTag("game").GetComponent<game>();
	static Controller Controls => GameObject.Find("Controller").GetComponent<Controller>();
	static WheelCollider[] Wheels => new[] { Car.frontLeft, Car.frontRight, Car.backLeft, Car.backRight };

	/// <summary>
	/// Start rebuilds the level and runs its first frame; each line then runs at least one 0.02 s
	/// frame.
	/// </summary>
	static void Play(int level, params string[] lines)
	{
		Program.Start(level);
		Do(lines);
	}

	static void Do(params string[] lines)
	{
		foreach (string line in lines)
			Program.Run(line);
	}

	/// <summary>
	/// The console writer is swapped only around this one line, so the line the ad stub prints can
	/// be read back.
	/// </summary>
	static string Printed(string line)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Do(line);
		Console.SetOut(console);
		return output.ToString();
	}

	[Fact]
	public void StartScalesTheControlsAndShowsTheMenuWithTheTimerHeld()
	{
		Play(0, "wait 1");
		// 800 / 480 is about 1.667, the screen's width over its height as the example sets them.
		Assert.Equal(800 / 480f, Controls.panelMove.transform.localScale.x, 3);
		Assert.Equal(1.5f, Controls.AnchorVision.transform.localScale.y, 3);
		Assert.True(Controls.panelStartMenu.activeSelf);
		Assert.False(Controls.panelMove.activeSelf || Controls.RestartButton.activeSelf || Controls.PanelRestart.activeSelf);
		Assert.Equal(120, Game.timeLeft);
	}

	[Fact]
	public void PlayHidesTheMenuShowsTheControlsAndRunsTheTimer()
	{
		Play(0, "play", "wait 1");
		Assert.False(Controls.panelStartMenu.activeSelf);
		Assert.True(Controls.panelMove.activeSelf && Controls.panelTurn.activeSelf && Controls.panelCameraRotation.activeSelf && Controls.RestartButton.activeSelf);
		Assert.Contains("time 01 : 59", Engine.labels);
	}

	[Fact]
	public void DrivingButtonsSetTheMotorTorqueOfAllFourWheels()
	{
		Play(0, "play", "forward");
		Assert.All(Wheels, w => Assert.Equal(100, w.motorTorque, 3));
		Do("release forward");
		Assert.All(Wheels, w => Assert.Equal(0, w.motorTorque));
		Do("back");
		Assert.All(Wheels, w => Assert.Equal(-100, w.motorTorque, 3));
	}

	[Fact]
	public void SteeringStopsAtMaxAngleAndKeepsItOnRelease()
	{
		Play(0, "play", "right", "wait 1");
		Assert.Equal(1, Car.turnDirection);
		// Only the front wheels steer, and they stop at the example's maxAngle of 30.
		Assert.Equal(new[] { 30f, 30f, 0f, 0f }, Wheels.Select(w => w.steerAngle));
		Do("release right", "wait 0.5");
		Assert.Equal(30, Car.frontLeft.steerAngle);
		Do("left", "wait 2");
		Assert.Equal(-30, Car.frontRight.steerAngle);
	}

	[Fact]
	public void WheelMeshesSitOnTheGroundOrHangAndSteerAndSpin()
	{
		Play(0, "play");
		Transform mesh = GameObject.Find("frontLeftMesh").transform;
		Assert.Equal(-0.9f, mesh.position.x, 3);
		// The ground box spans y -1 to 0, and the truck at y 1 puts the wheel collider at 0.5, so
		// 0.4 is one wheel radius above the ground's top.
		Assert.Equal(0.4f, mesh.position.y, 3);
		Do("move truck 0 5 0");
		// Lifted to y 5, the collider sits at 4.5; 4.3 is that less the 0.2 suspension distance,
		// with the wheel hanging free.
		Assert.Equal(4.3f, mesh.position.y, 3);
		Do("right", "wait 1");
		// Steered 30 degrees, the forward axis has x equal to sin 30, which is 0.5.
		Assert.Equal(0.5f, (mesh.rotation * new Vector3(0, 0, 1)).x, 3);
		Do("rpm frontLeft 60", "wait 0.24");
		// 60 rpm is 360 degrees a second, so about a quarter second turns the forward axis close
		// to straight down, checked to one decimal.
		Assert.Equal(-1, (mesh.rotation * new Vector3(0, 0, 1)).y, 1);
	}

	[Fact]
	public void HookPullsTheGuideOntoTheHookThenParentsItAndUnhitches()
	{
		Play(1, "play", "hook", "wait 0.2");
		Transform guide = GameObject.Find("guide").transform, hook = GameObject.Find("hook").transform;
		// After 0.2 s the hitch is made but the guide is still being pulled in, so it has no
		// parent yet.
		Assert.Null(guide.parent);
		Assert.True(Game.connected);
		// Moving the truck after the guide is parented checks that the guide rides on the hook.
		Do("wait 0.5", "move truck 0 1 10");
		Assert.Same(hook, guide.parent);
		Assert.Equal(0, Vector3.Distance(guide.position, hook.position), 3);
		Do("hook");
		Assert.Null(guide.parent);
		Assert.False(Game.connected);
		// Unhitched while still being pulled in: the guide stays free.
		Play(1, "play", "hook", "wait 0.1", "hook", "wait 1");
		Assert.Null(GameObject.Find("guide").transform.parent);
	}

	[Fact]
	public void CrashShowsTheLabelCutsTheMotorAndReloadsAfterTheDelay()
	{
		Play(0, "play", "forward", "touch truck cone");
		Assert.Contains("crashed", Engine.labels);
		Assert.All(Wheels, w => Assert.Equal(0, w.motorTorque));
		// The example's timerDelay is 2, so the menu is not back after 1.9 s but is after 2.1 s.
		Do("wait 1.9");
		Assert.False(Controls.panelStartMenu.activeSelf);
		Do("wait 0.2");
		Assert.True(Controls.panelStartMenu.activeSelf);
	}

	[Fact]
	public void CargoTouchingTheGroundIsLostAndReloads()
	{
		Play(1, "play", "forward", "touch crate ground");
		Assert.Contains("cargolost", Engine.labels);
		Assert.All(Wheels, w => Assert.Equal(0, w.motorTorque));
		Do("wait 2.1");
		Assert.True(Controls.panelStartMenu.activeSelf);
	}

	[Fact]
	public void TimerCountsDownAndRunsOutIntoAReload()
	{
		Play(0, "play", "wait 114.5");
		Assert.Contains("time 00 : 05", Engine.labels);
		Do("forward", "wait 6");
		Assert.Contains("outoftime", Engine.labels);
		Assert.All(Wheels, w => Assert.Equal(0, w.motorTorque));
		Do("wait 2.1");
		Assert.True(Controls.panelStartMenu.activeSelf);
	}

	[Fact]
	public void ParkingTheTruckAndTheTrailerClearsEachLevelThenWrapsToTheFirst()
	{
		// The spot box is 3 by 6 around (0, 1, 20), and the car sensors at x ±0.8 and z 18 to 22
		// all fall inside it.
		Play(0, "play", "move truck 0 1 20");
		Assert.Contains("cpark", Engine.labels);
		Do("wait 0.6");
		Assert.Contains("clear", Engine.labels);
		// 1000 is the brakeTorque the example gives the car.
		Assert.All(Wheels, w => Assert.Equal(1000, w.brakeTorque));
		Do("wait 2.1");
		Assert.Equal(1, Application.loadedLevel);
		// With the guide on the hook at z 27.4, the trailer's centre lies 4 further back at 23.4,
		// the trailer spot's centre, while the truck sits in the garage at z 30.
		Do("play", "hook", "wait 1", "move truck 0 1 30");
		Assert.Contains("cpark", Engine.labels);
		Assert.Contains("tpark", Engine.labels);
		// There are only two levels, so clearing level 1 loads level 0.
		Do("wait 2.7");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void HelpButtonAndF1ShowAndHideTheHelp()
	{
		Play(0, "play", "help");
		Assert.Contains("help", Engine.labels);
		Do("help");
		Assert.DoesNotContain("help", Engine.labels);
		Do("F1");
		Assert.Contains("help", Engine.labels);
	}

	[Fact]
	public void MuteSwitchesTheVolumeAndTextureAndIsReadBackAtTheNextStart()
	{
		Play(0);
		// The volume is read back from the preferences file, which outlasts earlier runs, so it is
		// first brought to unmuted.
		if (AudioListener.volume == 0)
			Do("sound");
		Do("sound");
		Assert.Equal(0, AudioListener.volume);
		Play(0);
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("Textures/soundToggleOnMute", Controls.SoundButton.GetComponent<UITexture>().mainTexture.name);
		Do("sound");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal("Textures/soundToggle", Controls.SoundButton.GetComponent<UITexture>().mainTexture.name);
	}

	[Fact]
	public void PauseShowsTheRestartPanelAndAnAdAndHoldsTheTimerUntilPressedAgain()
	{
		Play(0, "play");
		Assert.Contains("interstitial", Printed("pause"));
		Assert.True(Controls.PanelRestart.activeSelf);
		Assert.False(Controls.panelMove.activeSelf);
		float time = Game.timeLeft;
		Do("wait 1");
		Assert.Equal(time, Game.timeLeft);
		Do("pause", "wait 1");
		Assert.False(Controls.PanelRestart.activeSelf);
		Assert.True(Controls.panelMove.activeSelf);
		Assert.True(Game.timeLeft < time);
	}

	[Fact]
	public void YesReloadsStraightIntoPlayAndRReloadsToTheMenu()
	{
		Play(0, "play", "wait 1", "pause", "yes");
		Assert.Equal(120, Game.timeLeft);
		Assert.False(Controls.panelStartMenu.activeSelf || Controls.PanelRestart.activeSelf);
		Assert.True(Controls.panelMove.activeSelf);
		Do("wait 1", "R");
		Assert.Equal(120, Game.timeLeft);
		Assert.True(Controls.panelStartMenu.activeSelf);
	}

	[Fact]
	public void CameraFollowsOrbitsSwingsBackWhenDrivingAndSwitchesView()
	{
		Play(0, "play", "move truck 5 1 0");
		Transform camera = GameObject.Find("MainCamera").transform, truck = GameObject.Find("truck").transform;
		// With the truck unrotated, the camera is 8 back and pitched 20 degrees, so z is -8 cos
		// 20, about -7.5, and x stays 5.
		Assert.Equal(5, camera.position.x, 3);
		Assert.Equal(-7.5f, camera.position.z, 1);
		// 180 pixels at 0.5 degrees each orbit the camera 90 degrees, which turns that 7.5 onto
		// the x axis.
		Do("drag 180");
		Assert.Equal(5 - 7.5f, camera.position.x, 1);
		Do("forward");
		Assert.Equal(5, camera.position.x, 3);
		Do("drag 180", "wait 0.1");
		Assert.Equal(5 - 7.5f, camera.position.x, 1);
		Do("vision", "wait 0.1");
		// The far view uses farDistance, which is 16.
		Assert.Equal(16, Vector3.Distance(camera.position, truck.position), 3);
	}

	[Fact]
	public void MoreGamesShowsTheFetchedHeyzapInterstitial()
	{
		Play(0, "play");
		Assert.Contains("Heyzap: interstitial ads shown", Printed("more"));
	}

	[Fact]
	public void ACrashSoonAfterParkingCancelsTheClearAndAFailureWinsOverAPendingOne()
	{
		// In the first run the crash comes before the clear, which the parking test sees at 0.6 s.
		// In the second it comes after, and the reload stays on level 0.
		Play(0, "play", "move truck 0 1 20", "wait 0.2", "touch truck cone", "wait 0.5");
		Assert.DoesNotContain("clear", Engine.labels);
		Play(0, "play", "move truck 0 1 20", "wait 0.6", "touch truck cone", "wait 2.1");
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(Controls.panelStartMenu.activeSelf);
	}

	[Fact]
	public void HookDoesNothingWithTheGuideAt0Point3FromTheHook()
	{
		// The hook sits at (0, 0.8, -2.6), so this guide is 0.3 away along x, where the level
		// places it 0.2 away along z.
		Play(1, "play", "move guide 0.3 0.8 -2.6", "hook", "wait 1");
		Assert.Null(GameObject.Find("guide").transform.parent);
		Assert.False(Game.connected);
	}

	[Fact]
	public void ParkedNeedsEverySensorInTheSpotAndUnderHalfAKilometreAnHour()
	{
		// Moving a single car sensor out of the spot is enough to keep the car from counting as
		// parked.
		Play(0, "play", "move truck 0 1 20", "move carsensor 0 1 0");
		Assert.Contains("cnpark", Engine.labels);
		Play(0, "play", "move truck 0 1 20");
		// 0.14 m/s is 0.504 km/h, just over half a kilometre an hour.
		Car.rigidbody.velocity = new Vector3(0, 0, 0.14f);
		Do("wait 0.1");
		Assert.Contains("cnpark", Engine.labels);
		Play(1, "play", "move truck 0 1 30", "wait 0.6");
		Assert.DoesNotContain("clear", Engine.labels);
		Play(1, "play", "hook", "wait 1", "move truck 0 1 30", "move sensor 0 1 0");
		Assert.Contains("tnpark", Engine.labels);
		Play(1, "play", "hook", "wait 1", "move truck 0 1 30");
		GameObject.Find("trailer").rigidbody.velocity = new Vector3(0, 0, 0.14f);
		Do("wait 0.1");
		Assert.Contains("tnpark", Engine.labels);
	}

	[Fact]
	public void AGarageWithBothFlagsParksOnlyTheCar()
	{
		// Start fills Engine.levels before the level 1 builder is wrapped. The wrap lasts only
		// until the next Start replaces the list.
		Program.Start(1);
		Action level = Engine.levels[1];
		Engine.levels[1] = () =>
		{
			level();
			GameObject.Find("garage").GetComponent<Garage>().parkTrailer = true;
			GameObject.Find("trailerSpot").SetActive(false);
		};
		Engine.Load(1);
		Do("play", "move trailer 0 1 30", "move truck 0 1 30");
		Assert.Contains("cpark", Engine.labels);
		Assert.Contains("tnpark", Engine.labels);
	}

	[Fact]
	public void CargoMayTouchTheTrailerAndAnotherCrate()
	{
		// For the second touch, Find gives the same crate, so the crate touches a crate.
		Play(1, "play", "touch crate trailer", "touch crate crate");
		Assert.DoesNotContain("cargolost", Engine.labels);
	}

	[Fact]
	public void TheTruckAndTheTrailerCrashOnTheirOwnObstacleTags()
	{
		string[] tags = { "cone", "baricade", "crate", "fence", "pole", "wall", "block", "pipe", "garadge", "ground" };
		Assert.Equal("cone baricade crate fence pole wall block pipe", string.Join(" ", tags.Where(t => Crashes("truck", t))));
		Assert.Equal("cone baricade fence pole block pipe garadge", string.Join(" ", tags.Where(t => Crashes("trailer", t))));
	}

	static bool Crashes(string name, string tag)
	{
		Play(1, "play");
		// An object made after the level is built still joins the scene, so Find reaches it by its
		// name.
		new GameObject("obstacle").tag = tag;
		Do("touch " + name + " obstacle");
		return Engine.labels.Contains("crashed");
	}

	[Fact]
	public void TheTimerPadsOnlyMinutesAndSecondsUnderTen()
	{
		Play(0, "play");
		// 605 s is 10 minutes and 5 seconds: the minutes need no padding, but the seconds do.
		Game.timeLeft = 605.5f;
		Do("wait 0.1");
		Assert.Contains("time 10 : 05", Engine.labels);
	}

	[Fact]
	public void SpaceBrakesAllFourWheelsAndHoldsTheMotorAtZero()
	{
		Play(0, "play", "forward", "space");
		Assert.All(Wheels, w => Assert.Equal((1000, 0f), (w.brakeTorque, w.motorTorque)));
		Do("release space");
		// The motor torque is rounded because the test expects it only to come back to about 100.
		Assert.All(Wheels, w => Assert.Equal((0f, 100f), (w.brakeTorque, (float)Math.Round(w.motorTorque))));
	}
}
