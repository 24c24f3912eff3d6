/*
 * Builds, registers and inspects variables of a framework assembly that is loaded at run time,
 * working only through reflection. The constructor looks up six framework types by full name once.
 * Every other method uses those cached Type objects to create variable objects and pass them to a
 * caller-supplied target collection through its non-public add methods. The remaining methods call
 * members by name or list the entries the framework marks as changed. The class holds no state
 * besides the cached types, so one instance can serve any number of target collections.
 */
using System;

namespace iBOLTInvoker
{
    #region Variables Admin
    internal class IBVariablesAdmin
    {
        /// <summary>
        /// Assembly.GetType returns null for a name it cannot find, so a missing framework type
        /// only shows up when a method first uses the matching field.
        /// </summary>
        private Type IBVType;
        private Type IBVsType;
        private Type IBODS_VType;
        private Type IBODS_IType;
        private Type IBODS_VsType;
        private Type IBTime;

        public IBVariablesAdmin(System.Reflection.Assembly iBOLTFrameworkAssembly)
        { 
            IBVType = iBOLTFrameworkAssembly.GetType("iBOLT.Framework.IBVariable");
            IBVsType = iBOLTFrameworkAssembly.GetType("iBOLT.Framework.IBVariables");
            IBTime = iBOLTFrameworkAssembly.GetType("iBOLT.Framework.IBTime");

            IBODS_VType = iBOLTFrameworkAssembly.GetType("iBOLT.Framework.IBODSVariable");
            IBODS_IType = iBOLTFrameworkAssembly.GetType("iBOLT.Framework.IBODS");
            IBODS_VsType = iBOLTFrameworkAssembly.GetType("iBOLT.Framework.IBODSVariables");
        }

        #region Variable Methods
        /// <summary>
        /// Target must be an IBVariables instance, because the non-public AddVar is looked up on
        /// IBVsType and invoked on Target.
        /// </summary>
        internal void AddVar(object Target, string VarName, object VarVal, string MagicVarType)
        {
            object lvVar = null;
            //Create an instance of IBVariable, with a null value when none is given
            if (VarVal != null)
            {
                // The IBVariable constructor overload is picked by the runtime type of VarVal; if
                // no constructor accepts that type, CreateInstance throws MissingMethodException.
                lvVar = Activator.CreateInstance(this.IBVType, new object[] { VarVal });
            }
            else
            {
                // A null argument array selects the parameterless constructor. MagicVarType is
                // then passed to setNullType so the empty variable still carries a type. If the
                // framework has no setNullType, the variable is added without one.
                lvVar = Activator.CreateInstance(this.IBVType, null);
                System.Reflection.MethodInfo lvMI = lvVar.GetType().GetMethod("setNullType");
                if (lvMI != null)
                {
                    lvMI.Invoke(lvVar, new object[] { MagicVarType });                    
                }
            }

            //Call the AddVar Method with the new variable
            IBVsType.InvokeMember("AddVar",
                                System.Reflection.BindingFlags.NonPublic |
                                System.Reflection.BindingFlags.InvokeMethod |
                                System.Reflection.BindingFlags.Instance,
                                null, Target, new object[] { VarName, lvVar });

            lvVar = null;
        }

        /// <summary>
        /// This overload exists so that a DateTime reaches IBVariable's DateTime constructor
        /// directly rather than going through the object overload.
        /// </summary>
        internal void AddVar(object Target, string VarName, System.DateTime DateVal)
        {
            object lvVar = Activator.CreateInstance(this.IBVType, new object[] { DateVal });

            //Call the AddVar Method with the new variable
            IBVsType.InvokeMember("AddVar",
                                System.Reflection.BindingFlags.NonPublic |
                                System.Reflection.BindingFlags.InvokeMethod |
                                System.Reflection.BindingFlags.Instance,
                                null, Target, new object[] { VarName, lvVar });

            lvVar = null;
        }


