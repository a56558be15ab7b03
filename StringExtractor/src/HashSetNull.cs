/*
 * Empty class whose only member is a no-argument constructor.
 */
namespace StringExtractor
{
    public class HashSetNull
    {
       public HashSetNull()
        {
        }
    }
}
