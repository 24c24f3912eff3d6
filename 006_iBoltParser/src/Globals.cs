/*
 * Shared parser helpers and lookup data kept in static members: conversions between EvalType and
 * .NET types, getting and setting values in an ITextBuffer's property bag, the token, priority and
 * repository enumerations, and dictionaries of function descriptions and variables.
 * LoadFuntionDataFromXML fills FunctionNames and FunctionDataDic, and both properties are null
 * until it has run. The four variable dictionaries have no initializer here, so they are also null
 * until something assigns them. The XML loader builds FunctionDescription objects, so this class
 * and FunctionDescription work together at load time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Microsoft.VisualStudio.Text;
using System.Xml.Linq;
using Microsoft.VisualStudio.Text.Editor;
using System.Windows;



namespace iBoltParser
{
    public class Globals
    {
        public Globals()
        {

        }
        /// <summary>
        /// Date and Time both map to DateTime, so the mapping cannot be reversed exactly; Unknown
        /// and Object fall to the default and give object.
        /// </summary>
        public static Type GetSystemType(EvalType t)
        {
            switch (t)
            {
                case EvalType.Boolean:
                    {
                        return typeof(bool);
                    }
                case EvalType.Date:
                    {
                        return typeof(DateTime);
                    }
                case EvalType.Time:
                    {
                        return typeof(DateTime);
                    }
                case EvalType.Number:
                    {
                        return typeof(double);
                    }
                case EvalType.String:
                    {
                        return typeof(string);
                    }
                default:
                    {
                        return typeof(object);
                    }
            }
        }

        /// <summary>
        /// Every listed integral or floating type, from byte to decimal, gives Number. DateTime
        /// gives Date and never Time, so GetSystemType(Time) followed by GetEvalType returns Date.
        /// Types not listed, such as sbyte, char or nullable forms like int?, end as Object.
        /// </summary>
        internal static EvalType GetEvalType(System.Type t)
        {
            if (((t == typeof(float)) || ((t == typeof(double)) || ((t == typeof(decimal)) || ((t == typeof(short)) || ((t == typeof(int)) || ((t == typeof(long)) || ((t == typeof(byte)) || ((t == typeof(ushort)) || ((t == typeof(uint)) || (t == typeof(ulong))))))))))))
            {
                return EvalType.Number;
            }
            if ((t == typeof(DateTime)))
            {
                return EvalType.Date;
            }
            if ((t == typeof(bool)))
            {
                return EvalType.Boolean;
            }
            if ((t == typeof(string)))
            {
                return EvalType.String;
            }
            return EvalType.Object;
        }

        /// <summary>
        /// TryGetProperty leaves value at null when the key is absent, so a missing key and a
        /// stored null both return null.
        /// </summary>
        public static Object GetPropertyValue(Object Key, ITextBuffer buffer)
        {
            Object value = null;

            buffer.Properties.TryGetProperty<Object>(Key, out value);
            return value;
        }

        /// <summary>
        /// Adds the key on first use and overwrites it afterwards; the ContainsProperty check
        /// avoids AddProperty, which rejects a key already present. Any exception is swallowed and
        /// reported as false.
        /// </summary>
        public static bool SetPropertyValue(Object Key, Object value, ITextBuffer buffer)
        {
            try
            {
                if (!buffer.Properties.ContainsProperty(Key))
                {
                    buffer.Properties.AddProperty(Key, value);
                }
                else
                {
                    buffer.Properties[Key] = value;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// illegal_Token is pinned to 0, so an unset or default eTokenType reads as illegal; the
        /// remaining members number upward in declaration order.
        /// </summary>
        public enum eTokenType
        {
            illegal_Token = 0,
            none,
            end_of_formula,
            operator_plus,
            operator_minus,
            operator_mul,
            operator_div,
            operator_mod,
            operator_Exponent,
            operator_percent,
            open_parenthesis,
            comma,
            dot,
            close_parenthesis,
            operator_ne,
            operator_gt,
            operator_ge,
            operator_eq,
            operator_le,
            operator_lt,
            operator_and,
            operator_or,
            operator_not,
            operator_concat,
            operator_if,
            function,
            value_identifier,
            value_true,
            value_false,
            value_number,
            value_string,
            value_date,
            value_time,
            open_bracket,
            close_bracket,
            //object references
            flow_var,
            global_var,
            context_var,
            bp_var,
            ods_obj,
            uds_obj,
            pss_obj,
            cnv_obj,
            node_obj,
            flow_ref,
        }

        public enum Repository
        {
            //NodeToolbox repositories
            None, Application, Server, Component, ODS, UDS, Converter, Error, XMLDataType, User, ContextVariable, GlobalVariable, Right, PSS,
            //Flow repositories
            ProjectProperties,
            Encoding, FlowVariables, FlowErrors,
            //Mapper internal repositories
            GeneralVariables, MapperNode, FlowReference
        }

        public enum ExpConverterType
        {
            None,
            FlowReference,
            NodeReference
        }

        /// <summary>
        /// Groups token types by the kind of expression they belong to; plus and minus appear in
        /// the numeric, date and time lists alike, so one token can fall in several groups.
        /// </summary>
        private static List<eTokenType> AlphaTokens = new System.Collections.Generic.List<eTokenType>(new eTokenType[] {
                eTokenType.operator_concat,
                eTokenType.value_string
        });

        private static List<eTokenType> NumericTokens = new System.Collections.Generic.List<eTokenType>(new eTokenType[] {
                eTokenType.operator_plus,
                eTokenType.operator_minus,
                eTokenType.operator_mul,
                eTokenType.operator_div,
                eTokenType.operator_Exponent,
                eTokenType.operator_mod,
                eTokenType.value_number
        });

        private static List<eTokenType> LogicalTokens = new System.Collections.Generic.List<eTokenType>(new eTokenType[] {
                eTokenType.operator_ne,
                eTokenType.operator_and,
                eTokenType.operator_or,
                eTokenType.operator_not,
                eTokenType.value_true,
                eTokenType.value_false
        });

        private static List<eTokenType> DateTokens = new System.Collections.Generic.List<eTokenType>(new eTokenType[] {
                eTokenType.operator_plus,
                eTokenType.operator_minus,
                eTokenType.value_date
        });

        private static List<eTokenType> TimeTokens = new System.Collections.Generic.List<eTokenType>(new eTokenType[] {
                eTokenType.operator_plus,
                eTokenType.operator_minus,
                eTokenType.value_time
        });

        public enum ExpItem
        {
            Operator,
            Operand
        }

        public enum EvalType

        {
            Unknown,
            Number,
            Boolean,
            String,
            Date,
            Time,
            Object
        }

        /// <summary>
        /// Values rise in declaration order from none = 0 to unaryminus = 9, so priorities can be
        /// compared as integers.
        /// </summary>
        internal enum ePriority
        {
            none,
            or,
            and,
            not,
            equality,
            concat,
            plusminus,
            muldiv,
            percent,
            unaryminus
        }
        public static Dictionary<string, string> FunctionNames { get; set; }
        public static Dictionary<string, FunctionDescription> FunctionDataDic { get; set; }

        public static string IconFolder { get; set; }

        /// <summary>
        /// Builds both dictionaries in locals and assigns the static properties only after every
        /// Function element has been read, so a failure leaves the earlier dictionaries in place.
        /// Descendants finds Function elements at any depth.
        /// </summary>
        public static void LoadFuntionDataFromXML(string path)
        {
            Dictionary<string, string> _functions = new Dictionary<string, string>();
            Dictionary<string, FunctionDescription> _functionDataDic = new Dictionary<string, FunctionDescription>();
            try
            {
                var list = XElement.Load(path);
                foreach (var function in list.Descendants("Function"))
                {

                    // FunctionNames keys on the name as written, while FunctionDataDic keys on its
                    // lowercase form, so lookups in the second must lowercase first. A repeated
                    // name makes Add throw. Names that differ only in case, such as Sum and SUM,
                    // pass the first Add but throw on the lowercase one. A missing Name or
                    // Description element makes Element return null and also throws.
                    _functions.Add(function.Element("Name").Value, function.Element("Description").Value);
                    _functionDataDic.Add(function.Element("Name").Value.ToLower(), new FunctionDescription(function));
                }

                FunctionNames = _functions;
                FunctionDataDic = _functionDataDic;
            }
            catch (Exception ex)
            {
                // The error is traced and then rethrown with its stack intact, so callers still
                // see the failure.
                Trace.TraceError("LoadFuntionDataFromXML: Error" + ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Numbering starts at 1, so 0 is not a named kind.
        /// </summary>
        public enum VariableKind
        {
            FlowVariable = 1,
            ContextVariable = 2,
            GlobalVariable = 3,
            BPVariable = 4
        }
        public static Dictionary<string, string> VariableDictonary { get; set; }
        public static Dictionary<string, string> EnvVariableDictonary { get; set; }
        public static Dictionary<string, string> GlobalVarDictonary { get; set; }
        public static Dictionary<string, string> ContextVarDictonary { get; set; }

        /// <summary>
        /// Members take positions 0 to 3 in declaration order.
        /// </summary>
        public enum retrievedDataIndex
        {
            ID,
            Name,
            GUID,
            ReturnType
        }
    }
}