        /// <summary>
        /// The three byte parts first build an IBTime, and that IBTime is what the IBVariable
        /// wraps. For example, 13, 5, 0 becomes IBTime(13, 5, 0).
        /// </summary>
        internal void AddVar(object Target, string VarName, byte Hours, byte Minutes, byte Seconds)
        {
            object lvTimeVar = Activator.CreateInstance(IBTime, new object[] { Hours, Minutes, Seconds });
            object lvVar = Activator.CreateInstance(this.IBVType, new object[] { lvTimeVar });
            lvTimeVar = null;

            //Call the AddVar Method with the new variable
            IBVsType.InvokeMember("AddVar",
                                System.Reflection.BindingFlags.NonPublic |
                                System.Reflection.BindingFlags.InvokeMethod |
                                System.Reflection.BindingFlags.Instance,
                                null, Target, new object[] { VarName, lvVar });

            lvVar = null;
        }

        internal object InvokeIBVsMethod(object Target, string MethodName, object[] args)
        {
            // The method is resolved by name and by the runtime types of args. The result comes
            // back boxed, or as null for a void method.
            return IBVsType.InvokeMember(MethodName, System.Reflection.BindingFlags.InvokeMethod, null, Target, args); 
        }

        /// <summary>
        /// The result lists every variable in Target whose isChanged is true, in the order Names
        /// returns them. Each entry is the name, an opening bracket and the result of the
        /// variable's GetType method, with no closing bracket. For example, a changed variable
        /// Total whose GetType yields X gives "Total[X".
        /// </summary>
        internal string[] GetChanges(object Target)
        {
            System.Collections.ArrayList lvChangeList = new System.Collections.ArrayList();

            object lvVar = null;
            // Names must return a collection of strings, because each element is cast to string by
            // the foreach.
            foreach (string lvVarName in (System.Collections.ICollection)IBVsType.GetMethod("Names").Invoke(Target, null))
            {
                lvVar = this.IBVsType.GetMethod("GetVar").Invoke(Target, new object[] { lvVarName });
                if ((bool)this.IBVType.GetProperty("isChanged").GetValue(lvVar, null))
                {
                    lvChangeList.Add("" + lvVarName + '[' 
                        + (this.IBVType.GetMethod("GetType").Invoke(lvVar, null)));
                }
            }
            lvVar = null;
            string[] lvRet;
            lvRet = new string[lvChangeList.Count];
            lvChangeList.CopyTo(lvRet);
            lvChangeList = null;
            return lvRet;
        }
        #endregion

