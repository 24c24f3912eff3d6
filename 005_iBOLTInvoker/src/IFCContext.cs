/*
 * Builds a flow context for a component method and invokes that method by name through reflection,
 * carrying variables and user values between calls. Setting iBOLTFrameworkFilePath must come
 * first. It loads the framework assembly, creates the variables administrator, two variable
 * containers (flow and global) and two ODS containers (local and global), resolves the context and
 * enum types, and reads the version. The Add_ and Get_ methods write and read those containers
 * through IBVariablesAdmin. MethodByName packs the call settings, the containers and, on version
 * 2050100, the environment into a new context, seeds the user and error values, invokes the method
 * and copies those values back.
 */
using System;
using System.Reflection;

namespace iBOLTInvoker
{
    public class IFCContext : I_IFCContext
    {

        /// <summary>
        /// Compared with the number the helper reads from the framework assembly's full name;
        /// MethodByName builds arguments only for these two exact values.
        /// </summary>
        private const int v2_5 = 2050000;
        private const int v2_5sp1 = 2050100;

        private string miBOLTFrameworkFilePath;
        /// <summary>
        /// The user and error fields are seeded into each new flow context and overwritten from it
        /// after a successful call. Their values therefore carry over from one MethodByName to the
        /// next unless a caller resets them.
        /// </summary>
        private string mUserString = "";
        private Byte[] mUserBLOB;
        private double mUserStatusCode;
        private Byte[] mUserXML;
        /// <summary>
        /// Held as a raw byte and turned into a ReturnActionEnum object only inside MethodByName.
        /// </summary>
        private Byte mReturnAction;
        private double mErrorCode;
        private string mErrorMessage = "";
        private string[] mEnvironment;
        private int mVersion;

        private IBVariablesAdmin IBVAdmin;
        /// <summary>
        /// Created once per framework path and handed to every flow context. Variables added before
        /// MethodByName go into its context, and later Get_Var calls read the same objects.
        /// </summary>
        private Object mGlobalVars;
        private Object mFlowVars;
        private Object mLocalODS;
        private Object mGlobalODS;

        private Type IBFCType;
        private Type ErrorHandlingType;
        private Type ReturnActionType;

        Utilities utilities = new Utilities();

        public string SetEnvironment(string[] EnvironmentArray)
        {
            // Below version 2050100 the array is ignored and success is still reported.
            if (mVersion >= v2_5sp1)
            {
                try
                {
                    mEnvironment = EnvironmentArray;
                    return ("");
                }
                catch (Exception exc)
                {
                    if (exc.InnerException != null)
                    {
                        return (exc.InnerException.Message);
                    }
                    else
                    {
                        return (exc.Message);
                    }
                }

            }
            else
            {
                return "";
            }
        }

        public string Add_VarNull(string VarName, bool Global, string MagicVarType)
        {
            // Delegates to Add_Var with VarVal set to null, so only the name, scope and type
            // string are supplied.
            return (Add_Var(VarName, Global, null, MagicVarType));
        }

        public string Add_Var(string VarName, bool Global, object VarVal, string MagicVarType)
        {

            try
            {
                // Global selects the global container, otherwise the flow container; a failure
                // returns only the outer exception's message.
                if (Global)
                {
                    IBVAdmin.AddVar(mGlobalVars, VarName, VarVal, MagicVarType);
                }
                else
                {
                    IBVAdmin.AddVar(mFlowVars, VarName, VarVal, MagicVarType);
                }
                return ("");
            }
            catch (Exception exc)
            {
                return (exc.Message);
            }
        }

        public string Add_VarDate(string VarName, bool Global, DateTime VarVal)
        {
            try
            {
                if (Global)
                {
                    // The DateTime argument selects a different AddVar overload, and no type
                    // string is passed.
                    IBVAdmin.AddVar(mGlobalVars, VarName, VarVal);
                }
                else
                {
                    IBVAdmin.AddVar(mFlowVars, VarName, VarVal);
                }
                return ("");
            }
            catch (Exception exc)
            {
                return (exc.Message);
            }
        }

        public string Add_VarTime(string VarName, bool Global, byte Hours, byte Minutes, byte Seconds)
        {

            try
            {
                if (Global)
                {
                    // The three bytes go to the AddVar overload that takes hours, minutes and
                    // seconds; their ranges are not checked here.
                    IBVAdmin.AddVar(mGlobalVars, VarName, Hours, Minutes, Seconds);
                }
                else
                {
                    IBVAdmin.AddVar(mFlowVars, VarName, Hours, Minutes, Seconds);
                }
                return ("");
            }
            catch (Exception exc)
            {
                return (exc.Message);
            }
        }

