/*
 * Declares the public contracts of the invoker. I_IFCContext runs a named method of a flow
 * component and moves variables, ODS entries, user results and error details between caller and
 * framework. I_IFCDefinition exposes a component's descriptive settings after Call_Definition.
 * I_IFCConfig carries configuration input and variable declarations. I_Utilities lists components
 * in an assembly and reads the framework version.
 */
using System;
namespace iBOLTInvoker
{
    #region I_IFCContext

    public interface I_IFCContext
    {
        string MethodByName(string IFCFileFullPath, string IFCNameSpace, string MethodName, double FlowSequenceID, double StepSequenceID, double FlowID, bool Trans, bool Sync, bool ReturnSettings, byte ErrorHandling, string ActiveString, byte[] ActiveBLOB);

        string iBOLTFrameworkFilePath { get; set; }
        string SetEnvironment(string[] EnvironmentArray);
        double UserStatusCode { get; set; }
        string UserString { get; set; }
        byte[] UserBLOB { get; set; }
        byte[] UserXML { get; set; }
        byte UserReturnAction { get; set; }
        double ErrorCode { get; set; }
        string ErrorMessage {get; set; }
        

        string Add_VarNull(string VarName, bool Global, string MagicVarType);
        string Add_Var(string VarName, bool Global, Object VarVal, string MagicVarType);
        string Add_VarDate(string VarName, bool Global, System.DateTime VarVal);
        string Add_VarTime(string VarName, bool Global, byte Hours, byte Minutes, byte Seconds);
        /// <summary>
        /// VarVal is passed by reference so the value read can be returned alongside the string
        /// result.
        /// </summary>
        string Get_Var(string VarName, bool Global, string iBOLTDataType, ref object VarVal);
        /// <summary>
        /// This overload has no type code and returns the value as a byte array.
        /// </summary>
        string Get_Var(string VarName, bool Global, ref Byte[] VarVal);
        string[] Get_VarsCahngesArray(bool Global);
        string Add_ODS(bool Global, string Name, int Index, string ValString, double ValNumeric, DateTime ValDate, Byte TimesHours, Byte TimesMinutes, Byte TimesSeconds, Byte[] ValBLOB, bool ValLogical);
        /// <summary>
        /// Time goes in through Add_ODS as three byte parts but comes back here as a single string.
        /// </summary>
        string Get_ODS(bool Global, string Name, int Index, ref string ValString, ref double ValNumeric, ref DateTime ValDate, ref string ValTime, ref Byte[] ValBLOB, ref bool ValLogical);
        string[] Get_ODSCahngesArray(bool Global);
        
    }
    #endregion

    #region I_IFCDefinition
    public interface I_IFCDefinition
    {
        string Call_Definition(string IFCFileFullPath, string IFCNameSpace, string iBOLTFrameworkFilePath);

        string IFCName { get; }
        string IFCDescription { get; }
        string IFCIcon { get; }
        string IFCGroup { get; }
        byte IFCSynchronization { get; }
        byte IFCTransaction { get; }
    }
    #endregion

    #region I_IFCConfig
    public interface I_IFCConfig
    {
        string Call_Cofig(string IFCFileFullPath, string IFCNameSpace);

        /// <summary>
        /// These members are set-only, so a configuration object receives them but never reports
        /// them back.
        /// </summary>
        bool IsTrigger { set; }
        int FlowID { set; }
        string iBOLTFrameworkFilePath { set; }

        string ActiveString { get; set; }
        byte[] ActiveBLOB { get; set; }

        string SetEnvironment(string[] EnvironmentArray);
        string AddVar(bool Global, string Name, string Type);
    }

	#endregion

    #region I_Utilities
    public interface I_Utilities
    {
        string[] GetIFCsList(string IFCFilePath, string iBOLTFrameworkFilePath);
        /// <summary>
        /// Utilities implements this by packing the four version parts into one int, with two
        /// decimal digits for each part.
        /// </summary>
        int GetIBFVersion(string iBOLTFrameworkFilePath);
    }

    #endregion
}
