/*
 * Runs a component's Definition method through reflection and caches the six descriptive values it
 * fills in. Call_Definition checks that the framework assembly has the definition type and creates
 * an instance of it. It then locates the component class and its Definition method, invokes it
 * with that instance, and reads back name, description, icon, group, sync and transaction values.
 * It returns "" on success or a message for a caught failure, and the read-only properties then
 * expose the cached values.
 */
using System;
using System.Reflection;

namespace iBOLTInvoker
{
    public class IFCDefinition : I_IFCDefinition
    {

        private string mIFCName;
        private string mIFCDescription;
        private string mIFCIcon;
        private string mIFCGroup;
        private Byte mIFCSynchronization;
        private Byte mIFCTransaction;
        public string Call_Definition(string IFCFileFullPath, string IFCNameSpace, string iBOLTFrameworkFilePath)
        {
            Utilities utilities = new Utilities();
            Type IBCDType;
            Object oDefinition;

            // The framework check and instance creation run outside the try, so a failure to load
            // the framework assembly reaches the caller as an exception.
            if (utilities.IsTypeExist(Assembly.LoadFrom(iBOLTFrameworkFilePath), "iBOLT.Framework.IBComponentDefinition"))
            {
                IBCDType = utilities.IBFGetType(iBOLTFrameworkFilePath, "iBOLT.Framework.IBComponentDefinition");
                oDefinition = utilities.IBFCreateInstance(IBCDType, null);
            }
            else
            {
                return "Mismatched class name. Could not find the class: 'iBOLT.Framework.IBComponentDefinition'.";
            }


            Assembly assmbly;
            Type clsType;
            string strResult = "";
            try
            {
                // The component class needs a public parameterless constructor and a public
                // Definition method that accepts the definition object.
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

                if (!(utilities.IsMethodExist(clsType, "Definition")))
                {
                    strResult = ("Mismatched method name. Could not find the method: 'Definition'.");
                    return (strResult);
                }
                MethodInfo method;
                method = clsType.GetMethod("Definition");
                Object oObject = Activator.CreateInstance(clsType);
                Object[] oArg = new Object[] { oDefinition };
                method.Invoke(oObject, oArg);
                clsType = null;

            }
            catch (Exception exc)
            {
                // Only the outer message is kept, so for an exception thrown inside Definition
                // this is the TargetInvocationException text rather than the component's own.
                strResult = (exc.Message);
                return (strResult);
            }

            // The read-back is outside the try: a null Name, Description, Icon or Group makes
            // ToString throw to the caller, and Sync and Trans must hold byte values for the
            // casts. After any early return the fields keep their earlier values.
            mIFCName = IBCDType.GetProperty("Name").GetValue(oDefinition, null).ToString();
            mIFCDescription = IBCDType.GetProperty("Description").GetValue(oDefinition, null).ToString();
            mIFCIcon = IBCDType.GetProperty("Icon").GetValue(oDefinition, null).ToString();
            mIFCGroup = IBCDType.GetProperty("Group").GetValue(oDefinition, null).ToString();
            mIFCSynchronization = (Byte)IBCDType.GetProperty("Sync").GetValue(oDefinition, null);
            mIFCTransaction = (Byte)IBCDType.GetProperty("Trans").GetValue(oDefinition, null);

            oDefinition = null;
            return ("");

        }

        public string IFCName
        {
            get
            {
                return mIFCName;
            }
        }

        public string IFCDescription
        {
            get
            {
                return mIFCDescription;
            }
        }
        public string IFCIcon
        {
            get
            {
                return mIFCIcon;
            }
        }
        public string IFCGroup
        {
            get
            {
                return mIFCGroup;
            }
        }
        public byte IFCSynchronization
        {
            get
            {
                return mIFCSynchronization;
            }
        }
        public byte IFCTransaction
        {
            get
            {
                return mIFCTransaction;
            }
        }

    }
}
