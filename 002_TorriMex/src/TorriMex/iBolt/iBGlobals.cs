/*
 * Keeps package-wide constants for the iBolt tooling: GUIDs in string and Guid form, layout
 * numbers, data file names, and a set of server paths held in static fields. SetWorkingDirectory
 * fills those paths from one server folder, and everything that reads them, including
 * SetContextStrip, depends on it having run first. SetContextStrip builds a new menu entry list
 * for a step type on each call, and reads iBGlobalFactory.isPasteON at that moment to decide
 * whether paste entries appear. getRefreshFieldName turns a property name and a RepositoryType
 * into a member of the matching field enum, or null when there is no mapping.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.Resources;

namespace TorriMex.iBolt
{
    /// <summary>
    /// The string fields are const, so they are fixed at compile time, while the Guid fields are
    /// static readonly and are parsed when the class is first used.
    /// </summary>
    public static class iBGuids
    {
        // Define the list of guids here.
        // You can create as many guids as you want in your package (commands sets, other tool windows...).
        // Be sure to update your .vsct file (ctc guids section).
        public const string guidPackageString = "11BDFEDA-201A-4051-82B1-73DB4760083F";
        public const string guidProjectFactoryString = "0923A81A-DF4D-40B2-8C31-E36CAF3F67B4";
        public const string guidProjectNodeString = "9B6576E0-4980-4AC4-A0E9-2F0E2749E133";
        public const string guidGeneralPropertyPageString = "5F9F1697-2E61-4c10-9AD2-94FA2A9BAAE8";
        public const string guidSamplePropertyPageString = "800DF92D-6DE5-48A9-8F7D-668CD3D976F0";
        public const string guidProjectFileItemString = "D7EDB436-6F5A-4EF4-9E3F-67C15C2FA301";
        public const string guidRepositoryEditorFactoryString = "77A580D3-640D-464B-B29E-114FD5B83C45";
        public const string guidFlowEditorFactoryString = "75C8438F-F4F3-4924-9301-596B4DE29C32";
        public const string guidMapperEditorFactoryString = "4AE43B71-0EBF-4C43-B831-C58E5978539B";
        public const string guidToolsWindowPaneString = "7ACA0C57-AE8C-487B-8F3F-8704C15DD12C";
        public const string guidResourceToolsWindowString = "9C748523-EC24-478C-8F1B-DB7442BD45F8";
        /// <summary>
        /// Each of these is parsed from the named string constant above it, so the text and Guid
        /// forms stay in step as long as only the constant is edited.
        /// </summary>
        public static readonly Guid guidFlowEditorFactory = new Guid(guidFlowEditorFactoryString);
        public static readonly Guid guidMapperEditorFactory = new Guid(guidMapperEditorFactoryString);
        public static readonly Guid guidRepositoryEditorFactory = new Guid(guidRepositoryEditorFactoryString);
        public static readonly Guid guidToolsWindowPane = new Guid(guidToolsWindowPaneString);
        /// <summary>
        /// The command-set GUID and BpNodeItemGuid exist only in Guid form, so code that needs
        /// their text has to call ToString; the braces in the BpNodeItemGuid literal are accepted
        /// by the Guid constructor.
        /// </summary>
        public static readonly Guid guidiBoltPackageCmdSet = new Guid("9156638f-0730-4e4b-93c3-096ffce831e5");
        public static readonly Guid guidResourceToolWindow = new Guid(guidResourceToolsWindowString);
        public static readonly Guid BpNodeItemGuid = new Guid("{BFDAB778-AD48-4931-A345-0F1DAADAB313}");
         
    }

    /// <summary>
    /// Mixes fixed values with mutable path state; the path fields are static, so one server folder
    /// is shared by the whole process at any time.
    /// </summary>
    public static class iBConstants
    {
        internal const int AAA_IMAGE = 0;
        internal const int BBB_IMAGE = 1;
        internal const int _FLevelH = 30;
        internal const int _FiconH = 35;
        internal const int _FiconW = 35;
        internal const int _FWBIcons = 50;
        /// <summary>
        /// These two are floats while the sizes above are ints, so arithmetic that mixes them is
        /// done in float.
        /// </summary>
        internal const float _FLeftConst = 20.0f;
        internal const float _FiconFontSize = 10.0f;
        /// <summary>
        /// These are bare file names with no folder part.
        /// </summary>
        internal const String FUNC_DESC_FILENAME = "FunctionDescription.xml";
        internal const String RESOURCE_TYPES_FILENAME = "resource_types.xml";
        internal const String SErvice_TYPES_FILENAME = "service_types.xml";

        /// <summary>
        /// Held as text rather than as a type reference, so the compiler does not check it against
        /// a real class when that class is renamed or moved.
        /// </summary>
        internal const String FlowDataProviderName = "TorriMex.iBolt.DataProviders.FlowListDataProvider";

        //For Paths
        private static String serverRootPath;
        private static String serverIconsPath;
        private static String ifcDefinitionPath;
        private static String repositoryFolder;
        private static String serverMagicINI;

        /// <summary>
        /// This method should be called every time a new MagicXpi instance is set as the active server.
        /// </summary>
        public static void SetWorkingDirectory(String iBoltServerPath)
        {
            // The trailing backslash is needed because SetContextStrip appends "icons\\..."
            // straight onto this value; for example, "C:\\Srv" becomes "C:\\Srv\\" and the icon
            // URI becomes "C:\\Srv\\icons\\TestRzi.png", while an input that already ends in a
            // backslash leaves two backslashes.
            iBoltRootPath = iBoltServerPath + "\\";
            iBoltIconsPath = iBUtility.PathCombine(iBoltRootPath, "icons\\");
            IFCDefinitionPath = iBUtility.PathCombine(iBoltRootPath, "IFCDefinition.npg");
            // Unlike the others, this value does not depend on the argument and is the same for
            // every server folder.
            RepositoryFolder = @"Repositories\";
            iBoltMagicINI = iBUtility.PathCombine(iBoltRootPath, "Magic.ini");

        }

        /// <summary>
        /// Each property only wraps its backing field, and its setter is internal, so code in this
        /// assembly can overwrite a single path after SetWorkingDirectory; the last write wins.
        /// </summary>
        internal static String iBoltRootPath
        {
            set { serverRootPath = value; }
            get { return serverRootPath; }
        }
        internal static String iBoltIconsPath
        {
            set { serverIconsPath = value; }
            get { return serverIconsPath; }
        }
        internal static String IFCDefinitionPath
        {
            set { ifcDefinitionPath = value; }
            get { return ifcDefinitionPath; }
        }
        internal static String RepositoryFolder
        {
            set { repositoryFolder = value; }
            get { return repositoryFolder; }
        }
        internal static String iBoltMagicINI
        {
            set { serverMagicINI = value; }
            get { return serverMagicINI; }
        }

        /// <summary>
        /// Matches stepType exactly and case-sensitively; "Repository", "Resources", any other text
        /// and null all fall through to an empty list instead of throwing.
        /// </summary>
        public static List<iBMenuEntry> SetContextStrip(String stepType)
        {

            // A new list is built on every call, so callers may change it freely and each call
            // reflects the current paste flag.
            List<iBMenuEntry> menulist = new List<iBMenuEntry>();
            List<String> toDisable = new List<String>();

            iBMenuEntry ent;

            switch (stepType)
            {
                case "Step":
                    // Every icon URI is built from iBoltRootPath, not iBoltIconsPath; if the root
                    // is still null, the concatenation yields the relative URI
                    // "icons\\TestRzi.png", which RelativeOrAbsolute accepts.
                    ent = new iBMenuEntry(iBResource.Cut, null, new Uri(iBoltRootPath + "icons\\TestRzi.png", UriKind.RelativeOrAbsolute));
                    menulist.Add(ent);
                    ent = new iBMenuEntry(iBResource.CutBranch, null, new Uri(iBoltRootPath + "icons\\TestRzi.png", UriKind.RelativeOrAbsolute));
                    menulist.Add(ent);
                    ent = new iBMenuEntry(iBResource.Copy, null, new Uri(iBoltRootPath + "icons\\TestRzi.png", UriKind.RelativeOrAbsolute));
                    menulist.Add(ent);
                    ent = new iBMenuEntry(iBResource.CopyBranch, null, new Uri(iBoltRootPath + "icons\\TestRzi.png", UriKind.RelativeOrAbsolute));
                    menulist.Add(ent);
                    // With paste off, a Step menu has 17 entries; with paste on, an "SPR" entry
                    // and Paste are inserted after the four cut and copy entries, giving 19.
                    if (iBGlobalFactory.isPasteON)
                    {
                        // "SPR" entries are created with null second and third arguments, so they
                        // carry no icon, and they sit between groups of commands.
                        ent = new iBMenuEntry("SPR", null, null);
                        menulist.Add(ent);
                        ent = new iBMenuEntry(iBResource.Paste, null, new Uri(iBoltRootPath + "icons\\TestRzi.png", UriKind.RelativeOrAbsolute));
                        menulist.Add(ent);
                    }
                    // List order is menu order, so moving an Add call moves the entry in the menu.
                    ent = new iBMenuEntry("SPR", null, null);
                    menulist.Add(ent);
                    ent = new iBMenuEntry(iBResource.Delete, null, new Uri(iBoltRootPath + "icons\\TestRzi.png", UriKind.RelativeOrAbsolute));
                    menulist.Add(ent);
                    ent = new iBMenuEntry("SPR", null, null);
                    menulist.Add(ent);
                    ent = new iBMenuEntry(iBResource.Condition, null, new Uri(iBoltRootPath + "icons\\TestRzi.png", UriKind.RelativeOrAbsolute));
                    menulist.Add(ent);
                    ent = new iBMenuEntry("SPR", null, null);
                    menulist.Add(ent);
                    ent = new iBMenuEntry(iBResource.GoTo, null, new Uri(iBoltRootPath + "icons\\TestRzi.png", UriKind.RelativeOrAbsolute));
                    menulist.Add(ent);
                    ent = new iBMenuEntry("SPR", null, null);
                    menulist.Add(ent);
                    ent = new iBMenuEntry(iBResource.Checker, null, new Uri(iBoltRootPath + "icons\\TestRzi.png", UriKind.RelativeOrAbsolute));
                    menulist.Add(ent);
                    ent = new iBMenuEntry(iBResource.Export, null, new Uri(iBoltRootPath + "icons\\TestRzi.png", UriKind.RelativeOrAbsolute));
                    menulist.Add(ent);
                    ent = new iBMenuEntry(iBResource.Import, null, new Uri(iBoltRootPath + "icons\\TestRzi.png", UriKind.RelativeOrAbsolute));
                    menulist.Add(ent);
                    ent = new iBMenuEntry("SPR", null, null);
                    menulist.Add(ent);
                    ent = new iBMenuEntry(iBResource.Configuration, null, new Uri(iBoltRootPath + "icons\\TestRzi.png", UriKind.RelativeOrAbsolute));
                    menulist.Add(ent);
                    ent = new iBMenuEntry(iBResource.Properties, null, new Uri(iBoltRootPath + "icons\\TestRzi.png", UriKind.RelativeOrAbsolute));
                    menulist.Add(ent);
                    break;
                // GoTo gets 8 entries: Delete, Condition, Checker, then Configuration and
                // Properties, with "SPR" entries between the groups.
                case "GoTo":
                    ent = new iBMenuEntry(iBResource.Delete, null, new Uri(iBoltRootPath + "icons\\TestRzi.png", UriKind.RelativeOrAbsolute));
                    menulist.Add(ent);
                    ent = new iBMenuEntry("SPR", null, null);
                    menulist.Add(ent);
                    ent = new iBMenuEntry(iBResource.Condition, null, new Uri(iBoltRootPath + "icons\\TestRzi.png", UriKind.RelativeOrAbsolute));
                    menulist.Add(ent);
                    ent = new iBMenuEntry("SPR", null, null);
                    menulist.Add(ent);
                    ent = new iBMenuEntry(iBResource.Checker, null, new Uri(iBoltRootPath + "icons\\TestRzi.png", UriKind.RelativeOrAbsolute));
                    menulist.Add(ent);
                    ent = new iBMenuEntry("SPR", null, null);
                    menulist.Add(ent);
                    ent = new iBMenuEntry(iBResource.Configuration, null, new Uri(iBoltRootPath + "icons\\TestRzi.png", UriKind.RelativeOrAbsolute));
                    menulist.Add(ent);
                    ent = new iBMenuEntry(iBResource.Properties, null, new Uri(iBoltRootPath + "icons\\TestRzi.png", UriKind.RelativeOrAbsolute));
                    menulist.Add(ent);
                    break;
                // Trigger gets 6 entries: Delete, Checker, then Configuration and Properties, with
                // "SPR" entries between them.
                case "Trigger":
                    ent = new iBMenuEntry(iBResource.Delete, null, new Uri(iBoltRootPath + "icons\\TestRzi.png", UriKind.RelativeOrAbsolute));
                    menulist.Add(ent);
                    ent = new iBMenuEntry("SPR", null, null);
                    menulist.Add(ent);
                    ent = new iBMenuEntry(iBResource.Checker, null, new Uri(iBoltRootPath + "icons\\TestRzi.png", UriKind.RelativeOrAbsolute));
                    menulist.Add(ent);
                    ent = new iBMenuEntry("SPR", null, null);
                    menulist.Add(ent);
                    ent = new iBMenuEntry(iBResource.Configuration, null, new Uri(iBoltRootPath + "icons\\TestRzi.png", UriKind.RelativeOrAbsolute));
                    menulist.Add(ent);
                    ent = new iBMenuEntry(iBResource.Properties, null, new Uri(iBoltRootPath + "icons\\TestRzi.png", UriKind.RelativeOrAbsolute));
                    menulist.Add(ent);
                    break;
                // Flow gets only Import, or Paste2Root, "SPR" and Import (3 entries) when paste is
                // on.
                case "Flow":
                    if (iBGlobalFactory.isPasteON)
                    {
                        ent = new iBMenuEntry(iBResource.Paste2Root, null, new Uri(iBoltRootPath + "icons\\TestRzi.png", UriKind.RelativeOrAbsolute));
                        menulist.Add(ent);
                        ent = new iBMenuEntry("SPR", null, null);
                        menulist.Add(ent);
                    }
                    ent = new iBMenuEntry(iBResource.Import, null, new Uri(iBoltRootPath + "icons\\TestRzi.png", UriKind.RelativeOrAbsolute));
                    menulist.Add(ent);

                    break;
                case "Repository":
                   
                    break;
                case "Resources":
                    break;


                default:
                    break;
            }

            return menulist;
        }
  
        /// <summary>
        /// Lowercases propName first, so "DataType" and "datatype" both match; a null propName
        /// throws at ToLower before any mapping is tried. The result is returned as a boxed Enum,
        /// so callers must check for null and cast to the enum type that matches RepEnum.
        /// </summary>
        public static Enum getRefreshFieldName(String propName, RepositoryType RepEnum) 
        {
            String name = propName.ToLower();
            Enum val;
            // The three variable repository types share one mapping to VariableFields.
            switch (RepEnum)
            {
                case RepositoryType.ContextVariable:
                case RepositoryType.GlobalVariable:
                case RepositoryType.FlowVariables:
                    switch (name)
                    {
                        case "name":
                            val = VariableFields.name;
                            break;
                        case "type":
                            val = VariableFields.type;
                            break;
                        case "udstype":
                            val = VariableFields.udstype;
                            break;
                        case "datatype":
                            val = VariableFields.datatype;
                            break;
                        default:
                            val = null;
                            break;
                    }
                    break;
                case RepositoryType.UDS:
                    switch (name)
                    {
                        case "name":
                            val = UDSFields.name;
                            break;
                        case "datatype":
                            val = UDSFields.datatype;
                            break;
                        // This is the only case where the incoming name, "iskey", differs from the
                        // member it maps to, UDSFields.index, so a search by name will not link
                        // the two.
                        case "iskey":
                            val = UDSFields.index;
                            break;
                        default:
                            val = null;
                            break;
                    }
                    break;
                // ODS, PSS and Converter recognise only "name"; any other property yields null.
                case RepositoryType.ODS:
                    switch (name)
                    {
                        case "name":
                            val = ODSFields.name;
                            break;
                        default:
                            val = null;
                            break;
                    }
                    break;
                case RepositoryType.PSS:
                    switch (name)
                    {
                        case "name":
                            val = PSSFields.name;
                            break;
                        default:
                            val = null;
                            break;
                    }
                    break;
                case RepositoryType.Converter:
                    switch (name)
                    {
                        case "name":
                            val = CNVFields.name;
                            break;
                        default:
                            val = null;
                            break;
                    }
                    break;
                // XML data types map both "name" and "datatype", like UDS but without a key field.
                case RepositoryType.XMLDataType:
                    switch (name)
                    {
                        case "name":
                            val = XMLDataTypeFields.name;
                            break;
                        case "datatype":
                            val = XMLDataTypeFields.datatype;
                            break;
                        default:
                            val = null;
                            break;
                    }
                    break;
                // Any RepositoryType without a case here yields null whatever the property name.
                default:
                    val = null;
                    break;
            }
            return val;
        }

    }


}
