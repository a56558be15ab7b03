/*
 * Declares a class with no members beyond an empty parameterless constructor.
 */
namespace WrapperNS
{
	public class HashSetNull
	{
		public HashSetNull()
		{
		}
	}
}
