using TorriMex.iBolt.Classes;

namespace TorriMex.iBolt.Interfaces
{
    /// <summary>
    /// A step's configuration screen (trigger, service or component dialog): it gets the
    /// step's configuration data, then shows itself.
    /// </summary>
    public interface IiBGeneric
    {
        void SetXMLData(object dataObj, iBStep stepReference);
        void ShowConfiguration();
    }
}
