/*
 * Holds one status message, set by the constructor and read-only afterwards, passed through the
 * StatusUpdate events.
 */
using System;

namespace TorriMex.iBolt.Build.ProjectPeripheral
{
    public class StatusEventArgs : EventArgs
    {
        public string Text { get; private set; }

        public StatusEventArgs(string s)
        {
            Text = s;
        }
    }
}