        public string Get_Var(string VarName, bool Global, string iBOLTDataType, ref object VarVal)
        {
            try
            {
                if (Global)
                {
                    // GetMethodName turns the data type code into the name of the container
                    // method, which is called with the variable name as its only argument. On
                    // failure VarVal keeps its old value, and the inner exception message is
                    // returned when there is one.
                    VarVal = IBVAdmin.InvokeIBVsMethod(mGlobalVars, utilities.GetMethodName(iBOLTDataType), new Object[] { VarName });
                }
                else
                {
                    VarVal = IBVAdmin.InvokeIBVsMethod(mFlowVars, utilities.GetMethodName(iBOLTDataType), new Object[] { VarName });

                }

                return ("");
            }
            catch (Exception exc)
            {
                return (exc.InnerException != null ? exc.InnerException.Message : exc.Message);
            }
        }
        public string Get_Var(string VarName, bool Global, ref byte[] VarVal)
        {
            try
            {
                if (Global)
                {
                    // This overload skips the type lookup and calls GetBLOB directly; a result
                    // that is not a byte array fails the cast, and that message is returned.
                    VarVal = (byte[])IBVAdmin.InvokeIBVsMethod(mGlobalVars, "GetBLOB", new Object[] { VarName });
                }
                else
                {
                    VarVal = (byte[])IBVAdmin.InvokeIBVsMethod(mFlowVars, "GetBLOB", new Object[] { VarName });
                }

                return ("");
            }
            catch (Exception exc)
            {
                return (exc.InnerException != null ? exc.InnerException.Message : exc.Message);
            }
        }

        public string[] Get_VarsCahngesArray(bool Global)
        {
            // There is no try here, so an exception from GetChanges reaches the caller, whereas
            // the ODS variant returns its error inside a one-element array.
            if (Global)
            {
                return IBVAdmin.GetChanges(mGlobalVars);
            }
            else
            {
                return IBVAdmin.GetChanges(mFlowVars);

            }


        }

        public string Add_ODS(bool Global, string Name, int Index, string ValString, double ValNumeric, DateTime ValDate, byte TimesHours, byte TimesMinutes, byte TimesSeconds, Byte[] ValBLOB, bool ValLogical)
        {
            try
            {
                if (Global)
                {
                    // All typed values are passed together for one ODS entry identified by Name
                    // and Index; Global picks the global ODS container, otherwise the local one.
                    IBVAdmin.AddVar(mGlobalODS, Name, Index, ValString, ValNumeric, ValDate, TimesHours, TimesMinutes, TimesSeconds, ValBLOB, ValLogical);
                }
                else
                {
                    IBVAdmin.AddVar(mLocalODS, Name, Index, ValString, ValNumeric, ValDate, TimesHours, TimesMinutes, TimesSeconds, ValBLOB, ValLogical);
                }
                return ("");
            }
            catch (Exception exc)
            {
                if (exc.InnerException != null)
                {
                    return (exc.InnerException.Message);
                }
                else
                {
                    return (exc.Message);
                }

            }
        }

        public string Get_ODS(bool Global, string Name, int Index, ref string ValString, ref double ValNumeric, ref DateTime ValDate, ref string ValTime, ref Byte[] ValBLOB, ref bool ValLogical)
        {
            try
            {
                if (Global)
                {
                    // Six separate reads run in order, one per letter code mapped by
                    // GetMethodName, each cast to its parameter's type. They stop at the first
                    // failure, so earlier parameters already hold new values. For example, if the
                    // third read throws, ValString and ValNumeric are updated while ValDate,
                    // ValTime, ValBLOB and ValLogical keep what the caller passed.
                    ValString = (string)IBVAdmin.InvokeIBODS_VsMethod(mGlobalODS, utilities.GetMethodName("A"), new Object[] { Name, Index });
                    ValNumeric = (double)IBVAdmin.InvokeIBODS_VsMethod(mGlobalODS, utilities.GetMethodName("N"), new Object[] { Name, Index });
                    ValDate = (DateTime)IBVAdmin.InvokeIBODS_VsMethod(mGlobalODS, utilities.GetMethodName("D"), new Object[] { Name, Index });
                    ValTime = (string)IBVAdmin.InvokeIBODS_VsMethod(mGlobalODS, utilities.GetMethodName("T"), new Object[] { Name, Index });
                    ValBLOB = (Byte[])IBVAdmin.InvokeIBODS_VsMethod(mGlobalODS, utilities.GetMethodName("B"), new Object[] { Name, Index });
                    ValLogical = (bool)IBVAdmin.InvokeIBODS_VsMethod(mGlobalODS, utilities.GetMethodName("L"), new Object[] { Name, Index });

                }
                else
                {
                    ValString = (string)IBVAdmin.InvokeIBODS_VsMethod(mLocalODS, utilities.GetMethodName("A"), new Object[] { Name, Index });
                    ValNumeric = (double)IBVAdmin.InvokeIBODS_VsMethod(mLocalODS, utilities.GetMethodName("N"), new Object[] { Name, Index });
                    ValDate = (DateTime)IBVAdmin.InvokeIBODS_VsMethod(mLocalODS, utilities.GetMethodName("D"), new Object[] { Name, Index });
                    ValTime = (string)IBVAdmin.InvokeIBODS_VsMethod(mLocalODS, utilities.GetMethodName("T"), new Object[] { Name, Index });
                    ValBLOB = (Byte[])IBVAdmin.InvokeIBODS_VsMethod(mLocalODS, utilities.GetMethodName("B"), new Object[] { Name, Index });
                    ValLogical = (bool)IBVAdmin.InvokeIBODS_VsMethod(mLocalODS, utilities.GetMethodName("L"), new Object[] { Name, Index });
                }


                return ("");
            }
            catch (Exception exc)
            {
                if (exc.InnerException != null)
                {
                    return (exc.InnerException.Message);
                }
                else
                {
                    return (exc.Message);
                }
            }
        }

