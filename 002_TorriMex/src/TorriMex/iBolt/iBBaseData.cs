using System;
using System.ComponentModel;

namespace TorriMex.iBolt
{
    /// <summary>
    /// Base of the configuration data classes: raises PropertyChanged for the name a property
    /// setter passes to OnPropertyChanged.
    /// </summary>
    [Serializable]
    public class iBBaseData : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Prepares the runtime form of the data (buildable step configurations override it);
        /// data with nothing to prepare succeeds.
        /// </summary>
        public virtual bool BuildObj(Classes.CommonDataProvider dataProvider)
        {
            return true;
        }
    }
}
