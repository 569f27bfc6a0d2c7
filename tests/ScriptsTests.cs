/*
 * Tests a set of small gameplay and utility scripts. These include a button that switches mixed
 * object kinds with optional delays, homing missiles and a turret, an RTS camera, a level menu and
 * one-job helpers. Parts and On give a uniform on/off view of behaviours, colliders, game objects,
 * renderers and rigidbodies. Shoot and Enemy build missiles and Enemy-tagged targets. Tests step
 * the host with set frame times and inputs, then check transforms, flags, drawn GUI items or the
 * log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScriptsTests : EngineTest
{
	/// <summary>
	/// Returns the kinds in the order behaviour, collider, game object, renderer, rigidbody. A
	/// rigidbody counts as on when it is not kinematic.
	/// </summary>
	static Object[] Parts(bool on)
	{
		var go = new GameObject();
		var m = go.AddComponent<rotateSpine>();
		var c = go.AddComponent<SphereCollider>();
		var r = go.AddComponent<MeshRenderer>();
		var b = go.AddComponent<Rigidbody>();
		var g = new GameObject();
		m.enabled = c.enabled = r.enabled = on;
		b.isKinematic = !on;
		g.SetActive(on);
		return new Object[] { m, c, g, r, b };
	}

	static bool On(Object o)
	{
		// Anything that is not a behaviour, collider, game object or renderer is cast to
		// Rigidbody.
		return o is Behaviour b ? b.enabled : o is Collider c ? c.enabled : o is GameObject g ? g.activeSelf : o is Renderer r ? r.enabled : !((Rigidbody)o).isKinematic;
	}

	[Fact]
	public void EnableDisableButtonSwitchesEachKindAndDelayedEntriesLater()
	{
		EnableDisableButton button = Create<EnableDisableButton>();
		button.activate = Parts(false);
		// Only the fifth entry, the rigidbody, waits 0.5 s. The empty delay array switches every
		// deactivate entry off at once.
		button.delayActivate = new[] { 0, 0, 0, 0, 0.5f };
		button.deactivate = Parts(true);
		button.delayDeactivate = new float[0];
		button.SendMessage("OnClick");
		Assert.Equal(new[] { true, true, true, true, false }, button.activate.Select(On));
		Assert.DoesNotContain(true, button.deactivate.Select(On));
		// At 0.4 s the delay has not elapsed, and the next 0.2 s step takes it to 0.6 s.
		Host.Step(0.4f);
		Assert.False(On(button.activate[4]));
		Host.Step(0.2f);
		Assert.True(On(button.activate[4]));
	}

	static Missile Shoot(Vector3 target)
	{
		Missile m = Create<Missile>();
		m.gameObject.AddComponent<SphereCollider>().isTrigger = true;
		m.explosion = new GameObject("Boom");
		m.myTarget = Enemy(target);
		return m;
	}

	static Transform Enemy(Vector3 at)
	{
		Collider t = Create<SphereCollider>();
		t.tag = "Enemy";
		t.transform.position = at;
		return t.transform;
	}

	[Fact]
	public void MissileFliesAtItsTargetExplodesOnHitOrWhenTheTargetIsGoneAndDiesAfterItsRange()
	{
		// The target of hit is 5 units away, lost's target is destroyed before the first step, and
		// far gets a 1.5 range against a target 50 away.
		Missile hit = Shoot(new Vector3(3, 0, 4)), lost = Shoot(-Vector3.one), far = Shoot(new Vector3(50, 0, 0));
		far.range = 1.5f;
		Object.DestroyImmediate(lost.myTarget.gameObject);
		Host.Step(0.1f);
		// After one step hit has moved one unit to (0,0,1) and turned toward (1,0,1).
		Assert.True(lost == null && far != null && hit.transform.position == Vector3.forward);
		Assert.True(Vector3.Angle(hit.transform.forward, new Vector3(1, 0, 1)) < 0.1f);
		Host.Step(0.1f);
		// By the second step far has passed its range and is gone.
		Assert.True(far == null && hit != null);
		Host.Steps(4, 0.1f);
		Assert.True(hit == null);
		// Only lost and hit explode, and far dies without an explosion.
		Assert.Equal(2, Object.FindObjectsOfType<GameObject>().Count(g => g.name == "Boom(Clone)"));
	}

	[Fact]
	public void MissileTurretLocksOnTheFirstTaggedTargetAimsAndFiresEveryReload()
	{
		MissileTurret turret = Create<MissileTurret>();
		// The trigger sphere of radius 10 is the lock area. First, at about 7.07 (the square root
		// of 50), is inside, and second, at 50, is outside.
		turret.gameObject.AddComponent<SphereCollider>().radius = 10;
		turret.GetComponent<Collider>().isTrigger = true;
		var sound = turret.gameObject.AddComponent<AudioSource>();
		sound.clip = AudioClip.Create("Shot", 100, 1, 1000, false);
		Missile rocket = Create<Missile>("Rocket");
		// Speed 0 and a self-target keep fired rockets where they spawn so they can be counted.
		rocket.speed = 0;
		rocket.myTarget = rocket.transform;
		turret.missile = rocket.gameObject;
		turret.reloadTime = 1;
		turret.turnSpeed = 100;
		turret.pivot_Pan = new GameObject().transform;
		turret.pivot_Tilt = new GameObject().transform;
		turret.muzzlePositions = new[] { new GameObject().transform };
		turret.muzzlePositions[0].position = Vector3.up;
		Transform first = Enemy(new Vector3(3, 4, 5)), second = Enemy(new Vector3(50, 0, 0));
		Missile[] Shots() => Object.FindObjectsOfType<Missile>().Where(m => m.name == "Rocket(Clone)").ToArray();
		// Two 0.25 s steps fire nothing, and moving second into range must not take the lock from
		// first.
		Host.Steps(2, 0.25f);
		second.position = Vector3.one;
		Assert.Empty(Shots());
		Host.Step(0.25f);
		Assert.True(sound.isPlaying && Shots().Single().transform.position == Vector3.up);
		// Pan faces the flat direction (3,0,5), and tilt faces the target from the origin.
		Assert.True(Vector3.Angle(turret.pivot_Pan.forward, new Vector3(3, 0, 5)) < 0.1f && Vector3.Angle(turret.pivot_Tilt.forward, first.position) < 0.1f);
		Host.Steps(4, 0.25f);
		// Four more 0.25 s steps make 1 s, so a reload of 1 adds one more shot at first.
		Assert.Equal(2, Shots().Count(s => s.myTarget == first));
		first.position = new Vector3(0, 0, 90);
		Host.Steps(8, 0.25f);
		// Once first leaves the area, firing stops even though second is inside, so the count
		// stays 2.
		Assert.Equal(2, Shots().Length);
	}

	[Fact]
	public void MouseRtsZoomsByTheWheelAndPansThroughTheSpring()
	{
		Camera cam = Create<Camera>();
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 10, 0);
		cam.transform.rotation = Quaternion.Euler(45, 0, 0);
		MouseRts rts = cam.gameObject.AddComponent<MouseRts>();
		rts.ZoomLevels = new[] { 10, 20 };
		rts.currentZoomLevel = 1;
		// One wheel frame moves the zoom level from 20 to 10. The camera settles 10 units from
		// (0,0,10), where its 45° view from height 10 meets the ground.
		Host.SetAxis("Mouse ScrollWheel", 1);
		Host.Step();
		Host.SetAxis("Mouse ScrollWheel", 0);
		Host.Steps(30);
		Vector3 at = cam.transform.position;
		Assert.Equal(10, Vector3.Distance(at, new Vector3(0, 0, 10)), 3);
		// One 0.1 s frame of Vertical input with the right button held pans the camera, and 300
		// more frames settle it 1 unit along x and z.
		Host.SetAxis("Vertical", 1);
		Host.SetAxis("Mouse X", 0.1f);
		Host.SetMouseButton(1, true);
		Host.Step(0.1f);
		Host.SetAxis("Vertical", 0);
		Host.SetMouseButton(1, false);
		Host.Steps(300);
		Assert.True(Vector3.Distance(at + new Vector3(1, 0, 1), cam.transform.position) < 0.01f);
	}

	[Fact]
	public void OptionsMenuShowsAButtonPerLevelAndLoadsTheClickedOne()
	{
		foreach (string level in new[] { "A", "B", "C" }) Host.AddLevel(level);
		Create<OptionsMenu>();
		Host.Step();
		Assert.Equal(new[] { "Level 1", "Level 2", "Level 3" }, Host.Drawn.Where(d => d.kind == "Button").Select(d => d.text));
		// A click 80 pixels below the top of the screen falls on the Level 2 button, which loads
		// level B.
		Host.SetMousePosition(30, Screen.height - 80);
		Host.SetMouseButton(0, true);
		Host.Step();
		Assert.Equal("B", Application.loadedLevelName);
	}

	[Fact]
	public void SmallScriptsDoTheirOneJob()
	{
		Light light = Create<SoftFlicker>().GetComponent<Light>();
		Transform spine = Create<rotateSpine>().transform;
		MeshRenderer ren = Create<MeshRenderer>();
		// The new material starts at queue 2000. SetRenderQueue gives the renderer a copy at 3000
		// and leaves the original unchanged.
		Material mat = ren.sharedMaterial = new Material();
		ren.gameObject.AddComponent<SetRenderQueue>().renderQueue = 3000;
		Camera cam = Create<EnableCameraDepthInForward>().GetComponent<Camera>();
		Create<JECrashFixerOnGUI>();
		var parent = new GameObject();
		// The second body is inactive yet is still expected to sleep.
		Rigidbody[] bodies = { Create<Rigidbody>(null, parent.transform), Create<Rigidbody>(null, parent.transform) };
		bodies[1].gameObject.SetActive(false);
		parent.AddComponent<StartAllChildrenSleeping>();
		Assert.All(bodies, b => Assert.True(b.IsSleeping()));
		SkinnedMeshRenderer skin = Create<SkinnedMeshRenderer>();
		Assert.Same(skin, skin.gameObject.AddComponent<JERandomMaterialChild>().renderer);
		Assert.Same(ren, ren.gameObject.AddComponent<JERandomMaterialChild>().renderer);
		var seen = new float[10];
		for (int i = 0; i < 10; i++)
		{
			Host.Step(0.1f);
			seen[i] = light.intensity;
		}
		// Over ten 0.1 s steps the light takes more than five different intensities, all within
		// 0.25 to 0.5.
		Assert.True(seen.Distinct().Count() > 5 && seen.All(v => v >= 0.25f && v <= 0.5f));
		Assert.True(spine.rotation == Quaternion.Euler(284, -372, -345));
		Assert.Equal(DepthTextureMode.Depth, cam.depthTextureMode);
		Assert.Contains(Host.Drawn, d => d.kind == "Label" && d.text == ".");
		Material copy = ren.sharedMaterial;
		Assert.True(copy != mat && copy.renderQueue == 3000 && mat.renderQueue == 2000);
		Object.Destroy(ren.gameObject);
		Host.Steps(2);
		// The copy is destroyed along with its object.
		Assert.True(copy == null);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ApplicationQuitQuitsWhenEnabledButOnlyLogsInTheEditor(bool editor)
	{
		Host.IsEditor = editor;
		Create<JEApplicationQuit>();
		Assert.Equal(!editor, Host.QuitRequested);
		Assert.Equal(editor, Host.Log.Any(l => l.StartsWith("Cannot quit")));
	}

	[Fact]
	public void CollisionInteractionSwitchesTheGroupAndTheSphereOppositeWays()
	{
		JECollisionInteractionActivation c = Create<JECollisionInteractionActivation>();
		c.sphere = new GameObject();
		c.sphere.SetActive(false);
		c.activate = new[] { new GameObject(), new GameObject() };
		c.DeActivate();
		Assert.True(c.sphere.activeSelf && !c.activate.Any(g => g.activeSelf));
		c.Activate();
		Assert.True(!c.sphere.activeSelf && c.activate.All(g => g.activeSelf));
	}

	[Fact]
	public void SpawnManagerTakesItsCapOnEnableAndNeverCountsBelowZero()
	{
		var go = new GameObject();
		go.SetActive(false);
		go.AddComponent<SpawnManager>().maxAliveGlobally = 7;
		// Enabling resets the count, so the decrement would go below zero. The count is held at 0
		// and an error is logged.
		SpawnManager.aliveZombies = 3;
		go.SetActive(true);
		Assert.Equal(7, SpawnManager.maxAlive);
		SpawnManager.aliveZombies--;
		Assert.Equal(0, SpawnManager.aliveZombies);
		Assert.Contains(Host.Log, l => l.StartsWith("Error: There are now less"));
	}

	[Fact]
	public void TrajectoryAimsAt45DegreesToReachTheTarget()
	{
		TrajectoryRenderer tr = Create<TrajectoryRenderer>();
		tr.start = new GameObject();
		tr.start.transform.position = new Vector3(1, 0, 1);
		tr.target = new Vector3(7, 0, 9);
		Host.Step();
		Vector3 v = tr.ForcedRequired, flat = new Vector3(v.x, 0, v.z);
		// At 45° the vertical speed equals the flat speed. The flat distance from (1,0,1) to
		// (7,0,9) is the square root of 36 + 64, which is 10.
		Assert.Equal(flat.magnitude, v.y, 4);
		Assert.Equal(10, tr.totalDistance, 4);
		// Time is distance 10 over flat speed, which lands the plot within 0.01 of the target.
		Vector3 end = tr.PlotTrajectoryAtTime(tr.start.transform.position, v, 10 / flat.magnitude);
		Assert.True(Vector3.Distance(tr.target, end) < 0.01f);
	}
}
