// Stand-in for the GameSparks SDK: the connection hub; the backend runs in process, so it is always available.
namespace GameSparks.Core
{
	public static class GS
	{
		public static bool Available { get { return true; } }
	}
}
