/*
 * Serves the studio's texts from one embedded resource table. The ResourceManager is created on
 * first use and then kept in a static field. Every named property, and
 * iBResourceConstants.GetString, sends its key through that same ResourceManager. Each lookup uses
 * the static Culture value at the moment of the call. Setting Culture therefore changes every
 * later read in both classes, and nothing is cached per property.
 */
using System.Globalization;
using System.Resources;

namespace TorriMex.iBolt.Resources
{
    /// <summary>
    /// The studio's texts (iBResource.resx), one property per key that the code reads by name,
    /// as a designer-generated resource class has. The iBLoc* attributes and
    /// iBResourceConstants read the other keys through ResourceManager.
    /// </summary>
    public class iBResource
    {
        /// <summary>
        /// Null until the ResourceManager getter first runs. After that one instance serves every
        /// lookup for the life of the process.
        /// </summary>
        private static ResourceManager resourceMan;
        /// <summary>
        /// Null by default. A null culture makes ResourceManager use the calling thread's current
        /// UI culture, so the texts follow the UI language unless Culture is set.
        /// </summary>
        private static CultureInfo resourceCulture;

        /// <summary>
        /// Internal, so code outside this assembly cannot create an instance. Every member is
        /// static, so callers never need one.
        /// </summary>
        internal iBResource()
        {
        }

