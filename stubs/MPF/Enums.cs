// Stand-in for the Managed Package Framework for Projects (namespace Microsoft.VisualStudio.Project),
// which is not a served package; written from its callers in this tree.
using System;
using Microsoft.VisualStudio;

namespace Microsoft.VisualStudio.Project
{
    /// <summary>
    /// Command state a node reports from QueryStatusOnNode; the values are those of OLECMDF.
    /// </summary>
    [Flags]
    public enum QueryStatusResult
    {
        NOTSUPPORTED = 0,
        SUPPORTED = 1,
        ENABLED = 2,
        LATCHED = 4,
        NINCHED = 8,
        INVISIBLE = 16
    }

    /// <summary>
    /// What to do with a document window after a DocumentManager opened it.
    /// </summary>
    public enum WindowFrameShowAction
    {
        DontShow,
        Show,
        ShowNoActivate,
        Hide
    }

    /// <summary>
    /// Status a property page reports to its site; the values are those of PROPPAGESTATUS.
    /// </summary>
    [Flags]
    public enum PropPageStatus
    {
        Dirty = 0x1,
        Validate = 0x2,
        Clean = 0x4
    }

    /// <summary>
    /// Ids of node properties beyond __VSHPROPID (which are all negative).
    /// </summary>
    public enum NodePropertiesIDs
    {
        /// <summary>The object a node stands for (the mapper data iBMapperEditorFactory reads as 4097).</summary>
        PROPID_RelatedObject = 4097
    }

    /// <summary>
    /// OLE command results.
    /// </summary>
    public static class OleConstants
    {
        public const int OLECMDERR_E_NOTSUPPORTED = unchecked((int)0x80040100);
    }

    /// <summary>
    /// Command groups and shell context menus used by the project nodes.
    /// </summary>
    public static class VsMenus
    {
        public static readonly Guid guidStandardCommandSet97 = VSConstants.GUID_VSStandardCommandSet97;
        public static readonly Guid guidSHLMainMenu = new Guid(0xd309f791, 0x903f, 0x11d0, 0x9e, 0xfc, 0x00, 0xa0, 0xc9, 0x11, 0x00, 0x4f);
        public const int IDM_VS_CTXT_PROJNODE = 0x0402;
        public const int IDM_VS_CTXT_NOCOMMANDS = 0x041A;
        public const int IDM_VS_CTXT_ITEMNODE = 0x0430;
        public const int IDM_VS_CTXT_FOLDERNODE = 0x0431;
    }
}
