/*
 * Holds a mutable static version string beside an empty constructor.
 */
namespace RailWorks
{
	internal class Properties
	{
		public Properties()
		{
		}
		public static string Version = "v6.7c";
	}
}