        /// <summary>
        /// The single lookup point that every property and iBResourceConstants goes through.
        /// Reading it is what creates the manager, so no separate initialisation call is needed
        /// before a text is read.
        /// </summary>
        public static ResourceManager ResourceManager
        {
            get
            {
                // The null check runs on every read, but construction happens only the first time.
                // Later reads return the stored instance.
                if (resourceMan == null)
                {
                    // The base name must match the embedded resource's manifest name: the
                    // namespace, folder and file name without the culture or .resources suffix. If
                    // that resource is not in the assembly, the first GetString call throws
                    // MissingManifestResourceException.
                    resourceMan = new ResourceManager("TorriMex.iBolt.Resources.iBResource", typeof(iBResource).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// The culture of the texts; null means the current UI culture.
        /// </summary>
        public static CultureInfo Culture
        {
            // Returns the stored value, not the effective one: null here means the thread's UI
            // culture is in use.
            get { return resourceCulture; }
            // Changes only which culture later lookups pass to GetString. It does not alter the
            // thread's culture or reload anything, and texts already read keep their old language.
            set { resourceCulture = value; }
        }

        /// <summary>
        /// Each property calls GetString on every read, so a change to Culture shows up on the next
        /// read. With Culture set to fr-FR, the key is tried in fr-FR, then fr, then the neutral
        /// resources. If no level has the key, the property returns null.
        /// </summary>
        public static string Abort { get { return ResourceManager.GetString("Abort", resourceCulture); } }
        public static string AddButton { get { return ResourceManager.GetString("AddButton", resourceCulture); } }
        public static string Always { get { return ResourceManager.GetString("Always", resourceCulture); } }
        public static string Application { get { return ResourceManager.GetString("Application", resourceCulture); } }
        /// <summary>
        /// Read with GetString, so this entry must be stored as a string resource. A non-string
        /// object under this key makes the getter throw InvalidOperationException rather than
        /// return it.
        /// </summary>
        public static string ApplicationGIF { get { return ResourceManager.GetString("ApplicationGIF", resourceCulture); } }
        public static string Attribute { get { return ResourceManager.GetString("Attribute", resourceCulture); } }
        public static string Checker { get { return ResourceManager.GetString("Checker", resourceCulture); } }
        public static string Code { get { return ResourceManager.GetString("Code", resourceCulture); } }
        /// <summary>
        /// The numbered error keys are separate entries. Each property reads exactly its own key,
        /// so the number in the name is part of the key.
        /// </summary>
        public static string CompFlowErr1 { get { return ResourceManager.GetString("CompFlowErr1", resourceCulture); } }
        public static string CompFlowErr2 { get { return ResourceManager.GetString("CompFlowErr2", resourceCulture); } }
        public static string CompFlowErr3 { get { return ResourceManager.GetString("CompFlowErr3", resourceCulture); } }
        public static string Component { get { return ResourceManager.GetString("Component", resourceCulture); } }
        public static string Components { get { return ResourceManager.GetString("Components", resourceCulture); } }
        public static string Condition { get { return ResourceManager.GetString("Condition", resourceCulture); } }
        public static string Configuration { get { return ResourceManager.GetString("Configuration", resourceCulture); } }
        /// <summary>
        /// The ConfirmDelete keys are looked up one per kind of item. Each is an independent entry
        /// with its own translation.
        /// </summary>
        public static string ConfirmDeleteApplication { get { return ResourceManager.GetString("ConfirmDeleteApplication", resourceCulture); } }
        public static string ConfirmDeleteDataConverter { get { return ResourceManager.GetString("ConfirmDeleteDataConverter", resourceCulture); } }
        public static string ConfirmDeleteDefaultDataFormat { get { return ResourceManager.GetString("ConfirmDeleteDefaultDataFormat", resourceCulture); } }
        public static string ConfirmDeleteError { get { return ResourceManager.GetString("ConfirmDeleteError", resourceCulture); } }
        public static string ConfirmDeleteODS { get { return ResourceManager.GetString("ConfirmDeleteODS", resourceCulture); } }
        public static string ConfirmDeleteOperation { get { return ResourceManager.GetString("ConfirmDeleteOperation", resourceCulture); } }
        public static string ConfirmDeletePSSTopic { get { return ResourceManager.GetString("ConfirmDeletePSSTopic", resourceCulture); } }
        public static string ConfirmDeleteUDS { get { return ResourceManager.GetString("ConfirmDeleteUDS", resourceCulture); } }
        public static string ConfirmDeleteUser { get { return ResourceManager.GetString("ConfirmDeleteUser", resourceCulture); } }
        public static string ConvertTable { get { return ResourceManager.GetString("ConvertTable", resourceCulture); } }
        public static string Copy { get { return ResourceManager.GetString("Copy", resourceCulture); } }
        public static string CopyBranch { get { return ResourceManager.GetString("CopyBranch", resourceCulture); } }
        public static string Cut { get { return ResourceManager.GetString("Cut", resourceCulture); } }
        public static string CutBranch { get { return ResourceManager.GetString("CutBranch", resourceCulture); } }
        public static string DataType { get { return ResourceManager.GetString("DataType", resourceCulture); } }
        public static string DefaultInterface { get { return ResourceManager.GetString("DefaultInterface", resourceCulture); } }
        public static string DefaultValue { get { return ResourceManager.GetString("DefaultValue", resourceCulture); } }
        public static string Delete { get { return ResourceManager.GetString("Delete", resourceCulture); } }
        public static string DeleteButton { get { return ResourceManager.GetString("DeleteButton", resourceCulture); } }
        public static string Delimiter { get { return ResourceManager.GetString("Delimiter", resourceCulture); } }
        public static string Description { get { return ResourceManager.GetString("Description", resourceCulture); } }
        public static string DynamicTable { get { return ResourceManager.GetString("DynamicTable", resourceCulture); } }
        public static string ErrorNo { get { return ResourceManager.GetString("ErrorNo", resourceCulture); } }
        public static string Export { get { return ResourceManager.GetString("Export", resourceCulture); } }
        public static string ExpressionAssistorTitle { get { return ResourceManager.GetString("ExpressionAssistorTitle", resourceCulture); } }
        public static string FileName { get { return ResourceManager.GetString("FileName", resourceCulture); } }
        public static string Format { get { return ResourceManager.GetString("Format", resourceCulture); } }
        public static string GoTo { get { return ResourceManager.GetString("GoTo", resourceCulture); } }
        public static string GoToImageName { get { return ResourceManager.GetString("GoToImageName", resourceCulture); } }
        public static string GoToProcText { get { return ResourceManager.GetString("GoToProcText", resourceCulture); } }
        public static string Groups { get { return ResourceManager.GetString("Groups", resourceCulture); } }
        public static string ID { get { return ResourceManager.GetString("ID", resourceCulture); } }
        public static string IconFile { get { return ResourceManager.GetString("IconFile", resourceCulture); } }
        public static string Import { get { return ResourceManager.GetString("Import", resourceCulture); } }
        public static string Index { get { return ResourceManager.GetString("Index", resourceCulture); } }
        public static string Internal { get { return ResourceManager.GetString("Internal", resourceCulture); } }
        public static string LDAP { get { return ResourceManager.GetString("LDAP", resourceCulture); } }
        public static string Length { get { return ResourceManager.GetString("Length", resourceCulture); } }
        public static string LoadResourcesWindowTitle { get { return ResourceManager.GetString("LoadResourcesWindowTitle", resourceCulture); } }
        public static string Location { get { return ResourceManager.GetString("Location", resourceCulture); } }
        public static string Monthly { get { return ResourceManager.GetString("Monthly", resourceCulture); } }
        public static string MoveProcessText { get { return ResourceManager.GetString("MoveProcessText", resourceCulture); } }
        /// <summary>
        /// Property names such as Name, Type and Description hide nothing in this class, because it
        /// declares no members of its own with those names. Each one simply returns the text under
        /// the key of the same name.
        /// </summary>
        public static string Name { get { return ResourceManager.GetString("Name", resourceCulture); } }
        public static string NewDataFormat { get { return ResourceManager.GetString("NewDataFormat", resourceCulture); } }
        public static string No { get { return ResourceManager.GetString("No", resourceCulture); } }
        public static string None { get { return ResourceManager.GetString("None", resourceCulture); } }
        public static string ODS1 { get { return ResourceManager.GetString("ODS1", resourceCulture); } }
        public static string PSSTopic { get { return ResourceManager.GetString("PSSTopic", resourceCulture); } }
        public static string Paste { get { return ResourceManager.GetString("Paste", resourceCulture); } }
        public static string Paste2Root { get { return ResourceManager.GetString("Paste2Root", resourceCulture); } }
        /// <summary>
        /// Only the keys the code reads by name get a property here. Any other key in the table is
        /// still reachable through iBResourceConstants.GetString or ResourceManager directly.
        /// </summary>
        public static string PasteStepErr1 { get { return ResourceManager.GetString("PasteStepErr1", resourceCulture); } }
        public static string PasteStepErr2 { get { return ResourceManager.GetString("PasteStepErr2", resourceCulture); } }
        public static string PasteStepErr5 { get { return ResourceManager.GetString("PasteStepErr5", resourceCulture); } }
        public static string PasteStepErr6 { get { return ResourceManager.GetString("PasteStepErr6", resourceCulture); } }
        public static string PasteStepErr7 { get { return ResourceManager.GetString("PasteStepErr7", resourceCulture); } }
        public static string ProjectProperties { get { return ResourceManager.GetString("ProjectProperties", resourceCulture); } }
        public static string Properties { get { return ResourceManager.GetString("Properties", resourceCulture); } }
        public static string Remarks { get { return ResourceManager.GetString("Remarks", resourceCulture); } }
        public static string Repository { get { return ResourceManager.GetString("Repository", resourceCulture); } }
        public static string ResourceType { get { return ResourceManager.GetString("ResourceType", resourceCulture); } }
        public static string Restart { get { return ResourceManager.GetString("Restart", resourceCulture); } }
        public static string Right { get { return ResourceManager.GetString("Right", resourceCulture); } }
        public static string Rights { get { return ResourceManager.GetString("Rights", resourceCulture); } }
        public static string SavePoint { get { return ResourceManager.GetString("SavePoint", resourceCulture); } }
        public static string Scope { get { return ResourceManager.GetString("Scope", resourceCulture); } }
        public static string Server { get { return ResourceManager.GetString("Server", resourceCulture); } }
        public static string StepProperties { get { return ResourceManager.GetString("StepProperties", resourceCulture); } }
        public static string SynchronizationAbility { get { return ResourceManager.GetString("SynchronizationAbility", resourceCulture); } }
        public static string TopicName { get { return ResourceManager.GetString("TopicName", resourceCulture); } }
        public static string TwoPhaseProcessing { get { return ResourceManager.GetString("TwoPhaseProcessing", resourceCulture); } }
        public static string Type { get { return ResourceManager.GetString("Type", resourceCulture); } }
        /// <summary>
        /// UDSItemDefaultName is read fresh each time, so a name taken from it follows the current
        /// Culture at the moment it is read.
        /// </summary>
        public static string UDSItemDefaultName { get { return ResourceManager.GetString("UDSItemDefaultName", resourceCulture); } }
        public static string User { get { return ResourceManager.GetString("User", resourceCulture); } }
        public static string UserID { get { return ResourceManager.GetString("UserID", resourceCulture); } }
        public static string UserName { get { return ResourceManager.GetString("UserName", resourceCulture); } }
        public static string Weekly { get { return ResourceManager.GetString("Weekly", resourceCulture); } }
        /// <summary>
        /// Adding a text means adding the key to the resource table. A property is needed only when
        /// code is to read it by name; otherwise GetString with the key is enough.
        /// </summary>
        public static string Yes { get { return ResourceManager.GetString("Yes", resourceCulture); } }
    }

    /// <summary>
    /// Resource texts looked up by a key given at run time, such as a screen title.
    /// </summary>
    public static class iBResourceConstants
    {
        /// <summary>
        /// The text of key, or the key itself when iBResource has no such entry.
        /// </summary>
        public static string GetString(string key)
        {
            // Uses the same manager and Culture as the named properties, so both give the same
            // text for a key. When no culture level holds the key, GetString returns null and the
            // key itself is returned. For example, GetString("Yes") yields the Yes text, while
            // GetString("NoSuchKey") yields "NoSuchKey". A null key makes
            // ResourceManager.GetString throw ArgumentNullException instead of falling back.
            return iBResource.ResourceManager.GetString(key, iBResource.Culture) ?? key;
        }
    }
}
