using System;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace TorriMex.iBolt.Classes
{
    /// <summary>
    /// <para>New Event to Property With Old Value</para>
    /// </summary>
    public class MyPropertyChangedEventArgs : EventArgs
    {
        #region Properties
        /// <summary>
        /// Property's Name
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// Property's New Value
        /// </summary>
        public string NewValue { get; set; }

        /// <summary>
        /// Property's Old Value
        /// </summary>
        public string OldValue { get; set; }
        #endregion

        /// <summary>
        /// <para>Constructor</para>
        /// </summary>
        /// <param name="properyName">string - Property Name</param>
        /// <param name="oldValue">string - Propert Old Value</param>
        /// <param name="newValue">string - Property New Value</param>
        public MyPropertyChangedEventArgs(string properyName, string oldValue, string newValue)
        {
            // Old and new values are plain strings, so non-string properties must be converted by
            // the raiser.
            PropertyName = properyName;
            OldValue = oldValue;
            NewValue = newValue;
        }
    }
}
