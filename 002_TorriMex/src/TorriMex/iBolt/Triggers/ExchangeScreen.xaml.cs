/*
 * Two plain data holders: ExchangeTriggerData pairs OprName with OprValue, and ExchangeEntityData
 * pairs an entity name with a Visibility for its folder list.
 */
using System.Windows;

namespace TorriMex.iBolt.Triggers
{

    public class ExchangeTriggerData
    {
        public string OprName { get; set; }
        public string OprValue { get; set; }
        public ExchangeTriggerData() { }
        public ExchangeTriggerData(string name, string val)
        {
            OprName = name;
            OprValue = val;
        }
    }

    public class ExchangeEntityData
    {
        public string EntityName { get; set; }
        /// <summary>
        /// A WPF Visibility rather than a bool, so a view can bind to it directly with no
        /// converter.
        /// </summary>
        public Visibility IsFListVisible { get; set; }
        public ExchangeEntityData() { }
        public ExchangeEntityData(string name, Visibility fvisible)
        {
            EntityName = name;
            IsFListVisible = fvisible;
        }
    }
}
