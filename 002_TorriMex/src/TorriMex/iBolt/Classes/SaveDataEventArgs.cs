/*
 * Event data carrying the path chosen for saving the tree; the path can be replaced after
 * construction.
 */
using System;
using TorriMex.iBolt.RcToolWindow;
using System.Windows;
namespace TorriMex.iBolt.Classes
{
    class SaveDataEventArgs : EventArgs
    {
        #region Privates
        string filePath;
        #endregion
        public SaveDataEventArgs(string filePath)
        {
            this.filePath = filePath;
        }
        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }

    }
}
