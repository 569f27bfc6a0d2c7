// Stand-in for the RVO2 local-avoidance library: the simulator the level loaders create, clear,
// configure and step. No agent is ever added by the game, so a step only advances the global time
// by the time step.
namespace RVO
{
	public struct Vector2
	{
		public readonly float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public class Simulator
	{
		public static Simulator Instance { get; private set; } = new Simulator();

		static Simulator() { UnityEngine.Host.Resetting += () => Instance = new Simulator(); }

		float timeStep = 0.1f, globalTime;

		public static void Create() { Instance = new Simulator(); }

		public void Clear() { globalTime = 0f; }

		public void SetNumWorkers(int numWorkers) { }

		public void setTimeStep(float step) { timeStep = step; }

		public void setAgentDefaults(float neighborDist, int maxNeighbors, float timeHorizon, float timeHorizonObst, float radius, float maxSpeed, Vector2 velocity) { }

		public float getGlobalTime() { return globalTime; }

		public void doStep() { globalTime += timeStep; }
	}
}
