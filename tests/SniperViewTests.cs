/*
 * Exercises the sniper view: mouse, touch-stick and gyro turning, recoil, the scope overlay,
 * camera shake, scripted look-at, pause and resume, and the options menu. Each test builds its
 * objects through the Create and Make helpers, advances the simulated engine with Host.Step or
 * Host.Steps, then reads component fields, statics and PlayerPrefs back. Mouse sets the static
 * flags and the saved gyro choice before the mouse component is created, so every test that uses
 * it starts from the same input state.
 */
using UnityEngine;
using Xunit;

public class SniperViewTests : EngineTest
{
	/// <summary>
	/// The statics reset here outlive a single test, so they are cleared on every call. The scope
	/// with its joystick and the gyro controller exist before the mouse, and the one Step runs
	/// their startup together.
	/// </summary>
	internal static SniperMouse Mouse(bool gyro = false)
	{
		SniperMouse.useTouch = false;
		JEEnginePause.SystemPaused = false;
		PlayerPrefs.SetInt("GyroSetting", gyro ? 1 : 0);
		Make<SniperScope>(s => s.touchController = Create<UIJoystick>());
		JEGyroController gyroCtl = Create<JEGyroController>();
		SniperMouse mouse = Create<SniperMouse>();
		mouse.gyroController = gyroCtl;
		Host.Step();
		return mouse;
	}

	[Fact]
	public void MouseTurnsWithinLimitsRecoilSpringsBackSensitivityIsSaved()
	{
		SniperMouse mouse = Mouse();
		// The saved value is truncated to hundredths: 0.257 is stored as the int 25, and the live
		// sensitivity becomes 25 / 100 = 0.25.
		SniperMouse.SetSensitivity(0.257f);
		Assert.Equal((25, 0.25f), (PlayerPrefs.GetInt("SniperMouseSensitivity", 0), mouse.inputSensitivity));
		Host.SetAxis("Mouse X", 100f);
		// A pull of -2000 on Y overshoots far past the lower pitch limit, so RotationY is expected
		// to clamp at exactly -60 while X turns by about 4.04.
		Host.SetAxis("Mouse Y", -2000f);
		Host.Step();
		Assert.Equal(4.04f, mouse.RotationX, 2);
		Assert.Equal(-60f, mouse.RotationY);
		Assert.True(Screen.lockCursor && !Cursor.visible);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
		Host.SetAxis("Mouse X", 0f);
		Host.SetAxis("Mouse Y", 0f);
		// Thirty idle frames let the view settle before X is recorded, so the recoil check
		// compares against a still value.
		Host.Steps(30);
		float x = mouse.RotationX;
		// Recoil(5, 2) lifts the view about 5 degrees: one frame later Y sits between -55.5 and
		// -55, and after 90 more frames it springs back to the -60 clamp with X unchanged.
		SniperMouse.Recoil(5f, 2f);
		Host.Step();
		Assert.InRange(mouse.RotationY, -55.5f, -55f);
		Host.Steps(90);
		Assert.Equal(-60f, mouse.RotationY, 1);
		Assert.Equal(x, mouse.RotationX, 1);
	}

	/// <summary>
	/// The touch case drags the stick 20 pixels sideways and expects a 7.7 turn. The gyro case
	/// feeds a Y rotation rate of 1 and expects 7.35.
	/// </summary>
	[Theory]
	[InlineData(false, 7.7f)]
	[InlineData(true, 7.35f)]
	public void TouchStickOrSavedGyroTurnsTheView(bool gyro, float turn)
	{
		SniperMouse mouse = Mouse(gyro);
		Assert.Equal(gyro, mouse.accelerometerControls && Input.gyro.enabled);
		if (gyro)
			Input.gyro.rotationRateUnbiased = new Vector3(0f, 1f, 0f);
		else
		{
			// A touch must be present and the stick pressed for one frame before the drag is sent;
			// the shared Step below then applies the drag.
			Host.SetTouches(new Touch());
			SniperScope.instance.touchController.SendMessage("OnPress", true);
			Host.Step();
			SniperScope.instance.touchController.SendMessage("OnDrag", new Vector2(20f, 0f));
		}
		Host.Step();
		Assert.Equal(turn, mouse.RotationX, 2);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
	}