        #region ODS Methods
        /// <summary>
        /// All six values are always set, whichever one the caller means to use, and the time is
        /// built from its three byte parts. If Target already holds a store named VarName, the
        /// variable joins that store under Index. Otherwise a new IBODS store is created, the
        /// variable is added to it, and the store is then registered on Target under VarName.
        /// </summary>
        internal void AddVar(object Target, string VarName, int Index, string ValString, double ValNumeric
            , DateTime ValDate, byte TimesHours, byte TimesMinutes, byte TimesSeconds, byte[] ValBLOB, bool ValLogical)
        {
            //Create variable's Time Value
            object lvVarTime = System.Activator.CreateInstance(IBTime, new object[] { TimesHours, TimesMinutes, TimesSeconds });

            //Create variable
            object lvVar = System.Activator.CreateInstance(IBODS_VType);

            //Set Values
            IBODS_VType.GetProperty("ValString").SetValue(lvVar, ValString, null);
            IBODS_VType.GetProperty("ValNumeric").SetValue(lvVar, ValNumeric, null);
            IBODS_VType.GetProperty("ValDate").SetValue(lvVar, ValDate, null);
            IBODS_VType.GetProperty("ValTime").SetValue(lvVar, lvVarTime, null);
            IBODS_VType.GetProperty("ValBLOB").SetValue(lvVar, ValBLOB, null);
            IBODS_VType.GetProperty("ValLogical").SetValue(lvVar, ValLogical, null);
            // The name and index reach the variable only through this non-public call, after all
            // public values have been set.
            IBODS_VType.InvokeMember("SetInternalValues",
                               System.Reflection.BindingFlags.NonPublic |
                               System.Reflection.BindingFlags.InvokeMethod |
                               System.Reflection.BindingFlags.Instance,
                               null, lvVar, new object[] {VarName, Index});
            lvVarTime = null;

            object lvTargetODS;

            // The isExist check decides between extending an existing store and creating a new
            // one. Its result must be a bool, or the cast throws.
            if ((bool)InvokeIBODS_VsMethod(Target, "isExist", new object[] { VarName }))
            {
                // get_Item is the compiled accessor of the collection's indexer, called here by
                // name.
                lvTargetODS = IBODS_VsType.InvokeMember("get_Item",
                                System.Reflection.BindingFlags.InvokeMethod,
                                null, Target, new object[] { VarName });

                IBODS_IType.InvokeMember("AddODSVariable",
                                System.Reflection.BindingFlags.NonPublic |
                                System.Reflection.BindingFlags.InvokeMethod |
                                System.Reflection.BindingFlags.Instance,
                                null, lvTargetODS, new object[] { VarName, Index , lvVar });


                lvTargetODS = null;
                return;
            }
            //Create new ODS
            lvTargetODS = System.Activator.CreateInstance(IBODS_IType);

            //--------------------Execute Command---------------------

            IBODS_IType.InvokeMember("AddODSVariable",
                                System.Reflection.BindingFlags.NonPublic |
                                System.Reflection.BindingFlags.InvokeMethod |
                                System.Reflection.BindingFlags.Instance,
                                null, lvTargetODS, new object[] { VarName, Index , lvVar });

            // The new store is registered only after it holds its first variable, so Target never
            // receives an empty store from this method.
            IBODS_VsType.InvokeMember("AddODSVariables",
                                System.Reflection.BindingFlags.NonPublic |
                                System.Reflection.BindingFlags.InvokeMethod |
                                System.Reflection.BindingFlags.Instance,
                                null, Target, new object[] { VarName, lvTargetODS });

            //--------------------------------------------------------
            lvTargetODS = null;
        }

        internal object InvokeIBODS_VsMethod(object Target, string MethodName, object[] args)
        {
            return IBODS_VsType.InvokeMember(MethodName, System.Reflection.BindingFlags.InvokeMethod, null, Target, args); 
        }

        /// <summary>
        /// Lists changed entries as "Name[index", walking each store's own entries, since its
        /// indexes need not run from 1 to Count.
        /// </summary>
        internal string[] GetODSChanges(object Target)
        {
            System.Collections.ArrayList lvChangeList = new System.Collections.ArrayList();

            object lvODSs = null;
            object lvVar = null;
            foreach (string lvODSName in (System.Collections.ICollection)IBODS_VsType.GetMethod("Names").Invoke(Target, null))
            {
                lvODSs = this.IBODS_VsType.GetMethod("get_Item").Invoke(Target, new object[] { lvODSName });
                // The store's enumerator is used as an IDictionaryEnumerator, so each entry is a
                // key/value pair. The Key is written into the result and the Value is the
                // variable. For example, a changed entry at key 3 in store Orders gives
                // "Orders[3".
                System.Collections.IDictionaryEnumerator lvEntries = (System.Collections.IDictionaryEnumerator)IBODS_IType.GetMethod("GetEnumerator").Invoke(lvODSs, null);
                while (lvEntries.MoveNext())
                {
                    lvVar = lvEntries.Value;
                    if ((bool)this.IBODS_VType.GetProperty("isChanged").GetValue(lvVar, null))
                    {
                        lvChangeList.Add("" + lvODSName + '['+ lvEntries.Key + "");
                    }
                    lvVar = null;
                }
                lvODSs = null;
            }
            string[] lvRet;
            lvRet = new string[lvChangeList.Count];
            lvChangeList.CopyTo(lvRet);
            lvChangeList = null;
            return lvRet;
        }
        #endregion
    }
    #endregion
}
