/*
 * Names numeric identifiers for tool windows, toolbars, resource and service list actions, the
 * error list and flow editor entries as compile-time constants, so other code refers to names
 * instead of raw numbers. Being const, the values are copied into each use at compile time.
 */
#pragma warning disable 1591
namespace TorriMex.iBolt.Utility
{
    internal class iBPkgCmdIDList
    {
        /// <summary>
        /// These three are uint while the rest are int, so comparisons against the other group need
        /// matching types.
        /// </summary>
        public const uint cmdidMyTool = 0x0101;

        public const uint RcToolbar = 0x0106;

        public const uint ServToolbar = 0x0106;
     
        public const int cmdidResourcesWindow = 0x0221;
        public const int cmdidServicesWindow = 0x0223;
        public const int cmdidErrorsWindow = 0x0224;
        /// <summary>
        /// Resource list actions occupy 0x1061 to 0x1065 and service actions 0x1071 to 0x1074.
        /// </summary>
        public const int cmdidAddRc = 0x1061;
        public const int cmdidDelRc = 0x1062;
        public const int cmdidLoadResource = 0x1063;
        public const int cmdidSaveAsResource = 0x1064;
        public const int cmdidTest = 0x1065;

        public const int cmdidAddServices = 0x1071;
        public const int cmdidDelServices = 0x1072;
        public const int cmdidLoadServices = 0x1073;
        public const int cmdidSaveAsServices = 0x1074;

        public const int ErrorListToolBar = 0x0109;
        public const int cmdidErrorsFilter = 0x2006;
        public const int cmdidClearErrorList = 0x2007;
        
        #region Flow Editor
        public const int cmdidMMnu_Flow = 0x0111;
        public const int cmdidFlow_Variables = 0x2014;
        public const int cmdidFlow_Errors = 0x2015;
        public const int cmdidFlow_Properties = 0x2016;
        #endregion

        /// <summary>
        /// These sit inside the 0x2009 to 0x2016 band shared with the flow entries, so a new id
        /// there must avoid every value already used.
        /// </summary>
        public const int cmdidDemarcationArea = 0x2011;
        public const int cmdidInsert_Flow = 0x2010;
        public const int cmdidInsert_TextArea = 0x2012;

        public const int cmdidInsert_BusinessProcess = 0x2009;
       
    }
}
#pragma warning restore 1591
