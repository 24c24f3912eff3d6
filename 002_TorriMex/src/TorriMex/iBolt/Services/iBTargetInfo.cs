/*
 * Describes a row's target: a name expression, an optional data type and a string UDSType_GUID.
 * NameExp exists from construction, while Type stays null until it is assigned; a flow-data row's
 * DataType setter replaces it for dynamic targets.
 */
using System;
using TorriMex.iBolt.Classes;

namespace TorriMex.iBolt.Services
{
    public class iBTargetInfo
    {
        private iBExpression _NameExp;
        private iBDataType _Type;
        private String _UDSType_GUID;

        // The row's TargetName setter creates a target and writes its name straight away.
        public iBTargetInfo()
        {
            _NameExp = new iBExpression();
        }

        public iBExpression NameExp
        {
            get { return _NameExp; }
            set { _NameExp = value; }
        }

        public iBDataType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public String UDSType_GUID
        {
            get { return _UDSType_GUID; }
            set { _UDSType_GUID = value; }
        }
    }
}
