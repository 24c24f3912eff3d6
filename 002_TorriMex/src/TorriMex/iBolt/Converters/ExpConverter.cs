/*
 * Translates iBolt expressions between development, deployment and runtime text, either as a WPF
 * multi-value converter or through the Convert2* helpers. Each conversion goes to a Parser, which
 * calls back into parser_OnRequestObjData to turn each referenced object into its ID, name, GUID
 * and one-letter type code. The helpers first store the given CommonDataProvider and parse flag on
 * the instance, so those settings stay in force for later conversions on the same object.
 */
using System;
using System.Windows.Data;
using System.Reflection;
using System.Windows;
using System.Linq;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.MapperNS.Schemas;
using iBoltParser;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.DataProviders;
using TorriMex.iBolt.NodeTypes;
using TorriMex.iBolt.NodeTypes.Flow;

namespace TorriMex.iBolt.Converters
{
    internal class ExpConverter : IMultiValueConverter
    {
        /// <summary>
        /// When false, Convert and ConvertBack return the expression unchanged and never touch the
        /// parser.
        /// </summary>
        private bool parseString = true;
        /// <summary>
        /// Source of flow data and mapper references for lookups; with no provider the lookup
        /// callback answers with four empty strings, and both flow IDs stay 0.
        /// </summary>
        protected CommonDataProvider dataProvider;
        private Parser parser;

        public bool ParseString
        {
            get { return parseString; }
            set { parseString = value; }
        }

        public CommonDataProvider DataProvider
        {
            get { return dataProvider; }
            set { dataProvider = value; }
        }

        bool useFlowID = false;

        public bool UseFlowID
        {
            get { return useFlowID; }
            set { useFlowID = value; }
        }
        
        public ExpConverter()
        {
        }

        public ExpConverter(Parser parser)
        {
            this.parser = parser;

            this.parser.OnRequestObjData += new GetObjData(parser_OnRequestObjData);

        }

        public Parser Parser
        {
            get
            {
                // Created on first access with the iBolt root path and hooked to the same lookup
                // callback, so instances built without a parser still resolve references.
                if (parser == null)
                {
                    parser = new Parser(iBConstants.iBoltRootPath);
                    parser.OnRequestObjData += new GetObjData(parser_OnRequestObjData);
                }
                return parser;
            }
        }
        /// <summary>
        /// Parser callback that resolves a reference to { ID, Name, GUID, type code }. byIndication
        /// 1 means objNameGUID holds an identifier (a GUID, or a numeric ID for physical blocks),
        /// and any other value means a name. convertType picks the source: the mapper at runtime,
        /// the flow list for physical blocks, otherwise the repository type's list provider.
        /// </summary>
        private string[] parser_OnRequestObjData(string objNameGUID, int byIndication, int repositoryType, int convertType, bool isBatchProcess)
        {  
            ListDataProvider prov;
            RepositoryBaseItem item;
            string[] objReturnData;
            RepositoryType curRepositoryType = (RepositoryType)repositoryType;
            if (DataProvider == null)
                return new string[] { string.Empty, string.Empty, string.Empty, string.Empty };

            if (convertType == (int)ExpressionConvertType.Runtime)
            {
                bool isByInd = (byIndication == 1 ? true : false);
                return DataProvider.MapperReference.GetNodeInfo(objNameGUID, isByInd);
            }
            else
            {
                string providerName;

                if (convertType == (int)ExpressionConvertType.PhysicalBlock)
                {
                    providerName = "TorriMex.iBolt.DataProviders.FlowListDataProvider";
                }
                else
                {
                    providerName = iBUtility.GetRepositoryType(curRepositoryType).DataProviderName;
                }
                // The provider type is created by full name from this assembly through its
                // parameterless constructor, then given the shared CommonDataProvider.
                prov = (ListDataProvider)Assembly.GetExecutingAssembly().CreateInstance(providerName);
                prov.dataProvider = DataProvider;
                // Only the three variable repositories pass their repository type on to the
                // provider.
                if (curRepositoryType == RepositoryType.FlowVariables || curRepositoryType == RepositoryType.GlobalVariable || curRepositoryType == RepositoryType.ContextVariable)
                    prov.RepositoryType = curRepositoryType;

                if (byIndication == 1)
                {
                    if (convertType != (int)ExpressionConvertType.PhysicalBlock)
                    {

                        iBGUID guid = new iBGUID(objNameGUID);
                        item = prov.GetItem(guid);
                    }
                    else
                    {
                        ((FlowListDataProvider)prov).IsBatchProcess = isBatchProcess;

                        // Physical blocks are looked up by numeric ID, so objNameGUID must parse
                        // as a double here, e.g. "12" becomes 12.0.
                        item = prov.GetItem(double.Parse(objNameGUID));

                    }
                }
                else
                {
                    item = prov.GetItem(objNameGUID);
                }

                if (item == null)
                    return new string[] { string.Empty, string.Empty, string.Empty, string.Empty };


                // Physical blocks always get "N", variables get the code of their declared data
                // type, ODS, UDS, converter and PSS items get "A", and any other repository type
                // leaves it empty.
                string magicType = string.Empty;
                if (convertType == (int)ExpressionConvertType.PhysicalBlock)
                {
                    magicType = "N";
                }
                else
                {
                    switch (curRepositoryType)
                    {
                        case RepositoryType.GlobalVariable:
                        case RepositoryType.ContextVariable:
                        case RepositoryType.FlowVariables:
                            magicType = iBUtility.EnumToValue(((VariableRepositoryItem)item).DataType.MagicType.ToString("d"));
                            break;
                        case RepositoryType.ODS:
                        case RepositoryType.UDS:
                        case RepositoryType.Converter:
                        case RepositoryType.PSS:
                            magicType = "A";
                            break;
                    }
                }



                objReturnData = new string[]{item.ID.ToString(),
                                             item.Name,
                                             item.GUID,
                                             magicType};
            }
            return objReturnData;
        }

