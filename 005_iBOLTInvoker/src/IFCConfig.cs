/*
 * Runs a component's Config method through reflection and keeps the two values it produces.
 * Setting iBOLTFrameworkFilePath has to come first: it loads the framework assembly, resolves the
 * configuration type, reads the version number and, for exactly 2050100, creates the flow and
 * global variable containers that AddVar fills. Call_Cofig builds a configuration object from the
 * flow ID and trigger flag, plus the environment and both containers on 2050100. It seeds the
 * object with ActiveString and ActiveBLOB, invokes Config on a new instance of the component class
 * and copies both values back. The string-returning methods return "" on success or on a skipped
 * call, and an error message for the failures they catch.
 */
using System;
using System.Reflection;
namespace iBOLTInvoker
{
    public class IFCConfig : I_IFCConfig
    {

        /// <summary>
        /// Compared with the number the helper derives from the framework assembly's full name;
        /// these two exact values are the only ones Call_Cofig builds arguments for.
        /// </summary>
        private const int v2_5 = 2050000;
        private const int v2_5sp1 = 2050100;
        private string miBOLTFrameworkFilePath;
        /// <summary>
        /// Static, as is mFlowID, so one value is shared by every IFCConfig instance: setting
        /// IsTrigger or FlowID on one instance changes what the next Call_Cofig of any instance
        /// passes.
        /// </summary>
        private static bool mIsTrigger;
        private static int mFlowID;

        /// <summary>
        /// Seeded into the configuration object before Config runs and replaced from it afterwards,
        /// so callers set it beforehand and read the result after the call.
        /// </summary>
        private string mActiveString = "";
        private byte[] mActiveBLOB;
        private string[] mEnvironment;
        private int mVersion;

        /// <summary>
        /// Stays null unless the framework version is exactly 2050100, as do the two variable
        /// containers created from it.
        /// </summary>
        private Type mConfigVarsType;
        private object mFlowVars;
        private object mGlobalVars;

        private Type IBCCType;

        Utilities utilities = new Utilities();

        public string AddVar(bool Global, string Name, string Type)
        {
            string strResult;
            // Below version 2050100 nothing is added, yet the call still reports success with an
            // empty string.
            if (mVersion >= v2_5sp1)
            {
                try
                {
                    if (Global)
                    {
                        // AddVar is a non-public instance method on the container, hence NonPublic
                        // and Instance in the flags; Global picks the global container, otherwise
                        // the flow container.
                        mConfigVarsType.InvokeMember("AddVar", (BindingFlags.Default | BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic), null, mGlobalVars, new Object[] { Name, Type });
                    }
                    else
                    {
                        mConfigVarsType.InvokeMember("AddVar", (BindingFlags.Default | BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic), null, mFlowVars, new Object[] { Name, Type });
                    }
                    strResult = ("");
                }
                catch (Exception exc)
                {
                    // InvokeMember wraps an exception thrown inside AddVar in a
                    // TargetInvocationException, so the inner message is the one that names the
                    // real failure.
                    if (exc.InnerException != null)
                    {
                        strResult = (exc.InnerException.Message);
                    }
                    else
                    {
                        strResult = (exc.Message);
                    }
                }

            }
            else
            {
                return "";
            }
            return strResult;
        }

        public string SetEnvironment(string[] EnvironmentArray)
        {
            if (mVersion >= v2_5sp1)
            {
                try
                {
                    // Only the array reference is kept; it reaches the configuration object at the
                    // next Call_Cofig on version 2050100.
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
        public string Call_Cofig(string IFCFileFullPath, string IFCNameSpace)
        {

            Object[] oArgs = null;

            // Only exact matches build arguments: 2050000 gets two (flow ID, trigger flag), and
            // 2050100 gets five, with the environment and both containers appended. Any other
            // version hands a null oArgs to IBFCreateInstance.
            switch (mVersion)
            {
                case (v2_5):
                    oArgs = new Object[] { mFlowID, mIsTrigger };
                    break;

                case (v2_5sp1):
                    oArgs = new Object[] { mFlowID, mIsTrigger, mEnvironment, mFlowVars, mGlobalVars };
                    break;


            }

            // This setup runs outside the try, so a failure here, such as IBCCType still being
            // null because no framework path was set, reaches the caller as an exception instead
            // of a returned message.
            Object oConfigObj = utilities.IBFCreateInstance(IBCCType, oArgs);
            oArgs = null;

            IBCCType.GetProperty("ActiveString").SetValue(oConfigObj, mActiveString, null);
            IBCCType.GetProperty("ActiveBLOB").SetValue(oConfigObj, mActiveBLOB, null);

            Assembly assmbly;
            Type clsType;
            string strResult = "";
            try
            {
                // IFCNameSpace must be the full type name inside the component assembly. The class
                // needs a public parameterless constructor and a public Config method that accepts
                // the configuration object.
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

                if (!(utilities.IsMethodExist(clsType, "Config")))
                {
                    strResult = ("Mismatched method name. Could not find the method: 'Config'.");
                    return (strResult);
                }
                MethodInfo method;
                method = clsType.GetMethod("Config");
                Object oObject = Activator.CreateInstance(clsType);
                Object[] oArg = new Object[] { oConfigObj };
                method.Invoke(oObject, oArg);
                clsType = null;

            }
            catch (Exception exc)
            {
                // Exceptions thrown by Config arrive wrapped in a TargetInvocationException, so
                // the inner message is preferred.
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

            // Values are read back only after a successful call; on any failure the stored active
            // string and BLOB stay as they were. ActiveString starts as "", so a Config that
            // leaves it unset reads back ""; a null one reads back null.
            mActiveString = (string)IBCCType.GetProperty("ActiveString").GetValue(oConfigObj, null);
            mActiveBLOB = (byte[])IBCCType.GetProperty("ActiveBLOB").GetValue(oConfigObj, null);


            oConfigObj = null;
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
                try
                {
                    miBOLTFrameworkFilePath = value;
                    Assembly asm;
                    // A failure here is shown in a message box rather than thrown. The path is
                    // already stored, and any fields set before the failure keep their new values
                    // while the rest keep their old ones.
                    asm = Assembly.LoadFrom(miBOLTFrameworkFilePath);

                    IBCCType = utilities.IBFGetType(asm, "iBOLT.Framework.IBComponentConfig");

                    mVersion = utilities.GetVersion(asm.FullName);

                    // Exact comparison, so only 2050100 gets containers. Setting the path again
                    // replaces them with new instances and drops variables added earlier.
                    if (mVersion == v2_5sp1)
                    {
                        mConfigVarsType = utilities.IBFGetType(asm, "iBOLT.Framework.IBConfigVariables");
                        mFlowVars = utilities.IBFCreateInstance(mConfigVarsType, null);
                        mGlobalVars = utilities.IBFCreateInstance(mConfigVarsType, null);
                    }

                    asm = null;
                }
                catch (Exception exc)
                {
                    utilities.MsgBox(exc.Message);
                }

            }
        }

        public Boolean IsTrigger
        {
            set
            {
                mIsTrigger = value;
            }
        }

        public int FlowID
        {
            set
            {
                mFlowID = value;
            }
        }

        public string ActiveString
        {
            get
            {
                return mActiveString;
            }
            set
            {
                mActiveString = value;
            }
        }

        public Byte[] ActiveBLOB
        {
            get
            {
                return mActiveBLOB;
            }
            set
            {
                mActiveBLOB = value;
            }
        }

    }
}
