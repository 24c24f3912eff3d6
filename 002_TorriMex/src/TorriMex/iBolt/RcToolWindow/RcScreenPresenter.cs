/*
 * Screen presenter that adds nothing to the generic presenter it derives from.
 */
using TorriMex.iBolt.ScreenBuilder;

namespace TorriMex.iBolt.RcToolWindow
{
    internal class RcScreenPresenter : iBGenericScreenPresenter
    {
        public RcScreenPresenter()
        {
        }
    }
}
