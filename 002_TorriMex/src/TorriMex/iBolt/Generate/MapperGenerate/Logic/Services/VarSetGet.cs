/*
 * Builds the expression text that reads or writes a named variable. The scope is picked from the
 * first two characters of the name: "G." and "B." use SharedValget/SharedValSet, while "C." and
 * "F." use getParam/SetParam. "B." names get the padded process id in front, and "F." names get
 * the process and flow ids. Any other prefix yields an empty string, and a name shorter than two
 * characters throws in Substring, which is logged so the method returns "".
 */
using System;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Services
{
    public static class VarSetGet
    {
        /// <summary>
        /// The zero-padded process id and flow id are static and overwritten at the start of every
        /// VarGet or VarSet call, so they always hold the last caller's values.
        /// </summary>
        static string BpId;
        static string FlowId;
        public static string VarGet(string name, int BP, int Flow)
        {
            try
            {
                UpdateBpFlow(BP, Flow);
                string retVal = "";
                switch (name.Substring(0, 2))
                {
                    case "G.":
                        retVal = String.Format("SharedValget('{0}')", name);
                        break;
                    case "C.":
                        retVal = String.Format("getParam('{0}')", name);
                        break;
                    case "B.":
                        // Example: BP 7 and name "B.X" give SharedValget('000000000007B.X').
                        retVal = String.Format("SharedValget('{0}{1}')", BpId, name);
                        break;
                    case "F.":
                        // Example: BP 7, Flow 3 and name "F.Y" give
                        // getParam('000000000007000000000003F.Y').
                        retVal = String.Format("getParam('{0}{1}{2}')", BpId, FlowId, name);
                        break;
                }
                return retVal;
            }
            catch (Exception ex)
            {
                General.lastError = "Error in VarSetGet:VarGet: "+ex.Message;
                return "";
            }
        }



        public static string VarSet(string name, string magicFieldIDAlpha, string type, int BP, int Flow)
        {
            try
            {
                UpdateBpFlow(BP, Flow);
                string retVal = "";
                string value = magicFieldIDAlpha;

                // For type "A" the value is trimmed and then wrapped. For example, "A" becomes
                // IF(trim(A)<>'',trim(A),' '), so an empty value is written as a single space.
                // Type "B" gets only the IF wrap, and other types pass the value unchanged.
                if (type == "A")
                {
                    value = "trim(" + value + ")";
                }
                if (type == "A" || type == "B")
                {
                    value = "IF(" + value + "<>'',"+value+",' ')";
                }
                switch (name.Substring(0, 2))
                {
                    case "G.":
                        retVal = String.Format("SharedValSet('{0}',{1})", name, value);
                        break;
                    case "C.":
                        retVal = String.Format("SetParam('{0}',{1})", name, value);
                        break;
                    case "B.":
                        retVal = String.Format("SharedValSet('{0}{1}',{2})", BpId, name, value);
                        break;
                    case "F.":
                        retVal = String.Format("SetParam('{0}{1}{2}',{3})", BpId, FlowId, name, value);
                        break;
                }
                return retVal;
            }
            catch (Exception ex)
            {
                General.lastError = "Error in VarSetGet:VarSet: "+ex.Message;
                return "";
            }
        }

        private static void UpdateBpFlow(int BP, int Flow)
        {
            try
            {
                // Pads to 12 digits, so 42 becomes "000000000042"; an int never needs more than 11
                // characters, so nothing is cut.
                BpId = BP.ToString().PadLeft(12, '0');
                FlowId = Flow.ToString().PadLeft(12, '0');
            }
            catch (Exception ex)
            {
                General.lastError = "Error in VarSetGet:UpdateBpFlow: "+ex.Message;
            }
        }
    }
}
