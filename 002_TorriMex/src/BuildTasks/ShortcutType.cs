using System;

namespace BuildTasks
{
    /// <summary>
    /// The shortcuts ShortcutsGenerator.Create makes; the values combine.
    /// </summary>
    [Flags]
    public enum ShortcutType
    {
        Start = 1,
        Stop = 2,
        Restart = 4,
        WebMonitor = 8
    }
}
