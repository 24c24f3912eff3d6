/*
 * An MSBuild task whose Execute writes a fixed message to the build log, shows a fixed text in a
 * modal WPF message box and then returns true.
 */
using Microsoft.Build.Utilities;
using System.Windows;

namespace TorriMex.iBolt.Classes
{
    class SimpleTask : Task
    {
        private string myProperty;

        public string MyProperty
        {
            get { return myProperty; }
            set { myProperty = value; }
        }

        public override bool Execute()
        {
            Log.LogMessage("khdfkjhdfkjh");
            MessageBox.Show("FuckYou");
            return true;
        }

    }
}
