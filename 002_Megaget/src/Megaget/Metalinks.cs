/*
 * Defines an empty class whose only member is an empty constructor.
 */
namespace Megaget
{
    public class Metalinks
    {
        public Metalinks()
        {
        }
    }
}
