/*
 * Loads assemblies from file paths with Assembly.LoadFrom and answers questions about them by
 * reflection. It can list the types derived directly from the framework's flow component base and
 * read the framework's version. It also checks whether a type or method exists, creates framework
 * types and instances by name, and maps a one-letter data type code to a getter name. GetIFCsList
 * reports failures in its return value, while the other methods let exceptions reach the caller.
 */
using System;

namespace iBOLTInvoker
{
    public class Utilities : I_Utilities
    {
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        public static extern int MessageBox(int h, string m, string c, int type);


        internal void MsgBox(string msg)
        {
            // Owner handle 0 means no owner window. Type 1 is the Win32 MB_OKCANCEL style, so the
            // box shows OK and Cancel, and the button the user presses is ignored.
            MessageBox(0, msg, "Debug", 1);
        }
        #region Interface properties & metods

        /// <summary>
        /// Only a type's direct base is compared, so a class derived from a subclass of
        /// IBFlowComponent is not listed. Any failure, including a load or type-load error, yields
        /// a one-element array holding "Error!!!" followed by the message. Callers must therefore
        /// check that prefix, since a type name can also be a single entry.
        /// </summary>
        public string []GetIFCsList(string IFCFilePath, string iBOLTFrameworkFilePath)
        {
            string[] lvRet;
            try
            {
                System.Collections.ArrayList lvIFCList = new System.Collections.ArrayList();
                System.Reflection.Assembly lvIFCAssembly = System.Reflection.Assembly.LoadFrom(IFCFilePath);
                foreach (System.Type Tp in lvIFCAssembly.GetTypes())
                {
                    if (Tp.BaseType != null && Tp.BaseType.FullName == "iBOLT.Framework.IBFlowComponent")
                    {
                        lvIFCList.Add(Tp.FullName);
                    }
                }

                lvRet = new string[lvIFCList.Count];
                lvIFCList.CopyTo(lvRet);
                lvIFCList = null;

            }
            catch (Exception exp)
            {
                lvRet = new string[1];
                lvRet[0] = "Error!!!" + exp.Message;

            }
            
            return lvRet;
        }

        public int GetIBFVersion(string iBOLTFrameworkFilePath)
        {
            System.Reflection.Assembly lvIBFrameworkAssembly = System.Reflection.Assembly.LoadFrom(iBOLTFrameworkFilePath);

            // The assembly's full name carries the Version field that GetVersion parses.
            return GetVersion(lvIBFrameworkAssembly.FullName);
        }
        #endregion

        #region Overloaded Methods

        internal Type IBFGetType(string iBOLTFrameworkFilePath, string ObjectName)
        {
            // Each path overload calls LoadFrom again on every call instead of keeping the loaded
            // assembly.
            return IBFGetType(System.Reflection.Assembly.LoadFrom(iBOLTFrameworkFilePath), ObjectName);
        }

        internal Type IBFGetType(System.Reflection.Assembly iBOLTFrameworkAssembly, string ObjectName)
        {
            return iBOLTFrameworkAssembly.GetType(ObjectName);
        }

        /// <summary>
        /// TargetType and TargetInstance return the created type and instance to the caller.
        /// </summary>
        internal void IBFCreateTypeAndInstnace(string iBOLTFrameworkFilePath, string ObjectName, out Type TargetType, out object TargetInstance, object[] TargetInstanceArgs)
        {
            IBFCreateTypeAndInstnace(System.Reflection.Assembly.LoadFrom(iBOLTFrameworkFilePath), ObjectName, out TargetType, out TargetInstance, TargetInstanceArgs);
        }

        internal void IBFCreateTypeAndInstnace(System.Reflection.Assembly iBOLTFrameworkAssembly, string ObjectName, out Type TargetType, out object TargetInstance, object[] TargetInstanceArgs)
        {
            TargetType = iBOLTFrameworkAssembly.GetType(ObjectName);
            // If ObjectName is not found, TargetType is null and CreateInstance throws
            // ArgumentNullException, which leaves both out values unassigned for the caller.
            TargetInstance = Activator.CreateInstance(TargetType, TargetInstanceArgs);
        }

        internal object IBFCreateInstance(string FilePath, string ObjectName, object[] Argument)
        {
            return Activator.CreateInstance(IBFGetType(FilePath, ObjectName), Argument);
        }

        internal object IBFCreateInstance(System.Reflection.Assembly iBOLTFrameworkAssembly, string ObjectName, object[] Arguments)
        {
            return Activator.CreateInstance(IBFGetType(iBOLTFrameworkAssembly, ObjectName), Arguments);
        }

        internal object IBFCreateInstance(Type TypeInstance, object[] Arguments)
        {
            return Activator.CreateInstance(TypeInstance, Arguments);
        }
        #endregion

        #region Other methods
        internal bool IsTypeExist(System.Reflection.Assembly IFCAssembly, string TargetType)
        {
            bool lvRetVal = false;
            foreach (Type IFCType in IFCAssembly.GetTypes())
            {
                // The comparison is exact and case-sensitive against the full, namespace-qualified
                // name.
                if (IFCType.FullName == TargetType)
                {
                    lvRetVal = true;
                    break;
                }
            }
            return lvRetVal;

        }

        internal bool IsMethodExist(Type IFCType, string MethodName)
        {
            bool lvRetVal = false;
            // GetMethods with no flags returns only public methods. The match is by name alone, so
            // any overload counts.
            foreach (System.Reflection.MethodInfo InfoMethod in IFCType.GetMethods())
            {
                if (InfoMethod.Name == MethodName)
                {
                    lvRetVal = true;
                    break;
                }
            }
            return lvRetVal;

        }

        /// <summary>
        /// The code letter is matched in either case. Any other value, including null or an empty
        /// string, falls back to GetString.
        /// </summary>
        internal string GetMethodName(string iBOLTDataType)
        {
            string lvReturnValue = iBOLTDataType;
            switch (lvReturnValue)
            {
                case "A":
                case "a":
                    return "GetString";
                case "N":
                case "n":
                    return "GetNumeric";
                case "D":
                case "d":
                    return "GetDate";
                case "T":
                case "t":
                    return "GetTimeString";
                case "B":
                case "b":
                    return "GetBLOB";
                case "L":
                case "l":
                    return "GetLogical";
                default:
                    return "GetString";
            }
        }

        internal int GetVersion(string AssemblyFullName)
        { 
            AssemblyFullName = AssemblyFullName.Split(",".ToCharArray()).GetValue(1).ToString().Split("=".ToCharArray()).GetValue(1).ToString();
            int lvVer = 0;
            for (int i = 3; i >= 0; i--)
            {
                 lvVer = lvVer + Convert.ToInt32(AssemblyFullName.Split(".".ToCharArray()).GetValue(3 - i)) * (Convert.ToInt32(Math.Pow(10.0, (double)(i * 2))));
            }
            return lvVer;
        }

        #endregion
    }
}
