using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Text.Operations;
using System.ComponentModel.Design;


namespace iBoltParser
{
    /// <summary>
    /// This class defines constants which contain common information between the parser project and the editor project
    /// </summary>
    public static class Commons
    {
        //Dictionary keys
        public const string EXPECTED_RESULT_KEY = "ExpectedResultKey";
        public const string RETURNED_RESULT_KEY = "ReturnedResultKey";


        //dictionaries
        public const string FUNCTION_LIST = "FunctionList";
        public const string VARIABLE_LIST = "VariableList";
        public const string CONTEXT_LIST = "ContextList";
        /// <summary>
        /// Only the string value acts as the key, and it differs from the constant's name
        /// ("GlobalList").
        /// </summary>
        public const string GLOBALS_LIST = "GlobalList";
        public const string ENVVARIABLE_LIST = "EnvVariable";
        public const string ODS_LIST = "OdsList";
        public const string SOURCES_SLIST = "SourcesList";

        //Path for Function Description File
        public const string FUNCDESCFILEPATHKEY = "FuncDescFilePathKey";
        /// <summary>
        /// This is a file name, not a dictionary key like the constant above it.
        /// </summary>
        public const string FUNCDESCFILENAME = "FunctionDescription.xml";
        public const string ICONSFOLDER = "iconsFolderKey";
    }

    /// <summary>
    /// Indicates the right list item at given index for the SignatureHelp
    /// </summary>
    public enum ExpectedCell
    {
        /// <summary>
        /// Neither Input Parameter nor Operator
        /// </summary>
        None = 0,
        /// <summary>
        /// Used for the Index of Input Param
        /// </summary>
        Value = 1,
        /// <summary>
        /// Used for the Index of Operator
        /// </summary>
        Operator = 2,
    }

    /// <summary>
    /// The Repository of Magic Script language used for syntax coloration
    /// </summary>
    public enum Repository
    {
        /// <summary>
        /// The values are explicit and have gaps. Renumbering any member changes the integer seen
        /// by code that stores them or passes them as ints.
        /// </summary>
        ODS = 4,
        UDS = 5,
        Converter = 6,
        ContextVariable = 10,
        GlobalVariable = 11,
        PSS = 13,
        FlowVariables = 14,
    }

    /// <summary>
    /// Different possible qualifications used in magic script language
    /// </summary>
    public enum MagicLanguageTokens
    {
        /// <summary>
        /// Members are numbered implicitly from zero, so inserting or reordering one shifts every
        /// value after it.
        /// </summary>
        Error,
        Number,
        Function,
        Token,
        String,
        Variable,
        BooleanToken,
        iBoltObject,
    }

    /// <summary>
    /// Delegate which defines the signature of the method used to get the objects
    /// </summary>
    public delegate string[] GetObjData(string objNameGUID, int byIndication, int repositoryType, int convertType, bool isBatchProcess);
    public interface IGetObjData
    {
        /// <summary>
        /// If several handlers subscribe, raising this event returns only the last handler's string
        /// array; the earlier results are discarded.
        /// </summary>
        event GetObjData OnRequestObjData;
    }

}
