/*
 * Declares an internal screen presenter that adds nothing to iBGenericScreenPresenter, so it
 * behaves exactly like the base class.
 */
using TorriMex.iBolt.ScreenBuilder;
namespace TorriMex.iBolt.Services
{
    class iBServiceUI : iBGenericScreenPresenter
    {
    }
}
