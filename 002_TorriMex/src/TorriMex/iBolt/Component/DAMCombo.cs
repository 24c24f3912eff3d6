/*
 * Display/value text pairs gathered in an observable collection; AddValues just appends one, which
 * raises the collection's change notification.
 */
using System.Collections.ObjectModel;

namespace TorriMex.iBolt.Component
{
    public class DAMCombo
    {
        public string Display { get; set; }
        public string Value { get; set; }
    }

    public class DAMComboValues : ObservableCollection<DAMCombo>
    {
        public void AddValues(DAMCombo values)
        {
            this.Add(values);
        }
    }
}
