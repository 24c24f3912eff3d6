/*
 * Wraps a GUID string given at construction, without validating it.
 */
namespace TorriMex.iBolt.Classes
{
    public class iBGUID
    {
        public string GUID { set; get; }
        public iBGUID(string guidString)
        {
            this.GUID = guidString;
        }
   }
}
