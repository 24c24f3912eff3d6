namespace BuildTasks
{
    /// <summary>
    /// Debug mode of the project's server: only ON writes DebugSRV.ini; with IdeDebugging the studio debugs.
    /// </summary>
    public enum DebuggerStatus
    {
        OFF,
        ON,
        IdeDebugging
    }
}