        #region IMultiValueConverter Members

        /// <summary>
        /// values[0] is the development expression; values[1], when present and not null, is a bool
        /// selecting runtime conversion, which then also reads values[2] and values[3] as strings.
        /// A non-string first value yields an empty string; an empty string or ParseString false
        /// comes back as is.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool isRuntime = false;
            string expStringValue = values[0] as string;
            if (expStringValue == null)
            {
                return string.Empty;
            }
            if (values.Count() > 1 && values[1] != null)
                isRuntime = (bool)values[1];
            string convertedExpression = expStringValue;
            if (expStringValue != string.Empty && parseString)
            {
                if (!isRuntime)
                {

                    convertedExpression = Parser.DevExp2DepExp(expStringValue);

                }
                else
                {

                    int bpFlowID = 0;
                    int flowID = 0;

                    // Both IDs come from the current flow data, or stay 0 when no flow is loaded.
                    GetBPFlowIDs(out flowID, out bpFlowID);

                    // The parser receives direction, expected type and the two IDs as strings,
                    // e.g. { "I", "N", "0", "0" } when no flow is loaded.
                    string[] additionalData = { (string)values[2], (string)values[3], bpFlowID.ToString(), flowID.ToString() };

                    convertedExpression = Parser.DevExp2RuntimeExp(expStringValue, additionalData);
                }
            }
            return convertedExpression;
        }

        /// <summary>
        /// Turns a deployment expression back into development form, returned as the array's single
        /// element; empty input or ParseString false passes the text through.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            string convExpression = (string)value;
            if (convExpression != string.Empty && parseString)
            {
                int bpID = 0, flowID = 0;
                // When UseFlowID is false, DepExp2DevExp receives 0 for both IDs.
                if (UseFlowID)
                {
                    GetBPFlowIDs(out flowID, out bpID);
                }
                convExpression = Parser.DepExp2DevExp(convExpression, flowID, bpID);
            }
            return new object[] { convExpression };

        }

        #endregion

        /// <summary>
        /// Sets DataProvider and ParseString on this instance before converting, so they remain set
        /// for later bindings or calls.
        /// </summary>
        public string Convert2Deployment(string devExpression, CommonDataProvider commanDataProv, bool parseString)
        {
            DataProvider = commanDataProv;
            ParseString = parseString;
            object[] values = new object[] { devExpression };
            return (string)Convert(values, null, null, null);
        }

        public string Convert2Development(string depExpression, CommonDataProvider commanDataProv, bool isParseString)
        {
            DataProvider = commanDataProv;
            ParseString = isParseString;
            object[] dataProvRes = ConvertBack(depExpression, null, null, null);
            return (string)dataProvRes[0];
        }

        /// <summary>
        /// Forces parsing on and supplies the runtime flag, direction and expected type, the four
        /// values Convert's runtime branch reads.
        /// </summary>
        public string Convert2Runtime(string devExpression, CommonDataProvider commanDataProv, string expDirection, string expExpectedType)
        {
            DataProvider = commanDataProv;
            ParseString = true;
            object[] values = new object[] { devExpression, true, expDirection, expExpectedType };
            string runtimeExpression = null;
            runtimeExpression = (string)Convert(values, null, null, null);
            return runtimeExpression;
        }

        /// <summary>
        /// The first out parameter receives the result of GetBPIDForFlow and the second the flow's
        /// own ID; both are 0 without flow data.
        /// </summary>
        private void GetBPFlowIDs(out int bpID, out int flowID)
        {
            if (DataProvider != null && DataProvider.FlowData != null)
            {
                flowID = DataProvider.FlowData.Properties.ID;

                FlowListDataProvider flowDataProvider = new FlowListDataProvider(DataProvider);
                // A separate FlowListDataProvider in batch-process mode performs the BP lookup for
                // the current flow ID.
                flowDataProvider.IsBatchProcess = true;
                bpID = flowDataProvider.GetBPIDForFlow(flowID);
            }
            else
            {
                flowID = 0;
                bpID = 0;
            }
        }
    }
}