	/// <summary>
	/// The first frame leaves both the overlay and the show-scope object inactive. Each round
	/// expects shake within 6 frames and a return to zero within 10 more. Re-enabling the trigger
	/// starts the next round, which shows that each enable shakes once.
	/// </summary>
	[Fact]
	public void ShowScopeHidesOverlayShakeTriggerShakesOncePerEnable()
	{
		SniperScope scope = Create<SniperScope>();
		scope.scopeOverlay = new GameObject("Overlay");
		SniperShowScope show = Create<SniperShowScope>();
		Host.Step();
		Assert.False(scope.scopeOverlay.activeSelf || show.gameObject.activeSelf);
		SniperCameraShake cam = Create<SniperCameraShake>();
		var trigger = Create<JECameraShakeTrigger>();
		Assert.False(trigger.gameObject.activeSelf);
		for (int round = 0; round < 2; round++)
		{
			Host.Steps(6);
			Assert.NotEqual(Vector3.zero, cam.transform.localPosition);
			Host.Steps(10);
			Assert.Equal(Vector3.zero, cam.transform.localPosition);
			trigger.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// The first node lies straight along x, so after 17 frames forward is (1, 0, 0). The second
	/// lies at (0, 10, 10), whose normalized direction is (0, 0.7071, 0.7071). After 30 more frames
	/// onComplete has shown Done and the look object has switched itself off.
	/// </summary>
	[Fact]
	public void LookAtTurnsToEachNodeAndFiresOnComplete()
	{
		SniperMouse mouse = Mouse();
		var look = new GameObject("Look");
		// The look object starts inactive so its nodes and onComplete are assigned before the
		// component enables.
		look.SetActive(false);
		SniperLookAtObject lookAt = look.AddComponent<SniperLookAtObject>();
		var done = new GameObject("Done");
		done.SetActive(false);
		lookAt.onComplete = Create<OnTriggerInteraction>();
		lookAt.onComplete.activate = new Object[] { done };
		lookAt.lookAtNodes = new[] { Node(new Vector3(10f, 0f, 0f)), Node(new Vector3(0f, 10f, 10f)) };
		look.SetActive(true);
		Host.Steps(17);
		Assert.True((mouse.transform.forward - new Vector3(1f, 0f, 0f)).magnitude < 0.01f);
		Host.Steps(30);
		Assert.True(done.activeSelf && !look.activeSelf);
		Assert.True((mouse.transform.forward - new Vector3(0f, 0.7071f, 0.7071f)).magnitude < 0.01f);
	}

	/// <summary>
	/// The curve rises from 0 to 1 over half a time unit and then holds at 1, so each turn
	/// completes in that span.
	/// </summary>
	static SniperLookAtObject.LookAtObject Node(Vector3 at)
	{
		return new SniperLookAtObject.LookAtObject { lookDestination = new GameObject { transform = { position = at } },
			destinationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f)) };
	}

	/// <summary>
	/// A default JEPauseResume pauses on its first frame: time scale goes to 0, aim is off, and the
	/// mouse ignores the Mouse X axis that is still set to 100. The cursor is freed. A second
	/// instance with pause = false restores all three, and the held axis then turns X further.
	/// </summary>
	[Fact]
	public void PauseStopsTimeAimAndLookResumeBringsThemBack()
	{
		SniperMouse mouse = Mouse();
		SniperScope scope = SniperScope.instance;
		var pause = Create<JEPauseResume>();
		pause.sniperScope = scope;
		Host.SetAxis("Mouse X", 100f);
		Host.Step();
		Assert.True(JEEnginePause.SystemPaused && !scope.enableAim && Time.timeScale == 0f);
		float x = mouse.RotationX;
		Host.Step();
		Assert.Equal(x, mouse.RotationX);
		Assert.True(Cursor.visible && !Screen.lockCursor);
		Object.Destroy(pause.gameObject);
		var resume = Create<JEPauseResume>();
		resume.sniperScope = scope;
		resume.pause = false;
		Host.Steps(2);
		Assert.True(!JEEnginePause.SystemPaused && scope.enableAim && Time.timeScale == 1f);
		Assert.True(mouse.RotationX > x);
	}

	/// <summary>
	/// Expected slider values: music 0.25 and sensitivity 30 / 100 = 0.3 from prefs, the fifth step
	/// of four at 1/3 for graphics, 2/3 for the normal resolution, and 1 for the saved gyro.
	/// </summary>
	[Fact]
	public void OptionsReadAndSaveVolumesSensitivityDetailResolutionGyro()
	{
		SniperMouse mouse = Mouse();
		JESystemSettings.currentScreenRes = JESystemSettings.JEResolutionLevel.normal;
		PlayerPrefs.SetFloat("Music", 0.25f);
		PlayerPrefs.SetInt("SniperMouseSensitivity", 30);
		PlayerPrefs.SetInt("GyroSetting", 1);
		var menu = Create<JESystemMenu>();
		UISlider[] s = { menu.musicSlider = Create<UISlider>(), menu.soundSlider = Create<UISlider>(),
			menu.sensitivity = Create<UISlider>(), menu.graphicsSetting = Create<UISlider>(),
			menu.screenSize = Create<UISlider>(), menu.gyroOnOff = Create<UISlider>() };
		// With 4 steps the slider stops at 0, 1/3, 2/3 and 1.
		menu.graphicsSetting.numberOfSteps = 4;
		Host.Step();
		Assert.Equal(new[] { 0.25f, 1f, 0.3f, 1f / 3f, 2f / 3f, 1f }, System.Array.ConvertAll(s, x => x.value));
		Assert.True(mouse.accelerometerControls && Input.gyro.enabled);
		// Writing 0.8 to sensitivity saves 80 and sets 0.8 live. Graphics 1 maps to Ultra, screen
		// size 0 to the small resolution, and gyro 0 saves 0 and turns the gyro off.
		foreach (var (slider, value) in System.Linq.Enumerable.Zip(s, new[] { 0.5f, 0.4f, 0.8f, 1f, 0f, 0f }))
			slider.value = value;
		Assert.Equal((0.5f, 0.4f), (NGUITools.musicVolume, NGUITools.soundVolume));
		Assert.Equal((80, 0.8f), (PlayerPrefs.GetInt("SniperMouseSensitivity", 0), mouse.inputSensitivity));
		Assert.Equal((int)JELevelOfDetailObject.LODLevels.Ultra, PlayerPrefs.GetInt("LODLevel", -1));
		Assert.Equal(JESystemSettings.JEResolutionLevel.small, JESystemSettings.currentScreenRes);
		Assert.Equal(0, PlayerPrefs.GetInt("GyroSetting", -1));
		Assert.False(mouse.accelerometerControls || Input.gyro.enabled);
	}
}
