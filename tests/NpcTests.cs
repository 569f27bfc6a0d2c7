/*
 * Tests two movement behaviours by building objects in code, stepping the engine host and
 * asserting positions, component switches and event counts. One test covers a nav-mesh mover whose
 * goal events can queue new goals. The other covers a zombie state machine steering a rigidbody
 * that has gravity turned off.
 */
using UnityEngine;
using Xunit;

public class NpcTests : EngineTest
{
	[Fact]
	public void NavMeshMoverWalksToItsGoalAndEndsEachGoalWithOneEventAGoalSetOnFailureStands()
	{
		var go = new GameObject("npc");
		NavMeshAgent agent = go.AddComponent<NavMeshAgent>();
		agent.speed = 2f;
		NavMeshObstacle own = go.AddComponent<NavMeshObstacle>();
		JENPCUnityNavMeshAgent mover = go.AddComponent<JENPCUnityNavMeshAgent>();
		int reached = 0, notReached = 0;
		mover.GoalReachedEvent += () => reached++;
		// The handler sets a new goal at z = 3 only on the first failure, so later failures cannot
		// chain more goals.
		mover.GoalNotReachedEvent += () => { if (notReached++ == 0) mover.SetGoal(new Vector3(0f, 0f, 3f)); };
		Host.Steps(3, 0.1f);
		Assert.Equal(0, reached + notReached);
		// With no goal set, the mover's own obstacle stays on and the agent stays off.
		Assert.True(own.enabled && !agent.enabled);

		mover.SetGoal(new Vector3(0f, 0f, 2f));
		Host.Step(0.1f);
		Assert.True(mover.IsMoving() && agent.enabled && !own.enabled);
		// At speed 2, one 0.1 s step covers 0.2 units.
		Assert.Equal(new Vector3(0f, 0f, 0.2f), go.transform.position);
		Assert.Equal(0.2f, mover.GetDirection().z, 3);
		Assert.Equal(2f, mover.CurrentSpeed(), 3);
		Host.Steps(15, 0.1f);
		Assert.Equal(new Vector3(0f, 0f, 2f), go.transform.position);
		Assert.Equal(1, reached);
		Assert.True(!mover.IsMoving() && !agent.enabled && own.enabled);
		Assert.Equal(0f, mover.CurrentSpeed());

		var wall = new GameObject("wall").AddComponent<NavMeshObstacle>();
		wall.transform.position = new Vector3(5f, 0f, 5f);
		wall.radius = 1f;
		mover.SetGoal(new Vector3(5f, 0f, 5.5f));
		Host.Steps(10, 0.1f);
		Assert.Equal(1, notReached);
		Assert.Equal(2, reached);
		// The goal beside the wall fails once, and the handler's goal at z = 3 is then reached,
		// giving reached = 2.
		Assert.Equal(new Vector3(0f, 0f, 3f), go.transform.position);
	}

	[Fact]
	public void ZombieTurnsUprightTowardItsTargetAndMovesAtSpeedTen()
	{
		var target = new GameObject("player");
		target.transform.position = new Vector3(100f, 5f, 0f);
		var zombie = new GameObject("zombie");
		Rigidbody body = zombie.AddComponent<Rigidbody>();
		body.useGravity = false;
		zombie.AddComponent<FSMZombie>().zombie = target;
		Host.Steps(20, 0.05f);
		Assert.Equal(0f, zombie.transform.eulerAngles.x, 3);
		// The target sits along +x, which is yaw 90, and pitch stays 0 even though the target is 5
		// units higher.
		Assert.Equal(90f, zombie.transform.eulerAngles.y, 0);
		Assert.Equal(10f, body.velocity.magnitude, 3);
		// Twenty 0.05 s steps make 1 s, so at speed 10 the zombie should be past x = 8.
		Assert.True(zombie.transform.position.x > 8f);
		Assert.Empty(Host.Log);
	}
}
