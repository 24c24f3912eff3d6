/*
 * Plain data holder for one database operation; SQLStatement starts as a new, empty expression
 * object rather than null.
 */
using TorriMex.iBolt.Classes;

namespace TorriMex.iBolt.MapperNS.Schemas.DataBaseNS
{
    public class DatabaseData
    {
        public string Operation;
        public iBExpression SQLStatement = new iBExpression();
        public string DBResource;
        public bool Disconnect;
        public int ExceptionflowInfo;
        public string MapCachedInfos;
    }
}
