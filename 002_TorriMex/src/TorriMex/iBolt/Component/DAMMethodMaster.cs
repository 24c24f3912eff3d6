/*
 * Pairs a method's numeric code with its name, as plain settable data.
 */
using System.Xml.Serialization;

namespace TorriMex.iBolt.Component
{
    public class DAMMethodMaster
    {
        public int MethodCode { get; set; }
        public string MethodName { get; set; }
    }
}
