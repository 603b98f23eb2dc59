/*
 * Drives the Player in the Practice map through throttle, boost, stick, swipe, stall, ceiling,
 * boundary, altimeter, crash and chase-camera behaviour. xUnit builds a new instance for each
 * test, so the constructor starts every test from a fresh run that has reached the Practice
 * briefing and pressed Play. The tests then feed input through Engine axes and Host touches and
 * advance time with Host.Wait or Host.Frames. They read results back from the Player's transform,
 * the game's static fields and the GUI controls drawn in the last frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 12-19: the Player in a started map.</summary>
public class FlightTests
{
	public FlightTests()
	{
		// Game.Start puts every static field of the game back at its first value and uses a new
		// empty settings file, so no test sees another's state.
		Game.Start();
		Game.ToMenu();
		Game.Click("Extras", "Practice");
		// Gives the map two frames to come up and draw its briefing before the Play button is
		// looked for.
		Host.Frames(2);
		Game.Click("Play");
	}

	/// <summary>
	/// Looks the Player up by name on every read, so after a reload it follows the new object
	/// rather than a destroyed one.
	/// </summary>
	static Transform Jet { get { return Game.Player.transform; } }

	/// <summary>
	/// Single throws unless exactly one Label is drawn at depth 1, so a second label at that depth
	/// or a missing speed readout fails the test here.
	/// </summary>
	static string SpeedShown { get { return GUI.drawn.Single(c => c.depth == 1 && c.kind == "Label").text; } }

	/// <summary>Degrees the nose has risen since it stood at the given pitch.</summary>
	static float Raised(float pitch) { return (pitch - Jet.eulerAngles.x + 360f) % 360f; }

	/// <summary>Off the runway and climbing, as after a take-off at full throttle.</summary>
	static void TakeOff() { Host.Wait(4f); }

	/// <summary>
	/// With the slider held at the bottom, the speed readout is red. After a scroll and seven
	/// seconds, the displayed mph value matches the speed. Boost lifts the speed by more than 60
	/// and turns the readout white, and the boost buffer then refills slowly.
	/// </summary>
	[Fact]
	public void ThrottleSetsTheSpeedAndBoostRaisesItForItsBuffer()
	{
		Game.ThrottleDown(3.5f);
		Assert.Equal(0f, Throttle.throttleBarPos, 0.1f);
		Assert.InRange(Throttle.speed, 0f, Throttle.landingSpeed);
		Assert.Equal(Color.red, GUI.drawn.Single(c => c.depth == 1 && c.kind == "Label").color);

		float bar = Throttle.throttleBarPos;
		Engine.SetAxis("Mouse ScrollWheel", 1f);
		Host.Frames(4);
		Engine.SetAxis("Mouse ScrollWheel", 0f);
		// Four frames of scroll at 1 moved the bar by 16, which is 4 per frame.
		Assert.Equal(bar + 16f, Throttle.throttleBarPos, 0.01f);
		Host.Wait(7f);
		// The readout adds 0.5 and truncates, so it rounds to the nearest whole mph: 201.168 m/s ×
		// 2.2369363 gives 450.0, shown as "450".
		Assert.Equal(((int)(Throttle.speed * 2.2369363f + .5f)).ToString(), SpeedShown);
		Assert.Equal(201.168f, Throttle.speed, 0.01f);

		Game.Click("Boost");
		Host.Wait(1.9f);
		Assert.True(Throttle.speed > 201.168f + 60f);
		Assert.Equal(Color.white, GUI.drawn.Single(c => c.depth == 1 && c.kind == "Label").color);
		Throttle throttle = Game.Player.GetComponent<Throttle>();
		// About 8 left after 1.9 s of boost, and the Boost button stays hidden while boost runs.
		Assert.InRange(throttle.boostTimeLeft, 7.8f, 8.2f);
		Assert.False(Game.Drawn("Boost"));
		Host.Wait(0.2f);
		Assert.False(throttle.useBoost);
		Assert.True(Game.Drawn("Boost"));
		float left = throttle.boostTimeLeft;
		Host.Wait(6f);
		// Over six seconds without boost the buffer grows by about one.
		Assert.InRange(throttle.boostTimeLeft - left, 0.9f, 1.1f);
		MenuManager.metric = true;
		Host.Wait(1f);
		// With metric on, the same rounding uses km/h, so 201.168 m/s would read "724".
		Assert.Equal(((int)(Throttle.speed * 3.6f + .5f)).ToString(), SpeedShown);
	}

	[Fact]
	public void StickTurnsTheJetInTheAirAndItLevelsItsBank()
	{
		Engine.SetAxis("Horizontal", 1f);
		Host.Wait(0.5f);
		// On the runway the stick yaws the jet by 10 to 20 degrees in half a second with no bank
		// at all.
		Assert.True(LandingSensor.isLanded);
		Assert.InRange(Jet.eulerAngles.y, 10f, 20f);
		Assert.Equal(0f, Jet.eulerAngles.z, 0.01f);
		Engine.SetAxis("Horizontal", 0f);
		TakeOff();
		// Placed 1000 up so the turn in the air has room.
		Game.Place(Game.Player, new Vector3(0, 1000, 2000), Vector3.forward);
		float heading = Jet.eulerAngles.y;
		Engine.SetAxis("Horizontal", 1f);
		Host.Wait(1f);
		Assert.InRange(Jet.eulerAngles.y - heading, 20f, 70f);
		// Euler angles run from 0 to 360, so a bank to this side reads between 270 and 359 rather
		// than as a negative number.
		Assert.InRange(Jet.eulerAngles.z, 270f, 359f);
		Engine.SetAxis("Horizontal", 0f);
		Host.Wait(3f);
		// Both ends of the range are accepted because a level bank can settle just either side of
		// 0 and wrap to near 360.
		Assert.True(Jet.eulerAngles.z < 1f || Jet.eulerAngles.z > 359f, "the bank levels out");

		float pitch = Jet.eulerAngles.x;
		Engine.SetAxis("Vertical", -1f);
		Host.Wait(0.5f);
		// Raised turns the wrapped x angle into a climb: from pitch 0 to x 330, (0 − 330 + 360) %
		// 360 gives 30. In the front view, Vertical −1 raises the nose.
		Assert.InRange(Raised(pitch), 20f, 40f);
	}

	[Fact]
	public void NoseLiftsAboveTakeOffSpeedOnly()
	{
		Host.Frames(5);
		// Five frames in, the jet has not reached take-off speed and its pitch is still exactly
		// level.
		Assert.True(Throttle.speed < Throttle.takeOffSpeed);
		Assert.Equal(0f, Jet.eulerAngles.x, 0.01f);
		Host.Wait(0.8f);
		Assert.True(LandingSensor.isLanded);
		// After 0.8 s it is still on the ground, yet x between 350 and 359.9 means the nose has
		// risen by up to 10 degrees.
		Assert.InRange(Jet.eulerAngles.x, 350f, 359.9f);
	}

	[Fact]
	public void SwipeFromTheMiddleRollsTheJetSideways()
	{
		Host.Swipe(400, 200);
		Host.Wait(1.3f);
		// On the runway, this swipe leaves the sideways position untouched.
		Assert.Equal(0f, Jet.position.x, 0.01f);

		TakeOff();
		Host.Swipe(200, 20);
		Host.Wait(1.3f);
		// In the air, a swipe with these coordinates does not roll either.
		Assert.Equal(0f, Jet.position.x, 0.01f);
		Host.Swipe(400, 200);
		Assert.Equal("rollLeft", MoveAirplane.animation.playing);
		Host.Wait(1.3f);
		// The roll carries the jet about 240 units to the left in 1.3 s.
		Assert.InRange(Jet.position.x, -250f, -230f);
	}

	[Fact]
	public void JetLeavesTheRunwayStallsAndLandsAgain()
	{
		Assert.True(LandingSensor.isLanded);
		TakeOff();
		Assert.False(LandingSensor.isLanded);
		Game.ThrottleDown(1f);
		Host.Wait(10f);
		// One second at the bottom of the slider, then ten seconds of flight, leaves the speed
		// below uplift speed.
		Assert.True(Throttle.speed < Throttle.upliftSpeed);
		float height = Jet.position.y;
		Host.Wait(1f);
		Assert.True(Jet.position.y < height - 3f, "below uplift speed the jet falls");
		Host.Wait(8f);
		Assert.True(LandingSensor.isLanded);
		// Touching down at this speed counts as a landing: the map stays loaded instead of going
		// to GameOver.
		Assert.Equal("Map_Practice", Application.loadedLevelName);
		height = Jet.position.y;
		Host.Wait(1f);
		// Once landed, the height holds steady from frame to frame.
		Assert.Equal(height, Jet.position.y, 0.01f);
	}

	[Fact]
	public void CeilingPushesTheNoseDownAndTheBoundaryTurnsTheJetBack()
	{
		TakeOff();
		Game.Place(Game.Player, new Vector3(0, 2600, 0), Vector3.forward);
		Host.Frames(1);
		// One frame after being put 100 above the ceiling, the jet is clamped back to 2500 with
		// its nose pushed down.
		Assert.Equal(2500f, Jet.position.y, 0.01f);
		Assert.True(Jet.forward.y < -0.05f);

		Game.Place(Game.Player, new Vector3(7600, 1000, 0), Vector3.right);
		Host.Wait(2f);
		// Placed far out on x and heading outward, within two seconds it turns by more than about
		// 37 degrees, since the cosine of the angle drops below 0.8, while its nose stays level.
		Assert.True(Jet.forward.x < 0.8f, "the jet turns back toward the middle");
		Assert.Equal(0f, Jet.forward.y, 0.05f);
	}

	[Fact]
	public void AltimeterReadsFeetOrMetresTintedByClearanceAndCompassHeading()
	{
		TakeOff();
		GUIControl altitude = GUI.drawn.Single(c => c.rect.x == 24f);
		// Altitude is truncated feet, not rounded like the speed; the label is picked by its x of
		// 24.
		Assert.Equal(((int)(Jet.position.y * 3.28084f)).ToString(), altitude.text);
		// Red while the jet is still low after take-off.
		Assert.Equal(Color.red, altitude.color);
		Assert.True(Game.Drawn("N"));

		Game.Place(Game.Player, new Vector3(0, 100, 2000), Vector3.right);
		MenuManager.metric = true;
		Host.Frames(4);
		altitude = GUI.drawn.Single(c => c.rect.x == 24f);
		Assert.InRange(int.Parse(altitude.text), 99, 101);
		// At 100 m the tint is orange, and the value is read in metres because metric is on.
		Assert.Equal(new Color(1f, .5f, 0f), altitude.color);
		Assert.True(Game.Drawn("E"));
		Game.Place(Game.Player, new Vector3(0, 500, 2000), new Vector3(-1, 0, -1));
		Host.Frames(4);
		// At 500 m the tint is black, and facing (−1, 0, −1) the compass reads SW.
		Assert.Equal(Color.black, GUI.drawn.Single(c => c.rect.x == 24f).color);
		Assert.True(Game.Drawn("SW"));
	}

	[Fact]
	public void CrashIntoTheGroundEndsTheRunInGameOver()
	{
		TakeOff();
		// Forty units up with the nose 45 degrees down, the jet hits the ground within the second.
		Game.Place(Game.Player, new Vector3(0, 40, 3000), new Vector3(0, -1, 1));
		Host.Wait(1f);
		Assert.True(CrashSensor.crash);
		Assert.Equal("GameOver", Application.loadedLevelName);
		// GameOver needs frames after loading before its tips label and Retry button are drawn.
		Host.Frames(2);
		Assert.StartsWith("Tips: ", GUI.drawn.Single(c => c.kind == "Label").text);
		Assert.True(Game.Drawn("Retry"));
	}

	[Fact]
	public void ChaseCameraFollowsAndTheHiddenButtonFlipsToTheRearView()
	{
		Transform cam = Camera.main.transform;
		TakeOff();
		// The camera sits within 40 units of the point 4 above and 30 behind the jet, in the jet's
		// own space, and looks within 15 degrees of its heading.
		Assert.InRange(Vector3.Distance(cam.position, Jet.TransformPoint(0, 4, -30)), 0f, 40f);
		Assert.True(Vector3.Angle(cam.forward, Jet.forward) < 15f);

		CameraCustom follow = cam.GetComponent<CameraCustom>();
		// The hidden button at 40,40 switches to the rear view, which uses rearViewDist; a second
		// tap returns to the front view at distance 30.
		Host.Tap(40, 40);
		Assert.Equal(CamView.rear, CameraCustom.camView);
		Assert.Equal(follow.rearViewDist, follow.distance);
		float pitch = Jet.eulerAngles.x;
		Engine.SetAxis("Vertical", 1f);
		Host.Wait(0.5f);
		// In the rear view, Vertical +1 raises the nose, the reverse of the front view.
		Assert.InRange(Raised(pitch), 20f, 40f);
		Engine.SetAxis("Vertical", 0f);
		Host.Tap(40, 40);
		Assert.Equal(CamView.front, CameraCustom.camView);
		Assert.Equal(30f, follow.distance);

		Assert.Equal(25000f, Camera.main.farClipPlane);
		QualitySettings.currentLevel = QualityLevel.Fastest;
		Host.Wait(3f);
		// At Fastest quality the far clip drops from 25000 to 3500 within three seconds.
		Assert.Equal(3500f, Camera.main.farClipPlane);
	}
}
