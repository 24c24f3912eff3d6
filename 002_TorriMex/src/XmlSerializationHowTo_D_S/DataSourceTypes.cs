// Data source (D_S) copies of the export classes. Each carries an XML type name of its own (DS_...), since one
// XmlSerializer sees both namespaces through XmlSerializationHowTo.Application.DataSourceRepository.
namespace XmlSerializationHowTo_D_S
{
    using System.Xml.Serialization;

    /// <summary>
    /// Holds the list of data objects. The DataObjects array is written as a &lt;DataObjects&gt;
    /// wrapper with one &lt;DataObject&gt; child per entry. A null array writes no wrapper, and
    /// because IsNullable is false, null entries are skipped instead of being written with xsi:nil.
    /// Element names come from the property and XmlArrayItem names, so the DS_ type names change
    /// only the XML type names, not the shape of the document.
    /// </summary>
    [XmlType("DS_ApplicationDataSourceRepository")] public class ApplicationDataSourceRepository { [XmlArrayItem("DataObject", IsNullable = false)] public DataObjectType[] DataObjects { get; set; } }
    /// <summary>
    /// One column of a data object. Its id and name go out as attributes of the &lt;Column&gt;
    /// element and its property list as a child element. When id is marked as set, a written column
    /// looks like &lt;Column id="3"
    /// name="..."&gt;&lt;PropertyList&gt;...&lt;/PropertyList&gt;&lt;/Column&gt;.
    /// </summary>
    [XmlType("DS_ColumnType")] public class ColumnType
    {
        /// <summary>
        /// Written as a &lt;PropertyList&gt; child element. When the property is null the element
        /// is left out, and when the element is absent on read the property stays null.
        /// </summary>
        public PropertyListType PropertyList { get; set; }
        /// <summary>
        /// An int attribute has no null state, so idSpecified, not the value, decides whether it is
        /// written. Attribute text that is not an integer makes Deserialize throw.
        /// </summary>
        [XmlAttribute] public int id { get; set; }
        /// <summary>
        /// XmlSerializer's Specified companion for id; XmlIgnore keeps the flag itself out of the
        /// XML. While it is false, no id attribute is written even if id holds a value, so id = 5
        /// with idSpecified = false writes no id. On read, id="5" sets id to 5 and this flag to
        /// true, while a missing attribute leaves id at 0 and the flag false. Code that sets id
        /// must also set this flag, or the value is dropped on output.
        /// </summary>
        [XmlIgnore] public bool idSpecified { get; set; }
        /// <summary>
        /// A null name leaves the attribute out; any other string is written as name="...", with
        /// the writer escaping its characters.
        /// </summary>
        [XmlAttribute] public string name { get; set; }
    }
    /// <summary>
    /// One &lt;DataObject&gt; entry. PhysicalName, data_source, name and the Resident enum sit on
    /// the element itself. Every other property becomes a child element named after the property,
    /// carrying its value in a val attribute, such as &lt;Owner val="..."/&gt; or &lt;Cache
    /// val="D"/&gt;. A null child property writes no element, so only the parts that were set or
    /// read appear in the output.
    /// </summary>
    [XmlType("DS_DataObjectType")] public class DataObjectType
    {
        /// <summary>
        /// Written as &lt;Columns&gt; wrapping one &lt;Column&gt; per entry. A null array writes no
        /// &lt;Columns&gt; element, and null entries are skipped because IsNullable is false.
        /// </summary>
        [XmlArrayItem("Column", IsNullable = false)] public ColumnType[] Columns { get; set; }
        /// <summary>
        /// VAL_STRING_TYPE is shared by Encrypt, HasHint, CheckExistence, PositionIndex, Owner,
        /// RowLength, ColumnsLastIsn and MetaTreeRTIndex. The element name comes from each
        /// property, so all of them read and write the same &lt;Name val="..."/&gt; shape and keep
        /// their value as unparsed text.
        /// </summary>
        public VAL_STRING_TYPE Encrypt { get; set; }
        /// <summary>
        /// The wrapper holds a one-member enum, so any &lt;Cache&gt; written carries val="D". The
        /// only choice left to a caller is whether Cache is null, which writes no element, or not.
        /// </summary>
        public DataObjectTypeCache Cache { get; set; }
        /// <summary>
        /// Same wrapper pattern, but its enum's only member is U, so a non-null value always writes
        /// val="U".
        /// </summary>
        public DataObjectTypeIdentifyRowModifications IdentifyRowModifications { get; set; }
        public VAL_STRING_TYPE HasHint { get; set; }
        public DataObjectTypeCursor Cursor { get; set; }
        public VAL_STRING_TYPE CheckExistence { get; set; }
        /// <summary>
        /// ObjectType and Position below follow the same wrapper pattern, with T and D as their
        /// only members. On read, a val that names no member of the enum makes Deserialize throw
        /// rather than fall back to a default.
        /// </summary>
        public DataObjectTypeObjectType ObjectType { get; set; }
        public DataObjectTypePosition Position { get; set; }
        public VAL_STRING_TYPE PositionIndex { get; set; }
        public VAL_STRING_TYPE Owner { get; set; }
        public VAL_STRING_TYPE RowLength { get; set; }
        public VAL_STRING_TYPE ColumnsLastIsn { get; set; }
        public VAL_STRING_TYPE MetaTreeRTIndex { get; set; }
        /// <summary>
        /// An enum attribute has no Specified flag and cannot be null, so Resident is written on
        /// every DataObject. An unset value is the enum's default, N, its only member; on read, a
        /// missing Resident attribute leaves N in place.
        /// </summary>
        [XmlAttribute] public DataObjectTypeResident Resident { get; set; }
        /// <summary>
        /// PhysicalName, data_source and name are plain string attributes. Null leaves each one
        /// out, and the attribute names match these property names exactly, including case and the
        /// underscore.
        /// </summary>
        [XmlAttribute] public string PhysicalName { get; set; }
        [XmlAttribute] public string data_source { get; set; }
        [XmlAttribute] public string name { get; set; }
    }
    /// <summary>
    /// Each wrapper class in this group holds a single val attribute typed by the enum declared
    /// after it. The enum member name is the text written, so the XML reads val="D", not a number.
    /// </summary>
    [XmlType("DS_DataObjectTypeCache")] public class DataObjectTypeCache { [XmlAttribute] public DataObjectTypeCacheVal val { get; set; } }
    /// <summary>
    /// D is the only member, so its numeric value is 0, which is also the default val of a freshly
    /// created DataObjectTypeCache. A new Cache object therefore writes val="D" without any
    /// assignment.
    /// </summary>
    [XmlType("DS_DataObjectTypeCacheVal")] public enum DataObjectTypeCacheVal { D }
    [XmlType("DS_DataObjectTypeCursor")] public class DataObjectTypeCursor { [XmlAttribute] public DataObjectTypeCursorVal val { get; set; } }
    [XmlType("DS_DataObjectTypeCursorVal")] public enum DataObjectTypeCursorVal { D }
    [XmlType("DS_DataObjectTypeIdentifyRowModifications")] public class DataObjectTypeIdentifyRowModifications { [XmlAttribute] public DataObjectTypeIdentifyRowModificationsVal val { get; set; } }
    /// <summary>
    /// U is the only text the reader accepts for this val; anything else makes Deserialize throw.
    /// </summary>
    [XmlType("DS_DataObjectTypeIdentifyRowModificationsVal")] public enum DataObjectTypeIdentifyRowModificationsVal { U }
    [XmlType("DS_DataObjectTypeObjectType")] public class DataObjectTypeObjectType { [XmlAttribute] public DataObjectTypeObjectTypeVal val { get; set; } }
    /// <summary>
    /// T is the only accepted value, so a non-null ObjectType always round-trips as val="T".
    /// </summary>
    [XmlType("DS_DataObjectTypeObjectTypeVal")] public enum DataObjectTypeObjectTypeVal { T }
    [XmlType("DS_DataObjectTypePosition")] public class DataObjectTypePosition { [XmlAttribute] public DataObjectTypePositionVal val { get; set; } }
    /// <summary>
    /// D is the only member, so Position behaves like Cache: present means val="D", null means no
    /// element.
    /// </summary>
    [XmlType("DS_DataObjectTypePositionVal")] public enum DataObjectTypePositionVal { D }
    /// <summary>
    /// Used directly as an attribute type on DataObjectType rather than through a wrapper class, so
    /// it appears only as Resident="N" on the &lt;DataObject&gt; element and never as a child
    /// element.
    /// </summary>
    [XmlType("DS_DataObjectTypeResident")] public enum DataObjectTypeResident { N }
    /// <summary>
    /// Values are written by member name, for example attr_obj="FIELD_NUMERIC". Reading any other
    /// text, including a different letter case, throws. The numbers behind the members, FIELD_ALPHA
    /// = 0 through FIELD_UNICODE = 6 in declaration order, never reach the XML, so reordering the
    /// members changes those numbers but not what is written.
    /// </summary>
    [XmlType("DS_MODEL_TYPEAttr_obj")] public enum MODEL_TYPEAttr_obj { FIELD_ALPHA, FIELD_BLOB, FIELD_NUMERIC, FIELD_DATE, FIELD_LOGICAL, FIELD_TIME, FIELD_UNICODE }
    /// <summary>
    /// Wraps one string attribute named valUnicode rather than val. A null value writes an element
    /// with no attributes.
    /// </summary>
    [XmlType("DS_Picture")] public class Picture { [XmlAttribute] public string valUnicode { get; set; } }
    /// <summary>
    /// An int val paired with its Specified flag. With val = 2 and valSpecified = true the element
    /// carries val="2". With valSpecified false it is written with no attributes, and reading that
    /// element back gives val 0 and valSpecified false.
    /// </summary>
    [XmlType("DS_PropertyListTypeContent")] public class PropertyListTypeContent { [XmlAttribute] public int val { get; set; } [XmlIgnore] public bool valSpecified { get; set; } }
    /// <summary>
    /// The string wrappers from here to PropertyListType_Dec, plus PropertyListType_Negative, keep
    /// their value as text in val. No parsing or range check happens on read, and a null val writes
    /// no attribute.
    /// </summary>
    [XmlType("DS_PropertyListTypeDbColumnName")] public class PropertyListTypeDbColumnName { [XmlAttribute] public string val { get; set; } }
    [XmlType("DS_PropertyListTypeDefinition")] public class PropertyListTypeDefinition { [XmlAttribute] public string val { get; set; } }
    /// <summary>
    /// attr_obj is written, as an attribute named attr_obj, only while attr_objSpecified is true. A
    /// fresh instance has attr_obj = FIELD_ALPHA (the 0 member) with the flag false, so nothing is
    /// written until both are set. After reading attr_obj="FIELD_DATE", the flag is true.
    /// </summary>
    [XmlType("DS_PropertyListTypeModel")] public class PropertyListTypeModel { [XmlAttribute] public MODEL_TYPEAttr_obj attr_obj { get; set; } [XmlIgnore] public bool attr_objSpecified { get; set; } }
    [XmlType("DS_PropertyListTypeNullAllowed")] public class PropertyListTypeNullAllowed { [XmlAttribute] public string val { get; set; } }
    [XmlType("DS_PropertyListType_Dec")] public class PropertyListType_Dec { [XmlAttribute] public string val { get; set; } }
    /// <summary>
    /// Carries nine string attributes on one element. Each is written under its own property name
    /// with case kept, and each null property is left out, so an instance with only Name set writes
    /// a single attribute.
    /// </summary>
    [XmlType("DS_PropertyListType_FieldPhysical")] public class PropertyListType_FieldPhysical
    {
        /// <summary>
        /// allowed_null, context_cookies and database_definition are attribute names exactly as
        /// spelled here; renaming a property renames its attribute and stops existing XML from
        /// binding to it.
        /// </summary>
        [XmlAttribute] public string allowed_null { get; set; }
        [XmlAttribute] public string context_cookies { get; set; }
        [XmlAttribute] public string database_definition { get; set; }
        [XmlAttribute] public string translate { get; set; }
        [XmlAttribute] public string Name { get; set; }
        /// <summary>
        /// PIC_U is taken verbatim as the attribute name, so the XML must use the same upper-case
        /// spelling with the underscore.
        /// </summary>
        [XmlAttribute] public string PIC_U { get; set; }
        /// <summary>
        /// This Size is a string attribute and does not use the Size class declared below. Its text
        /// is kept as it stands, with no integer check, unlike Size.val.
        /// </summary>
        [XmlAttribute] public string Size { get; set; }
        [XmlAttribute] public string attribute { get; set; }
        [XmlAttribute] public string storage { get; set; }
    }
    [XmlType("DS_PropertyListType_Negative")] public class PropertyListType_Negative { [XmlAttribute] public string val { get; set; } }
    /// <summary>
    /// Same int-plus-Specified shape as PropertyListTypeContent. Reading val="12" gives val 12 and
    /// valSpecified true.
    /// </summary>
    [XmlType("DS_PropertyListType_Whole")] public class PropertyListType_Whole { [XmlAttribute] public int val { get; set; } [XmlIgnore] public bool valSpecified { get; set; } }
    /// <summary>
    /// Size carries its number in val, which is parsed as an int on read. Text that is not a
    /// number, or that lies outside Int32 range, makes Deserialize throw.
    /// </summary>
    [XmlType("DS_Size")] public class Size { [XmlAttribute] public int val { get; set; } [XmlIgnore] public bool valSpecified { get; set; } }
    /// <summary>
    /// StoredAs follows the same pattern. While valSpecified is false, a non-null StoredAs is still
    /// written, just as an element with no val attribute.
    /// </summary>
    [XmlType("DS_StoredAs")] public class StoredAs { [XmlAttribute] public int val { get; set; } [XmlIgnore] public bool valSpecified { get; set; } }
    /// <summary>
    /// Declared in this namespace, so code inside XmlSerializationHowTo_D_S that writes an
    /// unqualified Type gets this class rather than System.Type. Its val is a plain string.
    /// </summary>
    [XmlType("DS_Type")] public class Type { [XmlAttribute] public string val { get; set; } }
    /// <summary>
    /// Shared wrapper for the string-valued child elements of DataObjectType. A null val writes an
    /// element with no attributes, and reading such an element gives null again, so an unset value
    /// and a missing val look the same after a round trip.
    /// </summary>
    [XmlType("DS_VAL_STRING_TYPE")] public class VAL_STRING_TYPE { [XmlAttribute] public string val { get; set; } }
    /// <summary>
    /// The leading underscore is part of both the C# name and the XML type name DS__FieldStyle.
    /// Like Size, its int val is written only while valSpecified is true.
    /// </summary>
    [XmlType("DS__FieldStyle")] public class _FieldStyle { [XmlAttribute] public int val { get; set; } [XmlIgnore] public bool valSpecified { get; set; } }
    /// <summary>
    /// From here on, the classes have no members. XmlSerializer writes any of them as an empty
    /// element named after the property that holds it. On read, it drops every attribute and child
    /// it finds there, raising only the serializer's unknown-node events, so no content survives a
    /// round trip through these types.
    /// </summary>
    [XmlType("DS_AllowDrag")] public class AllowDrag { }
    [XmlType("DS_AllowDrop")] public class AllowDrop { }
    [XmlType("DS_AllowParking")] public class AllowParking { }
    [XmlType("DS_AllowedDirection")] public class AllowedDirection { }
    /// <summary>
    /// Like Type, this name takes precedence over System.Attribute for unqualified use in this
    /// namespace. It is an ordinary empty class, not an attribute class.
    /// </summary>
    [XmlType("DS_Attribute")] public class Attribute { }
    [XmlType("DS_AveragePalette")] public class AveragePalette { }
    [XmlType("DS_Border")] public class Border { }
    [XmlType("DS_BorderStyle")] public class BorderStyle { }
    [XmlType("DS_Browser")] public class Browser { }
    [XmlType("DS_BrowserTable")] public class BrowserTable { }
    [XmlType("DS_ContextMenu")] public class ContextMenu { }
    [XmlType("DS_ContextVariables")] public class ContextVariables { }
    [XmlType("DS_DefaultImageFile")] public class DefaultImageFile { }
    [XmlType("DS_DisplayField")] public class DisplayField { }
    [XmlType("DS_DisplayList")] public class DisplayList { }
    [XmlType("DS_FieldRanges")] public class FieldRanges { }
    [XmlType("DS_FormName")] public class FormName { }
    [XmlType("DS_FormUnits")] public class FormUnits { }
    [XmlType("DS_Format")] public class Format { }
    [XmlType("DS_GridX")] public class GridX { }
    [XmlType("DS_GridY")] public class GridY { }
    [XmlType("DS_GuiDisplay")] public class GuiDisplay { }
    [XmlType("DS_GuiDisplayTable")] public class GuiDisplayTable { }
    [XmlType("DS_GuiOutput")] public class GuiOutput { }
    [XmlType("DS_GuiOutputTable")] public class GuiOutputTable { }
    [XmlType("DS_Height")] public class Height { }
    [XmlType("DS_HelpPrompt")] public class HelpPrompt { }
    [XmlType("DS_HelpScreen")] public class HelpScreen { }
    [XmlType("DS_HorizontalAlignment")] public class HorizontalAlignment { }
    [XmlType("DS_HorizontalFactor")] public class HorizontalFactor { }
    [XmlType("DS_HoveringColor")] public class HoveringColor { }
    [XmlType("DS_ImageStyle")] public class ImageStyle { }
    /// <summary>
    /// Index, and Range further down, share their names with types in imported namespaces. Inside
    /// this namespace, the unqualified names mean these empty classes.
    /// </summary>
    [XmlType("DS_Index")] public class Index { }
    [XmlType("DS_ItemsList")] public class ItemsList { }
    [XmlType("DS_Left")] public class Left { }
    [XmlType("DS_LinkedField")] public class LinkedField { }
    [XmlType("DS_Modifiable")] public class Modifiable { }
    [XmlType("DS_ModifyInQuery")] public class ModifyInQuery { }
    [XmlType("DS_MultilineWordwrapScroll")] public class MultilineWordwrapScroll { }
    [XmlType("DS_MustInput")] public class MustInput { }
    [XmlType("DS_ObjectName")] public class ObjectName { }
    [XmlType("DS_Placement")] public class Placement { }
    [XmlType("DS_PropertyListTypeActivexDefault")] public class PropertyListTypeActivexDefault { }
    [XmlType("DS_PropertyListTypeAllowCRInData")] public class PropertyListTypeAllowCRInData { }
    /// <summary>
    /// PropertyListTypeAllowColumnReorder and PropertyListType_AllowColumnReorder are separate
    /// types. Their XML type names also differ by the underscore, so both can reach one serializer
    /// without a clash, and the same holds for pairs such as Color and _Color or Font and _Font.
    /// </summary>
    [XmlType("DS_PropertyListTypeAllowColumnReorder")] public class PropertyListTypeAllowColumnReorder { }
    [XmlType("DS_PropertyListTypeAllowColumnResize")] public class PropertyListTypeAllowColumnResize { }
    [XmlType("DS_PropertyListTypeAlternatingBgColor")] public class PropertyListTypeAlternatingBgColor { }
    [XmlType("DS_PropertyListTypeArea")] public class PropertyListTypeArea { }
    [XmlType("DS_PropertyListTypeArguments")] public class PropertyListTypeArguments { }
    [XmlType("DS_PropertyListTypeAutoExpand")] public class PropertyListTypeAutoExpand { }
    [XmlType("DS_PropertyListTypeAutoFit")] public class PropertyListTypeAutoFit { }
    [XmlType("DS_PropertyListTypeAutoLinkUpdate")] public class PropertyListTypeAutoLinkUpdate { }
    [XmlType("DS_PropertyListTypeAutoWide")] public class PropertyListTypeAutoWide { }
    [XmlType("DS_PropertyListTypeAutomaticRefresh")] public class PropertyListTypeAutomaticRefresh { }
    [XmlType("DS_PropertyListTypeBottomPositionInterval")] public class PropertyListTypeBottomPositionInterval { }
    [XmlType("DS_PropertyListTypeButtonStyle")] public class PropertyListTypeButtonStyle { }
    [XmlType("DS_PropertyListTypeCellModel")] public class PropertyListTypeCellModel { }
    [XmlType("DS_PropertyListTypeCharSet")] public class PropertyListTypeCharSet { }
    [XmlType("DS_PropertyListTypeCheckboxMainStyle")] public class PropertyListTypeCheckboxMainStyle { }
    [XmlType("DS_PropertyListTypeChoiceColumns")] public class PropertyListTypeChoiceColumns { }
    [XmlType("DS_PropertyListTypeCollapsedImageIndex")] public class PropertyListTypeCollapsedImageIndex { }
    [XmlType("DS_PropertyListTypeColor")] public class PropertyListTypeColor { }
    [XmlType("DS_PropertyListTypeColumnDivider")] public class PropertyListTypeColumnDivider { }
    [XmlType("DS_PropertyListTypeColumnTitle")] public class PropertyListTypeColumnTitle { }
    [XmlType("DS_PropertyListTypeComment")] public class PropertyListTypeComment { }
    [XmlType("DS_PropertyListTypeConnectTo")] public class PropertyListTypeConnectTo { }
    [XmlType("DS_PropertyListTypeControlLayer")] public class PropertyListTypeControlLayer { }
    [XmlType("DS_PropertyListTypeControlName")] public class PropertyListTypeControlName { }
    [XmlType("DS_PropertyListTypeData")] public class PropertyListTypeData { }
    [XmlType("DS_PropertyListTypeDatabaseDefault")] public class PropertyListTypeDatabaseDefault { }
    [XmlType("DS_PropertyListTypeDatabaseInformation")] public class PropertyListTypeDatabaseInformation { }
    [XmlType("DS_PropertyListTypeDefaultButton")] public class PropertyListTypeDefaultButton { }
    [XmlType("DS_PropertyListTypeDefaultClass")] public class PropertyListTypeDefaultClass { }
    [XmlType("DS_PropertyListTypeDefaultStorage")] public class PropertyListTypeDefaultStorage { }
    [XmlType("DS_PropertyListTypeDefaultStyles")] public class PropertyListTypeDefaultStyles { }
    [XmlType("DS_PropertyListTypeDefaultValue")] public class PropertyListTypeDefaultValue { }
    [XmlType("DS_PropertyListTypeDescriptionVariable")] public class PropertyListTypeDescriptionVariable { }
    [XmlType("DS_PropertyListTypeDetailsLine")] public class PropertyListTypeDetailsLine { }
    [XmlType("DS_PropertyListTypeDisplayMenu")] public class PropertyListTypeDisplayMenu { }
    [XmlType("DS_PropertyListTypeDisplayOleAs")] public class PropertyListTypeDisplayOleAs { }
    [XmlType("DS_PropertyListTypeDisplayStatusBar")] public class PropertyListTypeDisplayStatusBar { }
    [XmlType("DS_PropertyListTypeDisplayToolbar")] public class PropertyListTypeDisplayToolbar { }
    [XmlType("DS_PropertyListTypeElements")] public class PropertyListTypeElements { }
    [XmlType("DS_PropertyListTypeEnableRTF")] public class PropertyListTypeEnableRTF { }
    [XmlType("DS_PropertyListTypeEnabled")] public class PropertyListTypeEnabled { }
    [XmlType("DS_PropertyListTypeExpandForm")] public class PropertyListTypeExpandForm { }
    [XmlType("DS_PropertyListTypeExpandedImageIndex")] public class PropertyListTypeExpandedImageIndex { }
    [XmlType("DS_PropertyListTypeExpansionWindow")] public class PropertyListTypeExpansionWindow { }
    [XmlType("DS_PropertyListTypeFileName")] public class PropertyListTypeFileName { }
    [XmlType("DS_PropertyListTypeFitToMdi")] public class PropertyListTypeFitToMdi { }
    [XmlType("DS_PropertyListTypeFixSizeTable")] public class PropertyListTypeFixSizeTable { }
    [XmlType("DS_PropertyListTypeFldDesc")] public class PropertyListTypeFldDesc { }
    [XmlType("DS_PropertyListTypeFont")] public class PropertyListTypeFont { }
    [XmlType("DS_PropertyListTypeFrameName")] public class PropertyListTypeFrameName { }
    [XmlType("DS_PropertyListTypeFrameSetSpacing")] public class PropertyListTypeFrameSetSpacing { }
    [XmlType("DS_PropertyListTypeGradientColor")] public class PropertyListTypeGradientColor { }
    [XmlType("DS_PropertyListTypeGradientStyle")] public class PropertyListTypeGradientStyle { }
    [XmlType("DS_PropertyListTypeHTMLFile")] public class PropertyListTypeHTMLFile { }
    [XmlType("DS_PropertyListTypeHebrew")] public class PropertyListTypeHebrew { }
    [XmlType("DS_PropertyListTypeHelpCommand")] public class PropertyListTypeHelpCommand { }
    [XmlType("DS_PropertyListTypeHelpFilename")] public class PropertyListTypeHelpFilename { }
    [XmlType("DS_PropertyListTypeHelpKey")] public class PropertyListTypeHelpKey { }
    [XmlType("DS_PropertyListTypeHorizontalPlacement")] public class PropertyListTypeHorizontalPlacement { }
    [XmlType("DS_PropertyListTypeHorizontalScroll")] public class PropertyListTypeHorizontalScroll { }
    [XmlType("DS_PropertyListTypeHotTrack")] public class PropertyListTypeHotTrack { }
    [XmlType("DS_PropertyListTypeHtmlIntAttribute")] public class PropertyListTypeHtmlIntAttribute { }
    [XmlType("DS_PropertyListTypeHyperlink")] public class PropertyListTypeHyperlink { }
    [XmlType("DS_PropertyListTypeIMEControl")] public class PropertyListTypeIMEControl { }
    [XmlType("DS_PropertyListTypeImageEffects")] public class PropertyListTypeImageEffects { }
    [XmlType("DS_PropertyListTypeImageFileName")] public class PropertyListTypeImageFileName { }
    [XmlType("DS_PropertyListTypeImageListFileName")] public class PropertyListTypeImageListFileName { }
    [XmlType("DS_PropertyListTypeImageListIndexes")] public class PropertyListTypeImageListIndexes { }
    [XmlType("DS_PropertyListTypeInstantiation")] public class PropertyListTypeInstantiation { }
    [XmlType("DS_PropertyListTypeIsAttribute")] public class PropertyListTypeIsAttribute { }
    [XmlType("DS_PropertyListTypeIsCached")] public class PropertyListTypeIsCached { }
    [XmlType("DS_PropertyListTypeKeepTreeView")] public class PropertyListTypeKeepTreeView { }
    [XmlType("DS_PropertyListTypeKeepWidth")] public class PropertyListTypeKeepWidth { }
    [XmlType("DS_PropertyListTypeLastDivider")] public class PropertyListTypeLastDivider { }
    [XmlType("DS_PropertyListTypeLine3D")] public class PropertyListTypeLine3D { }
    [XmlType("DS_PropertyListTypeLineDivider")] public class PropertyListTypeLineDivider { }
    [XmlType("DS_PropertyListTypeLineStyle")] public class PropertyListTypeLineStyle { }
    [XmlType("DS_PropertyListTypeLineWidth")] public class PropertyListTypeLineWidth { }
    [XmlType("DS_PropertyListTypeLinesAtRoot")] public class PropertyListTypeLinesAtRoot { }
    [XmlType("DS_PropertyListTypeMagicRowHighlighting")] public class PropertyListTypeMagicRowHighlighting { }
    [XmlType("DS_PropertyListTypeMarkingColumn")] public class PropertyListTypeMarkingColumn { }
    [XmlType("DS_PropertyListTypeMaximizeButton")] public class PropertyListTypeMaximizeButton { }
    [XmlType("DS_PropertyListTypeMinimizeButton")] public class PropertyListTypeMinimizeButton { }
    [XmlType("DS_PropertyListTypeMinimumHeight")] public class PropertyListTypeMinimumHeight { }
    [XmlType("DS_PropertyListTypeMinimumWidth")] public class PropertyListTypeMinimumWidth { }
    [XmlType("DS_PropertyListTypeMouseOverIndication")] public class PropertyListTypeMouseOverIndication { }
    [XmlType("DS_PropertyListTypeMousedownClass")] public class PropertyListTypeMousedownClass { }
    [XmlType("DS_PropertyListTypeMouseoverClass")] public class PropertyListTypeMouseoverClass { }
    /// <summary>
    /// MultiLine here and Multiline further down differ only in case. C# and XML names are both
    /// case-sensitive, so DS_PropertyListTypeMultiLine and DS_PropertyListTypeMultiline are two
    /// distinct types. Changing one to the other's casing would make the names collide.
    /// </summary>
    [XmlType("DS_PropertyListTypeMultiLine")] public class PropertyListTypeMultiLine { }
    [XmlType("DS_PropertyListTypeMultiLineEdit")] public class PropertyListTypeMultiLineEdit { }
    [XmlType("DS_PropertyListTypeMultiMarking")] public class PropertyListTypeMultiMarking { }
    [XmlType("DS_PropertyListTypeMultiline")] public class PropertyListTypeMultiline { }
    [XmlType("DS_PropertyListTypeName")] public class PropertyListTypeName { }
    [XmlType("DS_PropertyListTypeNodeId")] public class PropertyListTypeNodeId { }
    [XmlType("DS_PropertyListTypeNodePreload")] public class PropertyListTypeNodePreload { }
    [XmlType("DS_PropertyListTypeNullDefault")] public class PropertyListTypeNullDefault { }
    [XmlType("DS_PropertyListTypeNullDisplay")] public class PropertyListTypeNullDisplay { }
    [XmlType("DS_PropertyListTypeNullValue")] public class PropertyListTypeNullValue { }
    [XmlType("DS_PropertyListTypeObjectProperties")] public class PropertyListTypeObjectProperties { }
    [XmlType("DS_PropertyListTypeObjectType")] public class PropertyListTypeObjectType { }
    [XmlType("DS_PropertyListTypeOleClass")] public class PropertyListTypeOleClass { }
    [XmlType("DS_PropertyListTypeParent")] public class PropertyListTypeParent { }
    [XmlType("DS_PropertyListTypeParentId")] public class PropertyListTypeParentId { }
    [XmlType("DS_PropertyListTypeParkOnClick")] public class PropertyListTypeParkOnClick { }
    [XmlType("DS_PropertyListTypeParkedCollapsedImageIndex")] public class PropertyListTypeParkedCollapsedImageIndex { }
    [XmlType("DS_PropertyListTypeParkedExpandedImageIndex")] public class PropertyListTypeParkedExpandedImageIndex { }
    [XmlType("DS_PropertyListTypePartOfDatetime")] public class PropertyListTypePartOfDatetime { }
    [XmlType("DS_PropertyListTypePasswordEdit")] public class PropertyListTypePasswordEdit { }
    [XmlType("DS_PropertyListTypePrgTskFrmNum")] public class PropertyListTypePrgTskFrmNum { }
    [XmlType("DS_PropertyListTypePrimaryDisplay")] public class PropertyListTypePrimaryDisplay { }
    [XmlType("DS_PropertyListTypePrimaryMinSize")] public class PropertyListTypePrimaryMinSize { }
    [XmlType("DS_PropertyListTypePublic")] public class PropertyListTypePublic { }
    [XmlType("DS_PropertyListTypePulldownMenu")] public class PropertyListTypePulldownMenu { }
    [XmlType("DS_PropertyListTypeRadioButtonAppearance")] public class PropertyListTypeRadioButtonAppearance { }
    [XmlType("DS_PropertyListTypeRaiseAt")] public class PropertyListTypeRaiseAt { }
    [XmlType("DS_PropertyListTypeRefreshHidden")] public class PropertyListTypeRefreshHidden { }
    [XmlType("DS_PropertyListTypeRelativeSize")] public class PropertyListTypeRelativeSize { }
    [XmlType("DS_PropertyListTypeRepeatedLines")] public class PropertyListTypeRepeatedLines { }
    [XmlType("DS_PropertyListTypeRightBorder")] public class PropertyListTypeRightBorder { }
    [XmlType("DS_PropertyListTypeRightToLeft")] public class PropertyListTypeRightToLeft { }
    [XmlType("DS_PropertyListTypeRootValue")] public class PropertyListTypeRootValue { }
    [XmlType("DS_PropertyListTypeRowHeight")] public class PropertyListTypeRowHeight { }
    [XmlType("DS_PropertyListTypeRowHighlight")] public class PropertyListTypeRowHighlight { }
    [XmlType("DS_PropertyListTypeRowHighlightColor")] public class PropertyListTypeRowHighlightColor { }
    [XmlType("DS_PropertyListTypeRowHighlightStyle")] public class PropertyListTypeRowHighlightStyle { }
    [XmlType("DS_PropertyListTypeScrollBar")] public class PropertyListTypeScrollBar { }
    [XmlType("DS_PropertyListTypeScrollable")] public class PropertyListTypeScrollable { }
    [XmlType("DS_PropertyListTypeSecondayMinSize")] public class PropertyListTypeSecondayMinSize { }
    [XmlType("DS_PropertyListTypeSelectMode")] public class PropertyListTypeSelectMode { }
    [XmlType("DS_PropertyListTypeSelectionMode")] public class PropertyListTypeSelectionMode { }
    [XmlType("DS_PropertyListTypeSetTableColorBy")] public class PropertyListTypeSetTableColorBy { }
    [XmlType("DS_PropertyListTypeShowButtons")] public class PropertyListTypeShowButtons { }
    [XmlType("DS_PropertyListTypeShowInWindowMenu")] public class PropertyListTypeShowInWindowMenu { }
    [XmlType("DS_PropertyListTypeShowLines")] public class PropertyListTypeShowLines { }
    [XmlType("DS_PropertyListTypeShowRoot")] public class PropertyListTypeShowRoot { }
    [XmlType("DS_PropertyListTypeShowScrollBars")] public class PropertyListTypeShowScrollBars { }
    [XmlType("DS_PropertyListTypeShowTitle")] public class PropertyListTypeShowTitle { }
    [XmlType("DS_PropertyListTypeSizeable")] public class PropertyListTypeSizeable { }
    [XmlType("DS_PropertyListTypeSliderStep")] public class PropertyListTypeSliderStep { }
    [XmlType("DS_PropertyListTypeSliderStyle")] public class PropertyListTypeSliderStyle { }
    [XmlType("DS_PropertyListTypeSort")] public class PropertyListTypeSort { }
    [XmlType("DS_PropertyListTypeSortable")] public class PropertyListTypeSortable { }
    [XmlType("DS_PropertyListTypeSplitWindow")] public class PropertyListTypeSplitWindow { }
    [XmlType("DS_PropertyListTypeSplitterOffset")] public class PropertyListTypeSplitterOffset { }
    [XmlType("DS_PropertyListTypeSplitterPlacement")] public class PropertyListTypeSplitterPlacement { }
    [XmlType("DS_PropertyListTypeSplitterStyle")] public class PropertyListTypeSplitterStyle { }
    [XmlType("DS_PropertyListTypeStartupMode")] public class PropertyListTypeStartupMode { }
    [XmlType("DS_PropertyListTypeStartupPosition")] public class PropertyListTypeStartupPosition { }
    [XmlType("DS_PropertyListTypeStaticType")] public class PropertyListTypeStaticType { }
    [XmlType("DS_PropertyListTypeStoreOleAs")] public class PropertyListTypeStoreOleAs { }
    [XmlType("DS_PropertyListTypeStudioImageFile")] public class PropertyListTypeStudioImageFile { }
    [XmlType("DS_PropertyListTypeSubObjectName")] public class PropertyListTypeSubObjectName { }
    [XmlType("DS_PropertyListTypeSubTaskNumber")] public class PropertyListTypeSubTaskNumber { }
    [XmlType("DS_PropertyListTypeSystemMenu")] public class PropertyListTypeSystemMenu { }
    [XmlType("DS_PropertyListTypeTabControlSide")] public class PropertyListTypeTabControlSide { }
    [XmlType("DS_PropertyListTypeTabOrder")] public class PropertyListTypeTabOrder { }
    [XmlType("DS_PropertyListTypeTableInWindow")] public class PropertyListTypeTableInWindow { }
    [XmlType("DS_PropertyListTypeTabsWidth")] public class PropertyListTypeTabsWidth { }
    [XmlType("DS_PropertyListTypeTagsTable")] public class PropertyListTypeTagsTable { }
    [XmlType("DS_PropertyListTypeTaskLogic")] public class PropertyListTypeTaskLogic { }
    [XmlType("DS_PropertyListTypeTaskNumber")] public class PropertyListTypeTaskNumber { }
    [XmlType("DS_PropertyListTypeThreeStates")] public class PropertyListTypeThreeStates { }
    [XmlType("DS_PropertyListTypeTitleBar")] public class PropertyListTypeTitleBar { }
    [XmlType("DS_PropertyListTypeTitleHeight")] public class PropertyListTypeTitleHeight { }
    [XmlType("DS_PropertyListTypeTitleOnEveryPage")] public class PropertyListTypeTitleOnEveryPage { }
    [XmlType("DS_PropertyListTypeToken")] public class PropertyListTypeToken { }
    [XmlType("DS_PropertyListTypeTokenPrefix")] public class PropertyListTypeTokenPrefix { }
    [XmlType("DS_PropertyListTypeTokenSuffix")] public class PropertyListTypeTokenSuffix { }
    [XmlType("DS_PropertyListTypeTop")] public class PropertyListTypeTop { }
    [XmlType("DS_PropertyListTypeTopBorder")] public class PropertyListTypeTopBorder { }
    [XmlType("DS_PropertyListTypeURL")] public class PropertyListTypeURL { }
    [XmlType("DS_PropertyListTypeUpdateStyle")] public class PropertyListTypeUpdateStyle { }
    [XmlType("DS_PropertyListTypeUseOleFrameType")] public class PropertyListTypeUseOleFrameType { }
    [XmlType("DS_PropertyListTypeUserStateIdentifier")] public class PropertyListTypeUserStateIdentifier { }
    [XmlType("DS_PropertyListTypeUserType")] public class PropertyListTypeUserType { }
    [XmlType("DS_PropertyListTypeVariableName")] public class PropertyListTypeVariableName { }
    [XmlType("DS_PropertyListTypeVerticalAlignment")] public class PropertyListTypeVerticalAlignment { }
    [XmlType("DS_PropertyListTypeVerticalPlacement")] public class PropertyListTypeVerticalPlacement { }
    [XmlType("DS_PropertyListTypeVerticalScroll")] public class PropertyListTypeVerticalScroll { }
    [XmlType("DS_PropertyListTypeVisible")] public class PropertyListTypeVisible { }
    [XmlType("DS_PropertyListTypeVisibleLines")] public class PropertyListTypeVisibleLines { }
    [XmlType("DS_PropertyListTypeWallpaper")] public class PropertyListTypeWallpaper { }
    [XmlType("DS_PropertyListTypeWindowType")] public class PropertyListTypeWindowType { }
    [XmlType("DS_PropertyListTypeWithBorder")] public class PropertyListTypeWithBorder { }
    [XmlType("DS_PropertyListTypeX")] public class PropertyListTypeX { }
    [XmlType("DS_PropertyListTypeX1")] public class PropertyListTypeX1 { }
    [XmlType("DS_PropertyListTypeX2")] public class PropertyListTypeX2 { }
    [XmlType("DS_PropertyListTypeXmlOutput")] public class PropertyListTypeXmlOutput { }
    [XmlType("DS_PropertyListTypeXsdType")] public class PropertyListTypeXsdType { }
    [XmlType("DS_PropertyListTypeY")] public class PropertyListTypeY { }
    [XmlType("DS_PropertyListTypeY1")] public class PropertyListTypeY1 { }
    [XmlType("DS_PropertyListTypeY2")] public class PropertyListTypeY2 { }
    /// <summary>
    /// Underscore counterpart of PropertyListTypeAllowColumnReorder; the two are never
    /// interchangeable, because XmlSerializer binds by C# type and each has its own XML type name.
    /// </summary>
    [XmlType("DS_PropertyListType_AllowColumnReorder")] public class PropertyListType_AllowColumnReorder { }
    [XmlType("DS_PropertyListType_Area")] public class PropertyListType_Area { }
    [XmlType("DS_PropertyListType_ArrangeTableOnLink")] public class PropertyListType_ArrangeTableOnLink { }
    [XmlType("DS_PropertyListType_AssemblyId")] public class PropertyListType_AssemblyId { }
    [XmlType("DS_PropertyListType_Before900Version")] public class PropertyListType_Before900Version { }
    [XmlType("DS_PropertyListType_BorderWidth")] public class PropertyListType_BorderWidth { }
    [XmlType("DS_PropertyListType_BottomPositionInterval")] public class PropertyListType_BottomPositionInterval { }
    [XmlType("DS_PropertyListType_COMLicenseKey")] public class PropertyListType_COMLicenseKey { }
    [XmlType("DS_PropertyListType_ChildWindow")] public class PropertyListType_ChildWindow { }
    [XmlType("DS_PropertyListType_CollapsedImageIndex")] public class PropertyListType_CollapsedImageIndex { }
    [XmlType("DS_PropertyListType_Color")] public class PropertyListType_Color { }
    [XmlType("DS_PropertyListType_Compound")] public class PropertyListType_Compound { }
    [XmlType("DS_PropertyListType_ContextMenu")] public class PropertyListType_ContextMenu { }
    [XmlType("DS_PropertyListType_ControlName")] public class PropertyListType_ControlName { }
    [XmlType("DS_PropertyListType_Data")] public class PropertyListType_Data { }
    [XmlType("DS_PropertyListType_DefaultButton")] public class PropertyListType_DefaultButton { }
    [XmlType("DS_PropertyListType_DisplayField")] public class PropertyListType_DisplayField { }
    [XmlType("DS_PropertyListType_ExpandedImageIndex")] public class PropertyListType_ExpandedImageIndex { }
    [XmlType("DS_PropertyListType_FieldIndex")] public class PropertyListType_FieldIndex { }
    [XmlType("DS_PropertyListType_Field_range_pos")] public class PropertyListType_Field_range_pos { }
    [XmlType("DS_PropertyListType_Font")] public class PropertyListType_Font { }
    [XmlType("DS_PropertyListType_FrameType")] public class PropertyListType_FrameType { }
    [XmlType("DS_PropertyListType_FrameVertical")] public class PropertyListType_FrameVertical { }
    [XmlType("DS_PropertyListType_Height")] public class PropertyListType_Height { }
    [XmlType("DS_PropertyListType_Hyperlink")] public class PropertyListType_Hyperlink { }
    [XmlType("DS_PropertyListType_Index")] public class PropertyListType_Index { }
    [XmlType("DS_PropertyListType_LastDivider")] public class PropertyListType_LastDivider { }
    [XmlType("DS_PropertyListType_Left")] public class PropertyListType_Left { }
    [XmlType("DS_PropertyListType_LineStyle")] public class PropertyListType_LineStyle { }
    [XmlType("DS_PropertyListType_LinkField")] public class PropertyListType_LinkField { }
    [XmlType("DS_PropertyListType_MaxOccurs")] public class PropertyListType_MaxOccurs { }
    [XmlType("DS_PropertyListType_ModalWindow")] public class PropertyListType_ModalWindow { }
    [XmlType("DS_PropertyListType_PulldownMenu")] public class PropertyListType_PulldownMenu { }
    [XmlType("DS_PropertyListType_RealObjectType")] public class PropertyListType_RealObjectType { }
    [XmlType("DS_PropertyListType_Recursive")] public class PropertyListType_Recursive { }
    [XmlType("DS_PropertyListType_Repeatable")] public class PropertyListType_Repeatable { }
    [XmlType("DS_PropertyListType_ScrollBar")] public class PropertyListType_ScrollBar { }
    [XmlType("DS_PropertyListType_ShowLines")] public class PropertyListType_ShowLines { }
    [XmlType("DS_PropertyListType_SingleExpand")] public class PropertyListType_SingleExpand { }
    [XmlType("DS_PropertyListType_SnapToSize")] public class PropertyListType_SnapToSize { }
    [XmlType("DS_PropertyListType_Sortable")] public class PropertyListType_Sortable { }
    [XmlType("DS_PropertyListType_SplitWindowChild")] public class PropertyListType_SplitWindowChild { }
    [XmlType("DS_PropertyListType_StaticType")] public class PropertyListType_StaticType { }
    [XmlType("DS_PropertyListType_StoredData")] public class PropertyListType_StoredData { }
    [XmlType("DS_PropertyListType_Style")] public class PropertyListType_Style { }
    [XmlType("DS_PropertyListType_TabbingOrder")] public class PropertyListType_TabbingOrder { }
    [XmlType("DS_PropertyListType_TableInWindow")] public class PropertyListType_TableInWindow { }
    [XmlType("DS_PropertyListType_TitleHeight")] public class PropertyListType_TitleHeight { }
    [XmlType("DS_PropertyListType_Top")] public class PropertyListType_Top { }
    [XmlType("DS_PropertyListType_VerticalAlignment")] public class PropertyListType_VerticalAlignment { }
    [XmlType("DS_PropertyListType_VerticalScroll")] public class PropertyListType_VerticalScroll { }
    [XmlType("DS_PropertyListType_Width")] public class PropertyListType_Width { }
    [XmlType("DS_PropertyListType_WindowSort")] public class PropertyListType_WindowSort { }
    [XmlType("DS_PropertyListType_WindowWidth")] public class PropertyListType_WindowWidth { }
    [XmlType("DS_PropertyListType_XSDAlias")] public class PropertyListType_XSDAlias { }
    [XmlType("DS_PropertyListType_XsdCanBeInView")] public class PropertyListType_XsdCanBeInView { }
    [XmlType("DS_PropertyListType_XsdHasInViewSimples")] public class PropertyListType_XsdHasInViewSimples { }
    [XmlType("DS_PropertyListType_XsdInView")] public class PropertyListType_XsdInView { }
    [XmlType("DS_PropertyListType_XsdOptional")] public class PropertyListType_XsdOptional { }
    [XmlType("DS_PropertyListType_XsdRecursionFld")] public class PropertyListType_XsdRecursionFld { }
    [XmlType("DS_PropertyListType_XsdShouldTraverseDom")] public class PropertyListType_XsdShouldTraverseDom { }
    [XmlType("DS_PropertyListType_XsdUnderViewCompound")] public class PropertyListType_XsdUnderViewCompound { }
    [XmlType("DS_RaiseEvent")] public class RaiseEvent { }
    [XmlType("DS_Range")] public class Range { }
    [XmlType("DS_RichClient")] public class RichClient { }
    [XmlType("DS_RichClientTable")] public class RichClientTable { }
    [XmlType("DS_SelectProgram")] public class SelectProgram { }
    [XmlType("DS_ShowGrid")] public class ShowGrid { }
    [XmlType("DS_SourceTable")] public class SourceTable { }
    [XmlType("DS_Style")] public class Style { }
    [XmlType("DS_TabInto")] public class TabInto { }
    [XmlType("DS_Text")] public class Text { }
    [XmlType("DS_TextBased")] public class TextBased { }
    [XmlType("DS_Tooltip")] public class Tooltip { }
    [XmlType("DS_TypeLibrary")] public class TypeLibrary { }
    [XmlType("DS_VerticalFactor")] public class VerticalFactor { }
    [XmlType("DS_VisibleLayersList")] public class VisibleLayersList { }
    [XmlType("DS_VisitedColor")] public class VisitedColor { }
    [XmlType("DS_WallpaperStyle")] public class WallpaperStyle { }
    [XmlType("DS_Width")] public class Width { }
    /// <summary>
    /// _AllowParking and AllowParking, and _TabInto and TabInto below, are distinct types. The
    /// doubled underscore in DS__AllowParking and DS__TabInto keeps their XML type names apart as
    /// well.
    /// </summary>
    [XmlType("DS__AllowParking")] public class _AllowParking { }
    [XmlType("DS__Comment")] public class _Comment { }
    [XmlType("DS__FieldRangePosition")] public class _FieldRangePosition { }
    [XmlType("DS__Flip")] public class _Flip { }
    [XmlType("DS__Orientation")] public class _Orientation { }
    [XmlType("DS__SplitterSet")] public class _SplitterSet { }
    [XmlType("DS__TabInto")] public class _TabInto { }
    /// <summary>
    /// Like every class declared here, it has only the implicit public parameterless constructor,
    /// which XmlSerializer needs in order to create an instance on read.
    /// </summary>
    [XmlType("DS__Visual")] public class _Visual { }
}