        public string[] Get_ODSCahngesArray(bool Global)
        {
            try
            {
                if (Global)
                {
                    return IBVAdmin.GetODSChanges(mGlobalODS);
                }
                else
                {
                    return IBVAdmin.GetODSChanges(mLocalODS);

                }
            }
            catch (Exception exc)
            {
                // On failure a one-element array holding the error message is returned in place of
                // the change list.
                if (exc.InnerException != null)
                {
                    return new String[1] { exc.InnerException.Message };
                }
                else
                {
                    return new String[1] { exc.Message };
                }

            }

        }

        public string MethodByName(string IFCFileFullPath, string IFCNameSpace, string MethodName, double FlowSequenceID, double StepSequenceID, double FlowID, bool Trans, bool Sync, bool ReturnSettings, Byte ErrorHandling, string ActiveString, Byte[] ActiveBLOB)
        {


            // Every enum type has one instance field, value__, that holds its underlying value.
            // Writing the byte into it on the object from IBFCreateInstance yields an
            // ErrorHandlingEnum carrying the caller's code, and the stored return action is
            // converted the same way.
            Object oEH = utilities.IBFCreateInstance(ErrorHandlingType, null);
            ErrorHandlingType.GetField("value__").SetValue(oEH, ErrorHandling);


            Object oReturnAction = utilities.IBFCreateInstance(ReturnActionType, null);
            ReturnActionType.GetField("value__").SetValue(oReturnAction, mReturnAction);

            Object[] oArgs = null;

            // Exact matches only. 2050000 builds 13 arguments, from the two sequence IDs through
            // the four containers, and 2050100 appends mEnvironment as a 14th; any other version
            // leaves oArgs null.
            switch (mVersion)
            {
                case (v2_5):
                    oArgs = new Object[] { FlowSequenceID, StepSequenceID, FlowID, Trans, Sync, ReturnSettings, oEH, ActiveString, ActiveBLOB, mFlowVars, mGlobalVars, mLocalODS, mGlobalODS };
                    break;

                case (v2_5sp1):
                    oArgs = new Object[] { FlowSequenceID, StepSequenceID, FlowID, Trans, Sync, ReturnSettings, oEH, ActiveString, ActiveBLOB, mFlowVars, mGlobalVars, mLocalODS, mGlobalODS, mEnvironment };
                    break;


            }



            Object oFlowContext = utilities.IBFCreateInstance(IBFCType, (oArgs));
            oArgs = null;

            // This seeding, the enum setup and the context creation all run outside the try, so a
            // failure in them, including a framework path never set, reaches the caller as an
            // exception rather than a returned message.
            IBFCType.GetProperty("UserString").SetValue(oFlowContext, mUserString, null);
            IBFCType.GetProperty("UserBLOB").SetValue(oFlowContext, mUserBLOB, null);
            IBFCType.GetProperty("UserCode").SetValue(oFlowContext, mUserStatusCode, null);
            IBFCType.GetProperty("UserXML").SetValue(oFlowContext, mUserXML, null);
            IBFCType.GetProperty("ReturnAction").SetValue(oFlowContext, oReturnAction, null);
            IBFCType.GetProperty("ErrorCode").SetValue(oFlowContext, mErrorCode, null);
            IBFCType.GetProperty("ErrorMessage").SetValue(oFlowContext, mErrorMessage, null);



            Assembly assmbly;
            Type clsType;
            string strResult = "";
            try
            {
                // IFCNameSpace is the full type name in the component assembly. MethodName must be
                // a public method that accepts the flow context, and the class needs a public
                // parameterless constructor.
                assmbly = Assembly.LoadFrom(IFCFileFullPath);
                if (utilities.IsTypeExist(assmbly, IFCNameSpace))
                {
                    clsType = assmbly.GetType(IFCNameSpace);
                }
                else
                {
                    strResult = ("Mismatched class name. Could not find the class: '" + IFCNameSpace + "'.");
                    return (strResult);
                }
                assmbly = null;

                if (!(utilities.IsMethodExist(clsType, MethodName)))
                {
                    strResult = ("Mismatched method name. Could not find the method: '" + MethodName + "'.");
                    return (strResult);
                }
                MethodInfo method;
                method = clsType.GetMethod(MethodName);
                Object oObject = Activator.CreateInstance(clsType);
                Object[] oArg = new Object[] { oFlowContext };
                method.Invoke(oObject, oArg);
                clsType = null;

            }
            catch (Exception exc)
            {
                // Exceptions thrown by the invoked method come wrapped in a
                // TargetInvocationException, so its inner message is the one returned.
                if (exc.InnerException != null)
                {
                    strResult = (exc.InnerException.Message);
                    return (strResult);
                }
                else
                {
                    strResult = (exc.Message);
                    return (strResult);
                }
            }

            // Values are copied back only after a successful call; on failure the previous user
            // and error values remain. Both start as "", and a null one reads back null.
            mUserString = (string)IBFCType.GetProperty("UserString").GetValue(oFlowContext, null);
            mUserBLOB = (Byte[])IBFCType.GetProperty("UserBLOB").GetValue(oFlowContext, null);
            mUserStatusCode = (double)IBFCType.GetProperty("UserCode").GetValue(oFlowContext, null);
            mUserXML = (Byte[])IBFCType.GetProperty("UserXML").GetValue(oFlowContext, null);
            mErrorCode = (double)IBFCType.GetProperty("ErrorCode").GetValue(oFlowContext, null);
            mErrorMessage = (string)IBFCType.GetProperty("ErrorMessage").GetValue(oFlowContext, null);
            // The ReturnAction property holds the enum object; it is cast here to the stored byte
            // that UserReturnAction exposes.
            mReturnAction = (Byte)IBFCType.GetProperty("ReturnAction").GetValue(oFlowContext, null);


            oFlowContext = null;
            return ("");
        }
        public string iBOLTFrameworkFilePath
        {
            get
            {
                return miBOLTFrameworkFilePath;
            }
            set
            {
                // This setter has no try, so a load or lookup failure throws to the caller after
                // the path is already stored. Each assignment replaces all four containers with
                // new instances, dropping variables and ODS entries added under the previous path.
                miBOLTFrameworkFilePath = value;
                Assembly asm;
                asm = Assembly.LoadFrom(miBOLTFrameworkFilePath);

                IBVAdmin = new IBVariablesAdmin(asm);

                mFlowVars = utilities.IBFCreateInstance(asm, "iBOLT.Framework.IBVariables", null);
                mGlobalVars = utilities.IBFCreateInstance(asm, "iBOLT.Framework.IBVariables", null);
                mLocalODS = utilities.IBFCreateInstance(asm, "iBOLT.Framework.IBODSVariables", null);
                mGlobalODS = utilities.IBFCreateInstance(asm, "iBOLT.Framework.IBODSVariables", null);

                IBFCType = utilities.IBFGetType(asm, "iBOLT.Framework.IBFlowContext");
                ErrorHandlingType = utilities.IBFGetType(asm, "iBOLT.Framework.ErrorHandlingEnum");
                ReturnActionType = utilities.IBFGetType(asm, "iBOLT.Framework.ReturnActionEnum");

                mVersion = utilities.GetVersion(asm.FullName);

                asm = null;
            }
        }

        public string UserString
        {
            get
            {
                return mUserString;
            }
            set
            {
                mUserString = value;
            }
        }

        public byte[] UserBLOB
        {
            get
            {
                return mUserBLOB;
            }
            set
            {
                mUserBLOB = value;
            }
        }

        public double UserStatusCode
        {
            get
            {
                return mUserStatusCode;
            }
            set
            {
                mUserStatusCode = value;
            }
        }

        public byte[] UserXML
        {
            get
            {
                return mUserXML;
            }
            set
            {
                mUserXML = value;
            }
        }

        /// <summary>
        /// Sent into the next MethodByName as the context's ReturnAction and replaced by the value
        /// the method leaves there.
        /// </summary>
        public byte UserReturnAction
        {
            get
            {
                return mReturnAction;
            }
            set
            {
                mReturnAction = value;
            }
        }

        public double ErrorCode
        {
            get
            {
                return mErrorCode;
            }
            set
            {
                mErrorCode = value;
            }
        }

        public string ErrorMessage
        {
            get
            {
                return mErrorMessage;
            }
            set
            {
                mErrorMessage = value;
            }
        }

    }
}
