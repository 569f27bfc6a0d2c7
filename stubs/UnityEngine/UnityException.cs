// Stand-in for UnityEngine.UnityException, the exception the engine's API throws.
namespace UnityEngine
{
	public class UnityException : System.Exception
	{
		public UnityException(string message) : base(message) { }
	}
}
