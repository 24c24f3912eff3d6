/*
 * Declares an internal class whose only member is an empty constructor.
 */
namespace TorriMex.iBolt.Utils
{
    class iBExpressionUtility
    {
        public iBExpressionUtility()
        {

        }
    }
}
