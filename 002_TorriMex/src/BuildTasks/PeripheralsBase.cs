using TorriMex.iBolt.Build.ProjectPeripheral;

namespace BuildTasks
{
    /// <summary>
    /// Base of the peripheral generators: passes their status messages to whoever listens.
    /// </summary>
    public abstract class PeripheralsBase
    {
        public event ProjectPeripherals.PeripherialStatusUpdateHandler StatusUpdate;

        protected void OnStatusUpdated(StatusEventArgs args)
        {
            if (StatusUpdate != null)
                StatusUpdate(args);
        }
    }
}
