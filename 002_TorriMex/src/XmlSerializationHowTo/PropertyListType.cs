namespace XmlSerializationHowTo {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PropertyListType {
        
        private PropertyListTypeModel modelField;
        
        private ContextVariables contextVariablesField;
        
        private PropertyListTypeCellModel cellModelField;
        
        private PropertyListType_PulldownMenu _PulldownMenuField;
        
        private Placement placementField;
        
        private ItemsList itemsListField;
        
        private PropertyListTypeVariableName variableNameField;
        
        private PropertyListTypeUserStateIdentifier userStateIdentifierField;
        
        private PropertyListTypeTaskLogic taskLogicField;
        
        private PropertyListTypeParent parentField;
        
        private PropertyListTypeComment commentField;
        
        private PropertyListTypePublic publicField;
        
        private PropertyListType_ChildWindow _ChildWindowField;
        
        private PropertyListTypeControlName controlNameField;
        
        private MustInput mustInputField;
        
        private Modifiable modifiableField;
        
        private GuiDisplay guiDisplayField;
        
        private GuiDisplayTable guiDisplayTableField;
        
        private GuiOutput guiOutputField;
        
        private GuiOutputTable guiOutputTableField;
        
        private Browser browserField;
        
        private BrowserTable browserTableField;
        
        private RichClient richClientField;
        
        private RichClientTable richClientTableField;
        
        private TextBased textBasedField;
        
        private PropertyListTypeNullAllowed nullAllowedField;
        
        private PropertyListTypeNullValue nullValueField;
        
        private PropertyListTypeNullDisplay nullDisplayField;
        
        private PropertyListTypeNullDefault nullDefaultField;
        
        private PropertyListTypeSubTaskNumber subTaskNumberField;
        
        private PropertyListTypeDefaultValue defaultValueField;
        
        private PropertyListTypeHelpCommand helpCommandField;
        
        private PropertyListTypeURL uRLField;
        
        private PropertyListTypeToken tokenField;
        
        private PropertyListTypeSelectMode selectModeField;
        
        private PropertyListTypeDatabaseDefault databaseDefaultField;
        
        private PropertyListTypeCharSet charSetField;
        
        private StoredAs storedAsField;
        
        private Size sizeField;
        
        private _Flip _FlipField;
        
        private ModifyInQuery modifyInQueryField;
        
        private Style styleField;
        
        private HorizontalAlignment horizontalAlignmentField;
        
        private PropertyListTypeMultiline multilineField;
        
        private PropertyListType_VerticalScroll _VerticalScrollField;
        
        private PropertyListTypeChoiceColumns choiceColumnsField;
        
        private PropertyListTypeVerticalAlignment verticalAlignmentField;
        
        private PropertyListType_VerticalAlignment _VerticalAlignmentField;
        
        private PropertyListTypeMultiLineEdit multiLineEditField;
        
        private Format formatField;
        
        private Attribute attributeField;
        
        private PropertyListTypeTabControlSide tabControlSideField;
        
        private PropertyListTypeImageListFileName imageListFileNameField;
        
        private SourceTable sourceTableField;
        
        private DisplayField displayFieldField;
        
        private LinkedField linkedFieldField;
        
        private Index indexField;
        
        private _FieldRangePosition _FieldRangePositionField;
        
        private FieldRanges fieldRangesField;
        
        private PropertyListTypeSort sortField;
        
        private RaiseEvent raiseEventField;
        
        private TabInto tabIntoField;
        
        private _TabInto _TabIntoField;
        
        private AllowDrag allowDragField;
        
        private PropertyListTypeSelectionMode selectionModeField;
        
        private DisplayList displayListField;
        
        private VisibleLayersList visibleLayersListField;
        
        private _AllowParking _AllowParkingField;
        
        private AllowParking allowParkingField;
        
        private AllowedDirection allowedDirectionField;
        
        private PropertyListTypeHotTrack hotTrackField;
        
        private PropertyListTypeTabsWidth tabsWidthField;
        
        private PropertyListTypeImageListIndexes imageListIndexesField;
        
        private DefaultImageFile defaultImageFileField;
        
        private ImageStyle imageStyleField;
        
        private PropertyListType_Dec _DecField;
        
        private PropertyListType_Whole _WholeField;
        
        private PropertyListType_Negative _NegativeField;
        
        private _FieldStyle _FieldStyleField;
        
        private PropertyListTypeContent contentField;
        
        private PropertyListTypeSubObjectName subObjectNameField;
        
        private TypeLibrary typeLibraryField;
        
        private ObjectName objectNameField;
        
        private PropertyListTypeActivexDefault activexDefaultField;
        
        private PropertyListType_COMLicenseKey _COMLicenseKeyField;
        
        private PropertyListTypeDbColumnName dbColumnNameField;
        
        private PropertyListTypeSortable sortableField;
        
        private PropertyListTypeMarkingColumn markingColumnField;
        
        private Type typeField;
        
        private PropertyListTypeUserType userTypeField;
        
        private Text textField;
        
        private Left leftField;
        
        private PropertyListTypeTop topField;
        
        private PropertyListTypeArea areaField;
        
        private PropertyListTypeExpandForm expandFormField;
        
        private Width widthField;
        
        private Height heightField;
        
        private PropertyListType_ScrollBar _ScrollBarField;
        
        private PropertyListType_Font _FontField;
        
        private PropertyListTypeDescriptionVariable descriptionVariableField;
        
        private PropertyListTypeMultiLine multiLineField;
        
        private PropertyListTypeVisible visibleField;
        
        private PropertyListTypeFileName fileNameField;
        
        private PropertyListTypeTagsTable tagsTableField;
        
        private PropertyListTypeTitleBar titleBarField;
        
        private PropertyListTypeSystemMenu systemMenuField;
        
        private PropertyListTypeMinimizeButton minimizeButtonField;
        
        private PropertyListTypeMaximizeButton maximizeButtonField;
        
        private FormUnits formUnitsField;
        
        private VerticalFactor verticalFactorField;
        
        private HorizontalFactor horizontalFactorField;
        
        private ShowGrid showGridField;
        
        private GridX gridXField;
        
        private GridY gridYField;
        
        private AveragePalette averagePaletteField;
        
        private PropertyListTypeWallpaper wallpaperField;
        
        private _Visual _VisualField;
        
        private _Orientation _OrientationField;
        
        private PropertyListTypeX1 x1Field;
        
        private PropertyListTypeY1 y1Field;
        
        private PropertyListTypeX2 x2Field;
        
        private PropertyListTypeY2 y2Field;
        
        private PropertyListType_StaticType _StaticTypeField;
        
        private PropertyListType_Style _StyleField;
        
        private PropertyListType_LineStyle _LineStyleField;
        
        private PropertyListTypeFont fontField;
        
        private PropertyListTypeColor colorField;
        
        private PropertyListType_Color _ColorField;
        
        private HoveringColor hoveringColorField;
        
        private VisitedColor visitedColorField;
        
        private HelpScreen helpScreenField;
        
        private BorderStyle borderStyleField;
        
        private PropertyListTypeFitToMdi fitToMdiField;
        
        private PropertyListTypeRepeatedLines repeatedLinesField;
        
        private PropertyListTypeHTMLFile hTMLFileField;
        
        private PropertyListType_Hyperlink _HyperlinkField;
        
        private PropertyListType_ArrangeTableOnLink _ArrangeTableOnLinkField;
        
        private PropertyListType_Area _AreaField;
        
        private _Comment _CommentField;
        
        private _SplitterSet _SplitterSetField;
        
        private PropertyListTypeStartupPosition startupPositionField;
        
        private AllowDrop allowDropField;
        
        private PropertyListTypeSplitWindow splitWindowField;
        
        private PropertyListTypePrimaryDisplay primaryDisplayField;
        
        private PropertyListType_SplitWindowChild _SplitWindowChildField;
        
        private PropertyListTypeXmlOutput xmlOutputField;
        
        private PropertyListTypeSplitterOffset splitterOffsetField;
        
        private PropertyListTypeSplitterPlacement splitterPlacementField;
        
        private PropertyListTypeData dataField;
        
        private FormName formNameField;
        
        private PropertyListType_TabbingOrder _TabbingOrderField;
        
        private PropertyListTypeWindowType windowTypeField;
        
        private PropertyListTypePulldownMenu pulldownMenuField;
        
        private PropertyListTypeDisplayToolbar displayToolbarField;
        
        private PropertyListTypeDisplayStatusBar displayStatusBarField;
        
        private PropertyListTypeStartupMode startupModeField;
        
        private PropertyListTypeDisplayMenu displayMenuField;
        
        private ContextMenu contextMenuField;
        
        private PropertyListTypePrimaryMinSize primaryMinSizeField;
        
        private PropertyListTypeSecondayMinSize secondayMinSizeField;
        
        private PropertyListType_DefaultButton _DefaultButtonField;
        
        private PropertyListTypeSplitterStyle splitterStyleField;
        
        private PropertyListTypeMinimumWidth minimumWidthField;
        
        private PropertyListTypeMinimumHeight minimumHeightField;
        
        private PropertyListTypeVerticalPlacement verticalPlacementField;
        
        private PropertyListTypeHorizontalPlacement horizontalPlacementField;
        
        private PropertyListTypeShowInWindowMenu showInWindowMenuField;
        
        private PropertyListType_ContextMenu _ContextMenuField;
        
        private Tooltip tooltipField;
        
        private HelpPrompt helpPromptField;
        
        private SelectProgram selectProgramField;
        
        private Range rangeField;
        
        private Picture pictureField;
        
        private PropertyListTypeWithBorder withBorderField;
        
        private PropertyListTypeFrameSetSpacing frameSetSpacingField;
        
        private PropertyListTypeRelativeSize relativeSizeField;
        
        private PropertyListTypeTabOrder tabOrderField;
        
        private PropertyListTypeDefinition definitionField;
        
        private PropertyListTypeDefaultStorage defaultStorageField;
        
        private PropertyListTypeStaticType staticTypeField;
        
        private PropertyListTypeLine3D line3DField;
        
        private PropertyListTypeLineWidth lineWidthField;
        
        private PropertyListTypeExpansionWindow expansionWindowField;
        
        private PropertyListTypeControlLayer controlLayerField;
        
        private PropertyListTypeColumnTitle columnTitleField;
        
        private PropertyListTypeEnabled enabledField;
        
        private PropertyListTypeVerticalScroll verticalScrollField;
        
        private PropertyListTypeAllowCRInData allowCRInDataField;
        
        private PropertyListTypeTitleHeight titleHeightField;
        
        private PropertyListTypeRowHeight rowHeightField;
        
        private PropertyListTypeShowTitle showTitleField;
        
        private PropertyListTypeElements elementsField;
        
        private PropertyListTypeFixSizeTable fixSizeTableField;
        
        private PropertyListTypeTitleOnEveryPage titleOnEveryPageField;
        
        private PropertyListTypeMultiMarking multiMarkingField;
        
        private PropertyListType_WindowWidth _WindowWidthField;
        
        private PropertyListType_BottomPositionInterval _BottomPositionIntervalField;
        
        private PropertyListTypeKeepWidth keepWidthField;
        
        private PropertyListType_LastDivider _LastDividerField;
        
        private PropertyListTypeAllowColumnResize allowColumnResizeField;
        
        private PropertyListType_Before900Version _Before900VersionField;
        
        private PropertyListType_FieldPhysical _FieldPhysicalField;
        
        private PropertyListTypeUpdateStyle updateStyleField;
        
        private PropertyListTypeDatabaseInformation databaseInformationField;
        
        private PropertyListTypeImageFileName imageFileNameField;
        
        private PropertyListTypeRadioButtonAppearance radioButtonAppearanceField;
        
        private PropertyListTypePasswordEdit passwordEditField;
        
        private PropertyListTypePartOfDatetime partOfDatetimeField;
        
        private PropertyListTypeXsdType xsdTypeField;
        
        private PropertyListType_MaxOccurs _MaxOccursField;
        
        private PropertyListType_XsdOptional _XsdOptionalField;
        
        private PropertyListTypeIsAttribute isAttributeField;
        
        private PropertyListTypeName nameField;
        
        private PropertyListType_XsdUnderViewCompound _XsdUnderViewCompoundField;
        
        private PropertyListType_FieldIndex _FieldIndexField;
        
        private PropertyListType_Recursive _RecursiveField;
        
        private PropertyListType_Compound _CompoundField;
        
        private PropertyListType_XSDAlias _XSDAliasField;
        
        private PropertyListType_XsdInView _XsdInViewField;
        
        private PropertyListType_XsdCanBeInView _XsdCanBeInViewField;
        
        private PropertyListType_XsdHasInViewSimples _XsdHasInViewSimplesField;
        
        private PropertyListType_XsdShouldTraverseDom _XsdShouldTraverseDomField;
        
        private PropertyListType_XsdRecursionFld _XsdRecursionFldField;
        
        private PropertyListType_Data _DataField;
        
        private PropertyListType_ControlName _ControlNameField;
        
        private PropertyListTypeHyperlink hyperlinkField;
        
        private PropertyListTypeArguments argumentsField;
        
        private PropertyListTypeConnectTo connectToField;
        
        private PropertyListTypeTaskNumber taskNumberField;
        
        private PropertyListTypeLineDivider lineDividerField;
        
        private PropertyListTypeColumnDivider columnDividerField;
        
        private PropertyListTypeTableInWindow tableInWindowField;
        
        private PropertyListTypeRowHighlightStyle rowHighlightStyleField;
        
        private PropertyListTypeBottomPositionInterval bottomPositionIntervalField;
        
        private PropertyListTypeHorizontalScroll horizontalScrollField;
        
        private PropertyListTypeShowScrollBars showScrollBarsField;
        
        private PropertyListTypeAutoWide autoWideField;
        
        private PropertyListTypeButtonStyle buttonStyleField;
        
        private PropertyListTypeParkOnClick parkOnClickField;
        
        private PropertyListTypeRowHighlight rowHighlightField;
        
        private WallpaperStyle wallpaperStyleField;
        
        private Border borderField;
        
        private MultilineWordwrapScroll multilineWordwrapScrollField;
        
        private PropertyListTypeSetTableColorBy setTableColorByField;
        
        private PropertyListTypeAlternatingBgColor alternatingBgColorField;
        
        private PropertyListTypeAutomaticRefresh automaticRefreshField;
        
        private PropertyListTypeRefreshHidden refreshHiddenField;
        
        private PropertyListTypeAutoFit autoFitField;
        
        private PropertyListTypeRaiseAt raiseAtField;
        
        private PropertyListTypeRootValue rootValueField;
        
        private PropertyListTypeShowRoot showRootField;
        
        private PropertyListTypeNodeId nodeIdField;
        
        private PropertyListTypeParentId parentIdField;
        
        private PropertyListType_SingleExpand _SingleExpandField;
        
        private PropertyListTypeNodePreload nodePreloadField;
        
        private PropertyListTypeCheckboxMainStyle checkboxMainStyleField;
        
        private PropertyListTypeThreeStates threeStatesField;
        
        private PropertyListTypeRowHighlightColor rowHighlightColorField;
        
        private PropertyListTypeInstantiation instantiationField;
        
        private PropertyListTypeX xField;
        
        private PropertyListTypeY yField;
        
        private PropertyListType_TitleHeight _TitleHeightField;
        
        private PropertyListType_AllowColumnReorder _AllowColumnReorderField;
        
        private PropertyListType_TableInWindow _TableInWindowField;
        
        private PropertyListType_Sortable _SortableField;
        
        private PropertyListTypeDefaultButton defaultButtonField;
        
        private PropertyListType_WindowSort _WindowSortField;
        
        private PropertyListType_SnapToSize _SnapToSizeField;
        
        private PropertyListType_Field_range_pos _Field_range_posField;
        
        private PropertyListTypeStudioImageFile studioImageFileField;
        
        private PropertyListType_DisplayField _DisplayFieldField;
        
        private PropertyListType_LinkField _LinkFieldField;
        
        private PropertyListType_Index _IndexField;
        
        private PropertyListTypeIsCached isCachedField;
        
        private PropertyListTypeHebrew hebrewField;
        
        private PropertyListTypeRightToLeft rightToLeftField;
        
        private PropertyListTypeMouseOverIndication mouseOverIndicationField;
        
        private PropertyListTypeExpandedImageIndex expandedImageIndexField;
        
        private PropertyListTypeKeepTreeView keepTreeViewField;
        
        private PropertyListTypeDetailsLine detailsLineField;
        
        private PropertyListTypeVisibleLines visibleLinesField;
        
        private PropertyListTypeLastDivider lastDividerField;
        
        private PropertyListTypeImageEffects imageEffectsField;
        
        private PropertyListTypeOleClass oleClassField;
        
        private PropertyListTypeAutoLinkUpdate autoLinkUpdateField;
        
        private PropertyListTypeAllowColumnReorder allowColumnReorderField;
        
        private PropertyListTypeShowLines showLinesField;
        
        private PropertyListTypeCollapsedImageIndex collapsedImageIndexField;
        
        private PropertyListTypeMagicRowHighlighting magicRowHighlightingField;
        
        private PropertyListTypeDefaultClass defaultClassField;
        
        private PropertyListTypeMouseoverClass mouseoverClassField;
        
        private PropertyListTypeMousedownClass mousedownClassField;
        
        private PropertyListTypeEnableRTF enableRTFField;
        
        private PropertyListTypeScrollBar scrollBarField;
        
        private PropertyListTypeTopBorder topBorderField;
        
        private PropertyListTypeDisplayOleAs displayOleAsField;
        
        private PropertyListTypeStoreOleAs storeOleAsField;
        
        private PropertyListTypeParkedExpandedImageIndex parkedExpandedImageIndexField;
        
        private PropertyListTypeParkedCollapsedImageIndex parkedCollapsedImageIndexField;
        
        private PropertyListTypeUseOleFrameType useOleFrameTypeField;
        
        private PropertyListTypeLineStyle lineStyleField;
        
        private PropertyListTypeHelpFilename helpFilenameField;
        
        private PropertyListTypeLinesAtRoot linesAtRootField;
        
        private PropertyListType_StoredData _StoredDataField;
        
        private PropertyListTypeFldDesc fldDescField;
        
        private PropertyListTypeObjectType objectTypeField;
        
        private PropertyListType_RealObjectType _RealObjectTypeField;
        
        private PropertyListType_AssemblyId _AssemblyIdField;
        
        private PropertyListTypeObjectProperties objectPropertiesField;
        
        private PropertyListType_Repeatable _RepeatableField;
        
        private PropertyListTypeShowButtons showButtonsField;
        
        private PropertyListTypeAutoExpand autoExpandField;
        
        private PropertyListTypeRightBorder rightBorderField;
        
        private PropertyListType_Width _WidthField;
        
        private PropertyListType_Height _HeightField;
        
        private PropertyListType_BorderWidth _BorderWidthField;
        
        private PropertyListType_FrameVertical _FrameVerticalField;
        
        private PropertyListType_Left _LeftField;
        
        private PropertyListType_Top _TopField;
        
        private PropertyListTypeHtmlIntAttribute htmlIntAttributeField;
        
        private PropertyListTypeScrollable scrollableField;
        
        private PropertyListTypeSizeable sizeableField;
        
        private PropertyListTypeTokenSuffix tokenSuffixField;
        
        private PropertyListTypeTokenPrefix tokenPrefixField;
        
        private PropertyListType_ExpandedImageIndex _ExpandedImageIndexField;
        
        private PropertyListType_CollapsedImageIndex _CollapsedImageIndexField;
        
        private PropertyListTypeFrameName frameNameField;
        
        private PropertyListTypeDefaultStyles defaultStylesField;
        
        private PropertyListType_ShowLines _ShowLinesField;
        
        private PropertyListTypePrgTskFrmNum prgTskFrmNumField;
        
        private PropertyListType_FrameType _FrameTypeField;
        
        private PropertyListTypeSliderStyle sliderStyleField;
        
        private PropertyListTypeSliderStep sliderStepField;
        
        private PropertyListType_ModalWindow _ModalWindowField;
        
        private PropertyListTypeHelpKey helpKeyField;
        
        private PropertyListTypeIMEControl iMEControlField;
        
        private PropertyListTypeGradientStyle gradientStyleField;
        
        private PropertyListTypeGradientColor gradientColorField;
        
        private string modelField1;
        
        private string fLD_FLAGSField;
        
        public PropertyListTypeModel Model {
            get {
                return this.modelField;
            }
            set {
                this.modelField = value;
            }
        }
        
        public ContextVariables ContextVariables {
            get {
                return this.contextVariablesField;
            }
            set {
                this.contextVariablesField = value;
            }
        }
        
        public PropertyListTypeCellModel CellModel {
            get {
                return this.cellModelField;
            }
            set {
                this.cellModelField = value;
            }
        }
        
        public PropertyListType_PulldownMenu _PulldownMenu {
            get {
                return this._PulldownMenuField;
            }
            set {
                this._PulldownMenuField = value;
            }
        }
        
        public Placement Placement {
            get {
                return this.placementField;
            }
            set {
                this.placementField = value;
            }
        }
        
        public ItemsList ItemsList {
            get {
                return this.itemsListField;
            }
            set {
                this.itemsListField = value;
            }
        }
        
        public PropertyListTypeVariableName VariableName {
            get {
                return this.variableNameField;
            }
            set {
                this.variableNameField = value;
            }
        }
        
        public PropertyListTypeUserStateIdentifier UserStateIdentifier {
            get {
                return this.userStateIdentifierField;
            }
            set {
                this.userStateIdentifierField = value;
            }
        }
        
        public PropertyListTypeTaskLogic TaskLogic {
            get {
                return this.taskLogicField;
            }
            set {
                this.taskLogicField = value;
            }
        }
        
        public PropertyListTypeParent Parent {
            get {
                return this.parentField;
            }
            set {
                this.parentField = value;
            }
        }
        
        public PropertyListTypeComment Comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
            }
        }
        
        public PropertyListTypePublic Public {
            get {
                return this.publicField;
            }
            set {
                this.publicField = value;
            }
        }
        
        public PropertyListType_ChildWindow _ChildWindow {
            get {
                return this._ChildWindowField;
            }
            set {
                this._ChildWindowField = value;
            }
        }
        
        public PropertyListTypeControlName ControlName {
            get {
                return this.controlNameField;
            }
            set {
                this.controlNameField = value;
            }
        }
        
        public MustInput MustInput {
            get {
                return this.mustInputField;
            }
            set {
                this.mustInputField = value;
            }
        }
        
        public Modifiable Modifiable {
            get {
                return this.modifiableField;
            }
            set {
                this.modifiableField = value;
            }
        }
        
        public GuiDisplay GuiDisplay {
            get {
                return this.guiDisplayField;
            }
            set {
                this.guiDisplayField = value;
            }
        }
        
        public GuiDisplayTable GuiDisplayTable {
            get {
                return this.guiDisplayTableField;
            }
            set {
                this.guiDisplayTableField = value;
            }
        }
        
        public GuiOutput GuiOutput {
            get {
                return this.guiOutputField;
            }
            set {
                this.guiOutputField = value;
            }
        }
        
        public GuiOutputTable GuiOutputTable {
            get {
                return this.guiOutputTableField;
            }
            set {
                this.guiOutputTableField = value;
            }
        }
        
        public Browser Browser {
            get {
                return this.browserField;
            }
            set {
                this.browserField = value;
            }
        }
        
        public BrowserTable BrowserTable {
            get {
                return this.browserTableField;
            }
            set {
                this.browserTableField = value;
            }
        }
        
        public RichClient RichClient {
            get {
                return this.richClientField;
            }
            set {
                this.richClientField = value;
            }
        }
        
        public RichClientTable RichClientTable {
            get {
                return this.richClientTableField;
            }
            set {
                this.richClientTableField = value;
            }
        }
        
        public TextBased TextBased {
            get {
                return this.textBasedField;
            }
            set {
                this.textBasedField = value;
            }
        }
        
        public PropertyListTypeNullAllowed NullAllowed {
            get {
                return this.nullAllowedField;
            }
            set {
                this.nullAllowedField = value;
            }
        }
        
        public PropertyListTypeNullValue NullValue {
            get {
                return this.nullValueField;
            }
            set {
                this.nullValueField = value;
            }
        }
        
        public PropertyListTypeNullDisplay NullDisplay {
            get {
                return this.nullDisplayField;
            }
            set {
                this.nullDisplayField = value;
            }
        }
        
        public PropertyListTypeNullDefault NullDefault {
            get {
                return this.nullDefaultField;
            }
            set {
                this.nullDefaultField = value;
            }
        }
        
        public PropertyListTypeSubTaskNumber SubTaskNumber {
            get {
                return this.subTaskNumberField;
            }
            set {
                this.subTaskNumberField = value;
            }
        }
        
        public PropertyListTypeDefaultValue DefaultValue {
            get {
                return this.defaultValueField;
            }
            set {
                this.defaultValueField = value;
            }
        }
        
        public PropertyListTypeHelpCommand HelpCommand {
            get {
                return this.helpCommandField;
            }
            set {
                this.helpCommandField = value;
            }
        }
        
        public PropertyListTypeURL URL {
            get {
                return this.uRLField;
            }
            set {
                this.uRLField = value;
            }
        }
        
        public PropertyListTypeToken Token {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;
            }
        }
        
        public PropertyListTypeSelectMode SelectMode {
            get {
                return this.selectModeField;
            }
            set {
                this.selectModeField = value;
            }
        }
        
        public PropertyListTypeDatabaseDefault DatabaseDefault {
            get {
                return this.databaseDefaultField;
            }
            set {
                this.databaseDefaultField = value;
            }
        }
        
        public PropertyListTypeCharSet CharSet {
            get {
                return this.charSetField;
            }
            set {
                this.charSetField = value;
            }
        }
        
        public StoredAs StoredAs {
            get {
                return this.storedAsField;
            }
            set {
                this.storedAsField = value;
            }
        }
        
        public Size Size {
            get {
                return this.sizeField;
            }
            set {
                this.sizeField = value;
            }
        }
        
        public _Flip _Flip {
            get {
                return this._FlipField;
            }
            set {
                this._FlipField = value;
            }
        }
        
        public ModifyInQuery ModifyInQuery {
            get {
                return this.modifyInQueryField;
            }
            set {
                this.modifyInQueryField = value;
            }
        }
        
        public Style Style {
            get {
                return this.styleField;
            }
            set {
                this.styleField = value;
            }
        }
        
        public HorizontalAlignment HorizontalAlignment {
            get {
                return this.horizontalAlignmentField;
            }
            set {
                this.horizontalAlignmentField = value;
            }
        }
        
        public PropertyListTypeMultiline Multiline {
            get {
                return this.multilineField;
            }
            set {
                this.multilineField = value;
            }
        }
        
        public PropertyListType_VerticalScroll _VerticalScroll {
            get {
                return this._VerticalScrollField;
            }
            set {
                this._VerticalScrollField = value;
            }
        }
        
        public PropertyListTypeChoiceColumns ChoiceColumns {
            get {
                return this.choiceColumnsField;
            }
            set {
                this.choiceColumnsField = value;
            }
        }
        
        public PropertyListTypeVerticalAlignment VerticalAlignment {
            get {
                return this.verticalAlignmentField;
            }
            set {
                this.verticalAlignmentField = value;
            }
        }
        
        public PropertyListType_VerticalAlignment _VerticalAlignment {
            get {
                return this._VerticalAlignmentField;
            }
            set {
                this._VerticalAlignmentField = value;
            }
        }
        
        public PropertyListTypeMultiLineEdit MultiLineEdit {
            get {
                return this.multiLineEditField;
            }
            set {
                this.multiLineEditField = value;
            }
        }
        
        public Format Format {
            get {
                return this.formatField;
            }
            set {
                this.formatField = value;
            }
        }
        
        public Attribute Attribute {
            get {
                return this.attributeField;
            }
            set {
                this.attributeField = value;
            }
        }
        
        public PropertyListTypeTabControlSide TabControlSide {
            get {
                return this.tabControlSideField;
            }
            set {
                this.tabControlSideField = value;
            }
        }
        
        public PropertyListTypeImageListFileName ImageListFileName {
            get {
                return this.imageListFileNameField;
            }
            set {
                this.imageListFileNameField = value;
            }
        }
        
        public SourceTable SourceTable {
            get {
                return this.sourceTableField;
            }
            set {
                this.sourceTableField = value;
            }
        }
        
        public DisplayField DisplayField {
            get {
                return this.displayFieldField;
            }
            set {
                this.displayFieldField = value;
            }
        }
        
        public LinkedField LinkedField {
            get {
                return this.linkedFieldField;
            }
            set {
                this.linkedFieldField = value;
            }
        }
        
        public Index Index {
            get {
                return this.indexField;
            }
            set {
                this.indexField = value;
            }
        }
        
        public _FieldRangePosition _FieldRangePosition {
            get {
                return this._FieldRangePositionField;
            }
            set {
                this._FieldRangePositionField = value;
            }
        }
        
        public FieldRanges FieldRanges {
            get {
                return this.fieldRangesField;
            }
            set {
                this.fieldRangesField = value;
            }
        }
        
        public PropertyListTypeSort Sort {
            get {
                return this.sortField;
            }
            set {
                this.sortField = value;
            }
        }
        
        public RaiseEvent RaiseEvent {
            get {
                return this.raiseEventField;
            }
            set {
                this.raiseEventField = value;
            }
        }
        
        public TabInto TabInto {
            get {
                return this.tabIntoField;
            }
            set {
                this.tabIntoField = value;
            }
        }
        
        public _TabInto _TabInto {
            get {
                return this._TabIntoField;
            }
            set {
                this._TabIntoField = value;
            }
        }
        
        public AllowDrag AllowDrag {
            get {
                return this.allowDragField;
            }
            set {
                this.allowDragField = value;
            }
        }
        
        public PropertyListTypeSelectionMode SelectionMode {
            get {
                return this.selectionModeField;
            }
            set {
                this.selectionModeField = value;
            }
        }
        
        public DisplayList DisplayList {
            get {
                return this.displayListField;
            }
            set {
                this.displayListField = value;
            }
        }
        
        public VisibleLayersList VisibleLayersList {
            get {
                return this.visibleLayersListField;
            }
            set {
                this.visibleLayersListField = value;
            }
        }
        
        public _AllowParking _AllowParking {
            get {
                return this._AllowParkingField;
            }
            set {
                this._AllowParkingField = value;
            }
        }
        
        public AllowParking AllowParking {
            get {
                return this.allowParkingField;
            }
            set {
                this.allowParkingField = value;
            }
        }
        
        public AllowedDirection AllowedDirection {
            get {
                return this.allowedDirectionField;
            }
            set {
                this.allowedDirectionField = value;
            }
        }
        
        public PropertyListTypeHotTrack HotTrack {
            get {
                return this.hotTrackField;
            }
            set {
                this.hotTrackField = value;
            }
        }
        
        public PropertyListTypeTabsWidth TabsWidth {
            get {
                return this.tabsWidthField;
            }
            set {
                this.tabsWidthField = value;
            }
        }
        
        public PropertyListTypeImageListIndexes ImageListIndexes {
            get {
                return this.imageListIndexesField;
            }
            set {
                this.imageListIndexesField = value;
            }
        }
        
        public DefaultImageFile DefaultImageFile {
            get {
                return this.defaultImageFileField;
            }
            set {
                this.defaultImageFileField = value;
            }
        }
        
        public ImageStyle ImageStyle {
            get {
                return this.imageStyleField;
            }
            set {
                this.imageStyleField = value;
            }
        }
        
        public PropertyListType_Dec _Dec {
            get {
                return this._DecField;
            }
            set {
                this._DecField = value;
            }
        }
        
        public PropertyListType_Whole _Whole {
            get {
                return this._WholeField;
            }
            set {
                this._WholeField = value;
            }
        }
        
        public PropertyListType_Negative _Negative {
            get {
                return this._NegativeField;
            }
            set {
                this._NegativeField = value;
            }
        }
        
        public _FieldStyle _FieldStyle {
            get {
                return this._FieldStyleField;
            }
            set {
                this._FieldStyleField = value;
            }
        }
        
        public PropertyListTypeContent Content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }
        
        public PropertyListTypeSubObjectName SubObjectName {
            get {
                return this.subObjectNameField;
            }
            set {
                this.subObjectNameField = value;
            }
        }
        
        public TypeLibrary TypeLibrary {
            get {
                return this.typeLibraryField;
            }
            set {
                this.typeLibraryField = value;
            }
        }
        
        public ObjectName ObjectName {
            get {
                return this.objectNameField;
            }
            set {
                this.objectNameField = value;
            }
        }
        
        public PropertyListTypeActivexDefault ActivexDefault {
            get {
                return this.activexDefaultField;
            }
            set {
                this.activexDefaultField = value;
            }
        }
        
        public PropertyListType_COMLicenseKey _COMLicenseKey {
            get {
                return this._COMLicenseKeyField;
            }
            set {
                this._COMLicenseKeyField = value;
            }
        }
        
        public PropertyListTypeDbColumnName DbColumnName {
            get {
                return this.dbColumnNameField;
            }
            set {
                this.dbColumnNameField = value;
            }
        }
        
        public PropertyListTypeSortable Sortable {
            get {
                return this.sortableField;
            }
            set {
                this.sortableField = value;
            }
        }
        
        public PropertyListTypeMarkingColumn MarkingColumn {
            get {
                return this.markingColumnField;
            }
            set {
                this.markingColumnField = value;
            }
        }
        
        public Type Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public PropertyListTypeUserType UserType {
            get {
                return this.userTypeField;
            }
            set {
                this.userTypeField = value;
            }
        }
        
        public Text Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
        
        public Left Left {
            get {
                return this.leftField;
            }
            set {
                this.leftField = value;
            }
        }
        
        public PropertyListTypeTop Top {
            get {
                return this.topField;
            }
            set {
                this.topField = value;
            }
        }
        
        public PropertyListTypeArea Area {
            get {
                return this.areaField;
            }
            set {
                this.areaField = value;
            }
        }
        
        public PropertyListTypeExpandForm ExpandForm {
            get {
                return this.expandFormField;
            }
            set {
                this.expandFormField = value;
            }
        }
        
        public Width Width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        public Height Height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
        
        public PropertyListType_ScrollBar _ScrollBar {
            get {
                return this._ScrollBarField;
            }
            set {
                this._ScrollBarField = value;
            }
        }
        
        public PropertyListType_Font _Font {
            get {
                return this._FontField;
            }
            set {
                this._FontField = value;
            }
        }
        
        public PropertyListTypeDescriptionVariable DescriptionVariable {
            get {
                return this.descriptionVariableField;
            }
            set {
                this.descriptionVariableField = value;
            }
        }
        
        public PropertyListTypeMultiLine MultiLine {
            get {
                return this.multiLineField;
            }
            set {
                this.multiLineField = value;
            }
        }
        
        public PropertyListTypeVisible Visible {
            get {
                return this.visibleField;
            }
            set {
                this.visibleField = value;
            }
        }
        
        public PropertyListTypeFileName FileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }
        
        public PropertyListTypeTagsTable TagsTable {
            get {
                return this.tagsTableField;
            }
            set {
                this.tagsTableField = value;
            }
        }
        
        public PropertyListTypeTitleBar TitleBar {
            get {
                return this.titleBarField;
            }
            set {
                this.titleBarField = value;
            }
        }
        
        public PropertyListTypeSystemMenu SystemMenu {
            get {
                return this.systemMenuField;
            }
            set {
                this.systemMenuField = value;
            }
        }
        
        public PropertyListTypeMinimizeButton MinimizeButton {
            get {
                return this.minimizeButtonField;
            }
            set {
                this.minimizeButtonField = value;
            }
        }
        
        public PropertyListTypeMaximizeButton MaximizeButton {
            get {
                return this.maximizeButtonField;
            }
            set {
                this.maximizeButtonField = value;
            }
        }
        
        public FormUnits FormUnits {
            get {
                return this.formUnitsField;
            }
            set {
                this.formUnitsField = value;
            }
        }
        
        public VerticalFactor VerticalFactor {
            get {
                return this.verticalFactorField;
            }
            set {
                this.verticalFactorField = value;
            }
        }
        
        public HorizontalFactor HorizontalFactor {
            get {
                return this.horizontalFactorField;
            }
            set {
                this.horizontalFactorField = value;
            }
        }
        
        public ShowGrid ShowGrid {
            get {
                return this.showGridField;
            }
            set {
                this.showGridField = value;
            }
        }
        
        public GridX GridX {
            get {
                return this.gridXField;
            }
            set {
                this.gridXField = value;
            }
        }
        
        public GridY GridY {
            get {
                return this.gridYField;
            }
            set {
                this.gridYField = value;
            }
        }
        
        public AveragePalette AveragePalette {
            get {
                return this.averagePaletteField;
            }
            set {
                this.averagePaletteField = value;
            }
        }
        
        public PropertyListTypeWallpaper Wallpaper {
            get {
                return this.wallpaperField;
            }
            set {
                this.wallpaperField = value;
            }
        }
        
        public _Visual _Visual {
            get {
                return this._VisualField;
            }
            set {
                this._VisualField = value;
            }
        }
        
        public _Orientation _Orientation {
            get {
                return this._OrientationField;
            }
            set {
                this._OrientationField = value;
            }
        }
        
        public PropertyListTypeX1 X1 {
            get {
                return this.x1Field;
            }
            set {
                this.x1Field = value;
            }
        }
        
        public PropertyListTypeY1 Y1 {
            get {
                return this.y1Field;
            }
            set {
                this.y1Field = value;
            }
        }
        
        public PropertyListTypeX2 X2 {
            get {
                return this.x2Field;
            }
            set {
                this.x2Field = value;
            }
        }
        
        public PropertyListTypeY2 Y2 {
            get {
                return this.y2Field;
            }
            set {
                this.y2Field = value;
            }
        }
        
        public PropertyListType_StaticType _StaticType {
            get {
                return this._StaticTypeField;
            }
            set {
                this._StaticTypeField = value;
            }
        }
        
        public PropertyListType_Style _Style {
            get {
                return this._StyleField;
            }
            set {
                this._StyleField = value;
            }
        }
        
        public PropertyListType_LineStyle _LineStyle {
            get {
                return this._LineStyleField;
            }
            set {
                this._LineStyleField = value;
            }
        }
        
        public PropertyListTypeFont Font {
            get {
                return this.fontField;
            }
            set {
                this.fontField = value;
            }
        }
        
        public PropertyListTypeColor Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        public PropertyListType_Color _Color {
            get {
                return this._ColorField;
            }
            set {
                this._ColorField = value;
            }
        }
        
        public HoveringColor HoveringColor {
            get {
                return this.hoveringColorField;
            }
            set {
                this.hoveringColorField = value;
            }
        }
        
        public VisitedColor VisitedColor {
            get {
                return this.visitedColorField;
            }
            set {
                this.visitedColorField = value;
            }
        }
        
        public HelpScreen HelpScreen {
            get {
                return this.helpScreenField;
            }
            set {
                this.helpScreenField = value;
            }
        }
        
        public BorderStyle BorderStyle {
            get {
                return this.borderStyleField;
            }
            set {
                this.borderStyleField = value;
            }
        }
        
        public PropertyListTypeFitToMdi FitToMdi {
            get {
                return this.fitToMdiField;
            }
            set {
                this.fitToMdiField = value;
            }
        }
        
        public PropertyListTypeRepeatedLines RepeatedLines {
            get {
                return this.repeatedLinesField;
            }
            set {
                this.repeatedLinesField = value;
            }
        }
        
        public PropertyListTypeHTMLFile HTMLFile {
            get {
                return this.hTMLFileField;
            }
            set {
                this.hTMLFileField = value;
            }
        }
        
        public PropertyListType_Hyperlink _Hyperlink {
            get {
                return this._HyperlinkField;
            }
            set {
                this._HyperlinkField = value;
            }
        }
        
        public PropertyListType_ArrangeTableOnLink _ArrangeTableOnLink {
            get {
                return this._ArrangeTableOnLinkField;
            }
            set {
                this._ArrangeTableOnLinkField = value;
            }
        }
        
        public PropertyListType_Area _Area {
            get {
                return this._AreaField;
            }
            set {
                this._AreaField = value;
            }
        }
        
        public _Comment _Comment {
            get {
                return this._CommentField;
            }
            set {
                this._CommentField = value;
            }
        }
        
        public _SplitterSet _SplitterSet {
            get {
                return this._SplitterSetField;
            }
            set {
                this._SplitterSetField = value;
            }
        }
        
        public PropertyListTypeStartupPosition StartupPosition {
            get {
                return this.startupPositionField;
            }
            set {
                this.startupPositionField = value;
            }
        }
        
        public AllowDrop AllowDrop {
            get {
                return this.allowDropField;
            }
            set {
                this.allowDropField = value;
            }
        }
        
        public PropertyListTypeSplitWindow SplitWindow {
            get {
                return this.splitWindowField;
            }
            set {
                this.splitWindowField = value;
            }
        }
        
        public PropertyListTypePrimaryDisplay PrimaryDisplay {
            get {
                return this.primaryDisplayField;
            }
            set {
                this.primaryDisplayField = value;
            }
        }
        
        public PropertyListType_SplitWindowChild _SplitWindowChild {
            get {
                return this._SplitWindowChildField;
            }
            set {
                this._SplitWindowChildField = value;
            }
        }
        
        public PropertyListTypeXmlOutput XmlOutput {
            get {
                return this.xmlOutputField;
            }
            set {
                this.xmlOutputField = value;
            }
        }
        
        public PropertyListTypeSplitterOffset SplitterOffset {
            get {
                return this.splitterOffsetField;
            }
            set {
                this.splitterOffsetField = value;
            }
        }
        
        public PropertyListTypeSplitterPlacement SplitterPlacement {
            get {
                return this.splitterPlacementField;
            }
            set {
                this.splitterPlacementField = value;
            }
        }
        
        public PropertyListTypeData Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        public FormName FormName {
            get {
                return this.formNameField;
            }
            set {
                this.formNameField = value;
            }
        }
        
        public PropertyListType_TabbingOrder _TabbingOrder {
            get {
                return this._TabbingOrderField;
            }
            set {
                this._TabbingOrderField = value;
            }
        }
        
        public PropertyListTypeWindowType WindowType {
            get {
                return this.windowTypeField;
            }
            set {
                this.windowTypeField = value;
            }
        }
        
        public PropertyListTypePulldownMenu PulldownMenu {
            get {
                return this.pulldownMenuField;
            }
            set {
                this.pulldownMenuField = value;
            }
        }
        
        public PropertyListTypeDisplayToolbar DisplayToolbar {
            get {
                return this.displayToolbarField;
            }
            set {
                this.displayToolbarField = value;
            }
        }
        
        public PropertyListTypeDisplayStatusBar DisplayStatusBar {
            get {
                return this.displayStatusBarField;
            }
            set {
                this.displayStatusBarField = value;
            }
        }
        
        public PropertyListTypeStartupMode StartupMode {
            get {
                return this.startupModeField;
            }
            set {
                this.startupModeField = value;
            }
        }
        
        public PropertyListTypeDisplayMenu DisplayMenu {
            get {
                return this.displayMenuField;
            }
            set {
                this.displayMenuField = value;
            }
        }
        
        public ContextMenu ContextMenu {
            get {
                return this.contextMenuField;
            }
            set {
                this.contextMenuField = value;
            }
        }
        
        public PropertyListTypePrimaryMinSize PrimaryMinSize {
            get {
                return this.primaryMinSizeField;
            }
            set {
                this.primaryMinSizeField = value;
            }
        }
        
        public PropertyListTypeSecondayMinSize SecondayMinSize {
            get {
                return this.secondayMinSizeField;
            }
            set {
                this.secondayMinSizeField = value;
            }
        }
        
        public PropertyListType_DefaultButton _DefaultButton {
            get {
                return this._DefaultButtonField;
            }
            set {
                this._DefaultButtonField = value;
            }
        }
        
        public PropertyListTypeSplitterStyle SplitterStyle {
            get {
                return this.splitterStyleField;
            }
            set {
                this.splitterStyleField = value;
            }
        }
        
        public PropertyListTypeMinimumWidth MinimumWidth {
            get {
                return this.minimumWidthField;
            }
            set {
                this.minimumWidthField = value;
            }
        }
        
        public PropertyListTypeMinimumHeight MinimumHeight {
            get {
                return this.minimumHeightField;
            }
            set {
                this.minimumHeightField = value;
            }
        }
        
        public PropertyListTypeVerticalPlacement VerticalPlacement {
            get {
                return this.verticalPlacementField;
            }
            set {
                this.verticalPlacementField = value;
            }
        }
        
        public PropertyListTypeHorizontalPlacement HorizontalPlacement {
            get {
                return this.horizontalPlacementField;
            }
            set {
                this.horizontalPlacementField = value;
            }
        }
        
        public PropertyListTypeShowInWindowMenu ShowInWindowMenu {
            get {
                return this.showInWindowMenuField;
            }
            set {
                this.showInWindowMenuField = value;
            }
        }
        
        public PropertyListType_ContextMenu _ContextMenu {
            get {
                return this._ContextMenuField;
            }
            set {
                this._ContextMenuField = value;
            }
        }
        
        public Tooltip Tooltip {
            get {
                return this.tooltipField;
            }
            set {
                this.tooltipField = value;
            }
        }
        
        public HelpPrompt HelpPrompt {
            get {
                return this.helpPromptField;
            }
            set {
                this.helpPromptField = value;
            }
        }
        
        public SelectProgram SelectProgram {
            get {
                return this.selectProgramField;
            }
            set {
                this.selectProgramField = value;
            }
        }
        
        public Range Range {
            get {
                return this.rangeField;
            }
            set {
                this.rangeField = value;
            }
        }
        
        public Picture Picture {
            get {
                return this.pictureField;
            }
            set {
                this.pictureField = value;
            }
        }
        
        public PropertyListTypeWithBorder WithBorder {
            get {
                return this.withBorderField;
            }
            set {
                this.withBorderField = value;
            }
        }
        
        public PropertyListTypeFrameSetSpacing FrameSetSpacing {
            get {
                return this.frameSetSpacingField;
            }
            set {
                this.frameSetSpacingField = value;
            }
        }
        
        public PropertyListTypeRelativeSize RelativeSize {
            get {
                return this.relativeSizeField;
            }
            set {
                this.relativeSizeField = value;
            }
        }
        
        public PropertyListTypeTabOrder TabOrder {
            get {
                return this.tabOrderField;
            }
            set {
                this.tabOrderField = value;
            }
        }
        
        public PropertyListTypeDefinition Definition {
            get {
                return this.definitionField;
            }
            set {
                this.definitionField = value;
            }
        }
        
        public PropertyListTypeDefaultStorage DefaultStorage {
            get {
                return this.defaultStorageField;
            }
            set {
                this.defaultStorageField = value;
            }
        }
        
        public PropertyListTypeStaticType StaticType {
            get {
                return this.staticTypeField;
            }
            set {
                this.staticTypeField = value;
            }
        }
        
        public PropertyListTypeLine3D Line3D {
            get {
                return this.line3DField;
            }
            set {
                this.line3DField = value;
            }
        }
        
        public PropertyListTypeLineWidth LineWidth {
            get {
                return this.lineWidthField;
            }
            set {
                this.lineWidthField = value;
            }
        }
        
        public PropertyListTypeExpansionWindow ExpansionWindow {
            get {
                return this.expansionWindowField;
            }
            set {
                this.expansionWindowField = value;
            }
        }
        
        public PropertyListTypeControlLayer ControlLayer {
            get {
                return this.controlLayerField;
            }
            set {
                this.controlLayerField = value;
            }
        }
        
        public PropertyListTypeColumnTitle ColumnTitle {
            get {
                return this.columnTitleField;
            }
            set {
                this.columnTitleField = value;
            }
        }
        
        public PropertyListTypeEnabled Enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }
        
        public PropertyListTypeVerticalScroll VerticalScroll {
            get {
                return this.verticalScrollField;
            }
            set {
                this.verticalScrollField = value;
            }
        }
        
        public PropertyListTypeAllowCRInData AllowCRInData {
            get {
                return this.allowCRInDataField;
            }
            set {
                this.allowCRInDataField = value;
            }
        }
        
        public PropertyListTypeTitleHeight TitleHeight {
            get {
                return this.titleHeightField;
            }
            set {
                this.titleHeightField = value;
            }
        }
        
        public PropertyListTypeRowHeight RowHeight {
            get {
                return this.rowHeightField;
            }
            set {
                this.rowHeightField = value;
            }
        }
        
        public PropertyListTypeShowTitle ShowTitle {
            get {
                return this.showTitleField;
            }
            set {
                this.showTitleField = value;
            }
        }
        
        public PropertyListTypeElements Elements {
            get {
                return this.elementsField;
            }
            set {
                this.elementsField = value;
            }
        }
        
        public PropertyListTypeFixSizeTable FixSizeTable {
            get {
                return this.fixSizeTableField;
            }
            set {
                this.fixSizeTableField = value;
            }
        }
        
        public PropertyListTypeTitleOnEveryPage TitleOnEveryPage {
            get {
                return this.titleOnEveryPageField;
            }
            set {
                this.titleOnEveryPageField = value;
            }
        }
        
        public PropertyListTypeMultiMarking MultiMarking {
            get {
                return this.multiMarkingField;
            }
            set {
                this.multiMarkingField = value;
            }
        }
        
        public PropertyListType_WindowWidth _WindowWidth {
            get {
                return this._WindowWidthField;
            }
            set {
                this._WindowWidthField = value;
            }
        }
        
        public PropertyListType_BottomPositionInterval _BottomPositionInterval {
            get {
                return this._BottomPositionIntervalField;
            }
            set {
                this._BottomPositionIntervalField = value;
            }
        }
        
        public PropertyListTypeKeepWidth KeepWidth {
            get {
                return this.keepWidthField;
            }
            set {
                this.keepWidthField = value;
            }
        }
        
        public PropertyListType_LastDivider _LastDivider {
            get {
                return this._LastDividerField;
            }
            set {
                this._LastDividerField = value;
            }
        }
        
        public PropertyListTypeAllowColumnResize AllowColumnResize {
            get {
                return this.allowColumnResizeField;
            }
            set {
                this.allowColumnResizeField = value;
            }
        }
        
        public PropertyListType_Before900Version _Before900Version {
            get {
                return this._Before900VersionField;
            }
            set {
                this._Before900VersionField = value;
            }
        }
        
        public PropertyListType_FieldPhysical _FieldPhysical {
            get {
                return this._FieldPhysicalField;
            }
            set {
                this._FieldPhysicalField = value;
            }
        }
        
        public PropertyListTypeUpdateStyle UpdateStyle {
            get {
                return this.updateStyleField;
            }
            set {
                this.updateStyleField = value;
            }
        }
        
        public PropertyListTypeDatabaseInformation DatabaseInformation {
            get {
                return this.databaseInformationField;
            }
            set {
                this.databaseInformationField = value;
            }
        }
        
        public PropertyListTypeImageFileName ImageFileName {
            get {
                return this.imageFileNameField;
            }
            set {
                this.imageFileNameField = value;
            }
        }
        
        public PropertyListTypeRadioButtonAppearance RadioButtonAppearance {
            get {
                return this.radioButtonAppearanceField;
            }
            set {
                this.radioButtonAppearanceField = value;
            }
        }
        
        public PropertyListTypePasswordEdit PasswordEdit {
            get {
                return this.passwordEditField;
            }
            set {
                this.passwordEditField = value;
            }
        }
        
        public PropertyListTypePartOfDatetime PartOfDatetime {
            get {
                return this.partOfDatetimeField;
            }
            set {
                this.partOfDatetimeField = value;
            }
        }
        
        public PropertyListTypeXsdType XsdType {
            get {
                return this.xsdTypeField;
            }
            set {
                this.xsdTypeField = value;
            }
        }
        
        public PropertyListType_MaxOccurs _MaxOccurs {
            get {
                return this._MaxOccursField;
            }
            set {
                this._MaxOccursField = value;
            }
        }
        
        public PropertyListType_XsdOptional _XsdOptional {
            get {
                return this._XsdOptionalField;
            }
            set {
                this._XsdOptionalField = value;
            }
        }
        
        public PropertyListTypeIsAttribute IsAttribute {
            get {
                return this.isAttributeField;
            }
            set {
                this.isAttributeField = value;
            }
        }
        
        public PropertyListTypeName Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public PropertyListType_XsdUnderViewCompound _XsdUnderViewCompound {
            get {
                return this._XsdUnderViewCompoundField;
            }
            set {
                this._XsdUnderViewCompoundField = value;
            }
        }
        
        public PropertyListType_FieldIndex _FieldIndex {
            get {
                return this._FieldIndexField;
            }
            set {
                this._FieldIndexField = value;
            }
        }
        
        public PropertyListType_Recursive _Recursive {
            get {
                return this._RecursiveField;
            }
            set {
                this._RecursiveField = value;
            }
        }
        
        public PropertyListType_Compound _Compound {
            get {
                return this._CompoundField;
            }
            set {
                this._CompoundField = value;
            }
        }
        
        public PropertyListType_XSDAlias _XSDAlias {
            get {
                return this._XSDAliasField;
            }
            set {
                this._XSDAliasField = value;
            }
        }
        
        public PropertyListType_XsdInView _XsdInView {
            get {
                return this._XsdInViewField;
            }
            set {
                this._XsdInViewField = value;
            }
        }
        
        public PropertyListType_XsdCanBeInView _XsdCanBeInView {
            get {
                return this._XsdCanBeInViewField;
            }
            set {
                this._XsdCanBeInViewField = value;
            }
        }
        
        public PropertyListType_XsdHasInViewSimples _XsdHasInViewSimples {
            get {
                return this._XsdHasInViewSimplesField;
            }
            set {
                this._XsdHasInViewSimplesField = value;
            }
        }
        
        public PropertyListType_XsdShouldTraverseDom _XsdShouldTraverseDom {
            get {
                return this._XsdShouldTraverseDomField;
            }
            set {
                this._XsdShouldTraverseDomField = value;
            }
        }
        
        public PropertyListType_XsdRecursionFld _XsdRecursionFld {
            get {
                return this._XsdRecursionFldField;
            }
            set {
                this._XsdRecursionFldField = value;
            }
        }
        
        public PropertyListType_Data _Data {
            get {
                return this._DataField;
            }
            set {
                this._DataField = value;
            }
        }
        
        public PropertyListType_ControlName _ControlName {
            get {
                return this._ControlNameField;
            }
            set {
                this._ControlNameField = value;
            }
        }
        
        public PropertyListTypeHyperlink Hyperlink {
            get {
                return this.hyperlinkField;
            }
            set {
                this.hyperlinkField = value;
            }
        }
        
        public PropertyListTypeArguments Arguments {
            get {
                return this.argumentsField;
            }
            set {
                this.argumentsField = value;
            }
        }
        
        public PropertyListTypeConnectTo ConnectTo {
            get {
                return this.connectToField;
            }
            set {
                this.connectToField = value;
            }
        }
        
        public PropertyListTypeTaskNumber TaskNumber {
            get {
                return this.taskNumberField;
            }
            set {
                this.taskNumberField = value;
            }
        }
        
        public PropertyListTypeLineDivider LineDivider {
            get {
                return this.lineDividerField;
            }
            set {
                this.lineDividerField = value;
            }
        }
        
        public PropertyListTypeColumnDivider ColumnDivider {
            get {
                return this.columnDividerField;
            }
            set {
                this.columnDividerField = value;
            }
        }
        
        public PropertyListTypeTableInWindow TableInWindow {
            get {
                return this.tableInWindowField;
            }
            set {
                this.tableInWindowField = value;
            }
        }
        
        public PropertyListTypeRowHighlightStyle RowHighlightStyle {
            get {
                return this.rowHighlightStyleField;
            }
            set {
                this.rowHighlightStyleField = value;
            }
        }
        
        public PropertyListTypeBottomPositionInterval BottomPositionInterval {
            get {
                return this.bottomPositionIntervalField;
            }
            set {
                this.bottomPositionIntervalField = value;
            }
        }
        
        public PropertyListTypeHorizontalScroll HorizontalScroll {
            get {
                return this.horizontalScrollField;
            }
            set {
                this.horizontalScrollField = value;
            }
        }
        
        public PropertyListTypeShowScrollBars ShowScrollBars {
            get {
                return this.showScrollBarsField;
            }
            set {
                this.showScrollBarsField = value;
            }
        }
        
        public PropertyListTypeAutoWide AutoWide {
            get {
                return this.autoWideField;
            }
            set {
                this.autoWideField = value;
            }
        }
        
        public PropertyListTypeButtonStyle ButtonStyle {
            get {
                return this.buttonStyleField;
            }
            set {
                this.buttonStyleField = value;
            }
        }
        
        public PropertyListTypeParkOnClick ParkOnClick {
            get {
                return this.parkOnClickField;
            }
            set {
                this.parkOnClickField = value;
            }
        }
        
        public PropertyListTypeRowHighlight RowHighlight {
            get {
                return this.rowHighlightField;
            }
            set {
                this.rowHighlightField = value;
            }
        }
        
        public WallpaperStyle WallpaperStyle {
            get {
                return this.wallpaperStyleField;
            }
            set {
                this.wallpaperStyleField = value;
            }
        }
        
        public Border Border {
            get {
                return this.borderField;
            }
            set {
                this.borderField = value;
            }
        }
        
        public MultilineWordwrapScroll MultilineWordwrapScroll {
            get {
                return this.multilineWordwrapScrollField;
            }
            set {
                this.multilineWordwrapScrollField = value;
            }
        }
        
        public PropertyListTypeSetTableColorBy SetTableColorBy {
            get {
                return this.setTableColorByField;
            }
            set {
                this.setTableColorByField = value;
            }
        }
        
        public PropertyListTypeAlternatingBgColor AlternatingBgColor {
            get {
                return this.alternatingBgColorField;
            }
            set {
                this.alternatingBgColorField = value;
            }
        }
        
        public PropertyListTypeAutomaticRefresh AutomaticRefresh {
            get {
                return this.automaticRefreshField;
            }
            set {
                this.automaticRefreshField = value;
            }
        }
        
        public PropertyListTypeRefreshHidden RefreshHidden {
            get {
                return this.refreshHiddenField;
            }
            set {
                this.refreshHiddenField = value;
            }
        }
        
        public PropertyListTypeAutoFit AutoFit {
            get {
                return this.autoFitField;
            }
            set {
                this.autoFitField = value;
            }
        }
        
        public PropertyListTypeRaiseAt RaiseAt {
            get {
                return this.raiseAtField;
            }
            set {
                this.raiseAtField = value;
            }
        }
        
        public PropertyListTypeRootValue RootValue {
            get {
                return this.rootValueField;
            }
            set {
                this.rootValueField = value;
            }
        }
        
        public PropertyListTypeShowRoot ShowRoot {
            get {
                return this.showRootField;
            }
            set {
                this.showRootField = value;
            }
        }
        
        public PropertyListTypeNodeId NodeId {
            get {
                return this.nodeIdField;
            }
            set {
                this.nodeIdField = value;
            }
        }
        
        public PropertyListTypeParentId ParentId {
            get {
                return this.parentIdField;
            }
            set {
                this.parentIdField = value;
            }
        }
        
        public PropertyListType_SingleExpand _SingleExpand {
            get {
                return this._SingleExpandField;
            }
            set {
                this._SingleExpandField = value;
            }
        }
        
        public PropertyListTypeNodePreload NodePreload {
            get {
                return this.nodePreloadField;
            }
            set {
                this.nodePreloadField = value;
            }
        }
        
        public PropertyListTypeCheckboxMainStyle CheckboxMainStyle {
            get {
                return this.checkboxMainStyleField;
            }
            set {
                this.checkboxMainStyleField = value;
            }
        }
        
        public PropertyListTypeThreeStates ThreeStates {
            get {
                return this.threeStatesField;
            }
            set {
                this.threeStatesField = value;
            }
        }
        
        public PropertyListTypeRowHighlightColor RowHighlightColor {
            get {
                return this.rowHighlightColorField;
            }
            set {
                this.rowHighlightColorField = value;
            }
        }
        
        public PropertyListTypeInstantiation Instantiation {
            get {
                return this.instantiationField;
            }
            set {
                this.instantiationField = value;
            }
        }
        
        public PropertyListTypeX X {
            get {
                return this.xField;
            }
            set {
                this.xField = value;
            }
        }
        
        public PropertyListTypeY Y {
            get {
                return this.yField;
            }
            set {
                this.yField = value;
            }
        }
        
        public PropertyListType_TitleHeight _TitleHeight {
            get {
                return this._TitleHeightField;
            }
            set {
                this._TitleHeightField = value;
            }
        }
        
        public PropertyListType_AllowColumnReorder _AllowColumnReorder {
            get {
                return this._AllowColumnReorderField;
            }
            set {
                this._AllowColumnReorderField = value;
            }
        }
        
        public PropertyListType_TableInWindow _TableInWindow {
            get {
                return this._TableInWindowField;
            }
            set {
                this._TableInWindowField = value;
            }
        }
        
        public PropertyListType_Sortable _Sortable {
            get {
                return this._SortableField;
            }
            set {
                this._SortableField = value;
            }
        }
        
        public PropertyListTypeDefaultButton DefaultButton {
            get {
                return this.defaultButtonField;
            }
            set {
                this.defaultButtonField = value;
            }
        }
        
        public PropertyListType_WindowSort _WindowSort {
            get {
                return this._WindowSortField;
            }
            set {
                this._WindowSortField = value;
            }
        }
        
        public PropertyListType_SnapToSize _SnapToSize {
            get {
                return this._SnapToSizeField;
            }
            set {
                this._SnapToSizeField = value;
            }
        }
        
        public PropertyListType_Field_range_pos _Field_range_pos {
            get {
                return this._Field_range_posField;
            }
            set {
                this._Field_range_posField = value;
            }
        }
        
        public PropertyListTypeStudioImageFile StudioImageFile {
            get {
                return this.studioImageFileField;
            }
            set {
                this.studioImageFileField = value;
            }
        }
        
        public PropertyListType_DisplayField _DisplayField {
            get {
                return this._DisplayFieldField;
            }
            set {
                this._DisplayFieldField = value;
            }
        }
        
        public PropertyListType_LinkField _LinkField {
            get {
                return this._LinkFieldField;
            }
            set {
                this._LinkFieldField = value;
            }
        }
        
        public PropertyListType_Index _Index {
            get {
                return this._IndexField;
            }
            set {
                this._IndexField = value;
            }
        }
        
        public PropertyListTypeIsCached IsCached {
            get {
                return this.isCachedField;
            }
            set {
                this.isCachedField = value;
            }
        }
        
        public PropertyListTypeHebrew Hebrew {
            get {
                return this.hebrewField;
            }
            set {
                this.hebrewField = value;
            }
        }
        
        public PropertyListTypeRightToLeft RightToLeft {
            get {
                return this.rightToLeftField;
            }
            set {
                this.rightToLeftField = value;
            }
        }
        
        public PropertyListTypeMouseOverIndication MouseOverIndication {
            get {
                return this.mouseOverIndicationField;
            }
            set {
                this.mouseOverIndicationField = value;
            }
        }
        
        public PropertyListTypeExpandedImageIndex ExpandedImageIndex {
            get {
                return this.expandedImageIndexField;
            }
            set {
                this.expandedImageIndexField = value;
            }
        }
        
        public PropertyListTypeKeepTreeView KeepTreeView {
            get {
                return this.keepTreeViewField;
            }
            set {
                this.keepTreeViewField = value;
            }
        }
        
        public PropertyListTypeDetailsLine DetailsLine {
            get {
                return this.detailsLineField;
            }
            set {
                this.detailsLineField = value;
            }
        }
        
        public PropertyListTypeVisibleLines VisibleLines {
            get {
                return this.visibleLinesField;
            }
            set {
                this.visibleLinesField = value;
            }
        }
        
        public PropertyListTypeLastDivider LastDivider {
            get {
                return this.lastDividerField;
            }
            set {
                this.lastDividerField = value;
            }
        }
        
        public PropertyListTypeImageEffects ImageEffects {
            get {
                return this.imageEffectsField;
            }
            set {
                this.imageEffectsField = value;
            }
        }
        
        public PropertyListTypeOleClass OleClass {
            get {
                return this.oleClassField;
            }
            set {
                this.oleClassField = value;
            }
        }
        
        public PropertyListTypeAutoLinkUpdate AutoLinkUpdate {
            get {
                return this.autoLinkUpdateField;
            }
            set {
                this.autoLinkUpdateField = value;
            }
        }
        
        public PropertyListTypeAllowColumnReorder AllowColumnReorder {
            get {
                return this.allowColumnReorderField;
            }
            set {
                this.allowColumnReorderField = value;
            }
        }
        
        public PropertyListTypeShowLines ShowLines {
            get {
                return this.showLinesField;
            }
            set {
                this.showLinesField = value;
            }
        }
        
        public PropertyListTypeCollapsedImageIndex CollapsedImageIndex {
            get {
                return this.collapsedImageIndexField;
            }
            set {
                this.collapsedImageIndexField = value;
            }
        }
        
        public PropertyListTypeMagicRowHighlighting MagicRowHighlighting {
            get {
                return this.magicRowHighlightingField;
            }
            set {
                this.magicRowHighlightingField = value;
            }
        }
        
        public PropertyListTypeDefaultClass DefaultClass {
            get {
                return this.defaultClassField;
            }
            set {
                this.defaultClassField = value;
            }
        }
        
        public PropertyListTypeMouseoverClass MouseoverClass {
            get {
                return this.mouseoverClassField;
            }
            set {
                this.mouseoverClassField = value;
            }
        }
        
        public PropertyListTypeMousedownClass MousedownClass {
            get {
                return this.mousedownClassField;
            }
            set {
                this.mousedownClassField = value;
            }
        }
        
        public PropertyListTypeEnableRTF EnableRTF {
            get {
                return this.enableRTFField;
            }
            set {
                this.enableRTFField = value;
            }
        }
        
        public PropertyListTypeScrollBar ScrollBar {
            get {
                return this.scrollBarField;
            }
            set {
                this.scrollBarField = value;
            }
        }
        
        public PropertyListTypeTopBorder TopBorder {
            get {
                return this.topBorderField;
            }
            set {
                this.topBorderField = value;
            }
        }
        
        public PropertyListTypeDisplayOleAs DisplayOleAs {
            get {
                return this.displayOleAsField;
            }
            set {
                this.displayOleAsField = value;
            }
        }
        
        public PropertyListTypeStoreOleAs StoreOleAs {
            get {
                return this.storeOleAsField;
            }
            set {
                this.storeOleAsField = value;
            }
        }
        
        public PropertyListTypeParkedExpandedImageIndex ParkedExpandedImageIndex {
            get {
                return this.parkedExpandedImageIndexField;
            }
            set {
                this.parkedExpandedImageIndexField = value;
            }
        }
        
        public PropertyListTypeParkedCollapsedImageIndex ParkedCollapsedImageIndex {
            get {
                return this.parkedCollapsedImageIndexField;
            }
            set {
                this.parkedCollapsedImageIndexField = value;
            }
        }
        
        public PropertyListTypeUseOleFrameType UseOleFrameType {
            get {
                return this.useOleFrameTypeField;
            }
            set {
                this.useOleFrameTypeField = value;
            }
        }
        
        public PropertyListTypeLineStyle LineStyle {
            get {
                return this.lineStyleField;
            }
            set {
                this.lineStyleField = value;
            }
        }
        
        public PropertyListTypeHelpFilename HelpFilename {
            get {
                return this.helpFilenameField;
            }
            set {
                this.helpFilenameField = value;
            }
        }
        
        public PropertyListTypeLinesAtRoot LinesAtRoot {
            get {
                return this.linesAtRootField;
            }
            set {
                this.linesAtRootField = value;
            }
        }
        
        public PropertyListType_StoredData _StoredData {
            get {
                return this._StoredDataField;
            }
            set {
                this._StoredDataField = value;
            }
        }
        
        public PropertyListTypeFldDesc FldDesc {
            get {
                return this.fldDescField;
            }
            set {
                this.fldDescField = value;
            }
        }
        
        public PropertyListTypeObjectType ObjectType {
            get {
                return this.objectTypeField;
            }
            set {
                this.objectTypeField = value;
            }
        }
        
        public PropertyListType_RealObjectType _RealObjectType {
            get {
                return this._RealObjectTypeField;
            }
            set {
                this._RealObjectTypeField = value;
            }
        }
        
        public PropertyListType_AssemblyId _AssemblyId {
            get {
                return this._AssemblyIdField;
            }
            set {
                this._AssemblyIdField = value;
            }
        }
        
        public PropertyListTypeObjectProperties ObjectProperties {
            get {
                return this.objectPropertiesField;
            }
            set {
                this.objectPropertiesField = value;
            }
        }
        
        public PropertyListType_Repeatable _Repeatable {
            get {
                return this._RepeatableField;
            }
            set {
                this._RepeatableField = value;
            }
        }
        
        public PropertyListTypeShowButtons ShowButtons {
            get {
                return this.showButtonsField;
            }
            set {
                this.showButtonsField = value;
            }
        }
        
        public PropertyListTypeAutoExpand AutoExpand {
            get {
                return this.autoExpandField;
            }
            set {
                this.autoExpandField = value;
            }
        }
        
        public PropertyListTypeRightBorder RightBorder {
            get {
                return this.rightBorderField;
            }
            set {
                this.rightBorderField = value;
            }
        }
        
        public PropertyListType_Width _Width {
            get {
                return this._WidthField;
            }
            set {
                this._WidthField = value;
            }
        }
        
        public PropertyListType_Height _Height {
            get {
                return this._HeightField;
            }
            set {
                this._HeightField = value;
            }
        }
        
        public PropertyListType_BorderWidth _BorderWidth {
            get {
                return this._BorderWidthField;
            }
            set {
                this._BorderWidthField = value;
            }
        }
        
        public PropertyListType_FrameVertical _FrameVertical {
            get {
                return this._FrameVerticalField;
            }
            set {
                this._FrameVerticalField = value;
            }
        }
        
        public PropertyListType_Left _Left {
            get {
                return this._LeftField;
            }
            set {
                this._LeftField = value;
            }
        }
        
        public PropertyListType_Top _Top {
            get {
                return this._TopField;
            }
            set {
                this._TopField = value;
            }
        }
        
        public PropertyListTypeHtmlIntAttribute HtmlIntAttribute {
            get {
                return this.htmlIntAttributeField;
            }
            set {
                this.htmlIntAttributeField = value;
            }
        }
        
        public PropertyListTypeScrollable Scrollable {
            get {
                return this.scrollableField;
            }
            set {
                this.scrollableField = value;
            }
        }
        
        public PropertyListTypeSizeable Sizeable {
            get {
                return this.sizeableField;
            }
            set {
                this.sizeableField = value;
            }
        }
        
        public PropertyListTypeTokenSuffix TokenSuffix {
            get {
                return this.tokenSuffixField;
            }
            set {
                this.tokenSuffixField = value;
            }
        }
        
        public PropertyListTypeTokenPrefix TokenPrefix {
            get {
                return this.tokenPrefixField;
            }
            set {
                this.tokenPrefixField = value;
            }
        }
        
        public PropertyListType_ExpandedImageIndex _ExpandedImageIndex {
            get {
                return this._ExpandedImageIndexField;
            }
            set {
                this._ExpandedImageIndexField = value;
            }
        }
        
        public PropertyListType_CollapsedImageIndex _CollapsedImageIndex {
            get {
                return this._CollapsedImageIndexField;
            }
            set {
                this._CollapsedImageIndexField = value;
            }
        }
        
        public PropertyListTypeFrameName FrameName {
            get {
                return this.frameNameField;
            }
            set {
                this.frameNameField = value;
            }
        }
        
        public PropertyListTypeDefaultStyles DefaultStyles {
            get {
                return this.defaultStylesField;
            }
            set {
                this.defaultStylesField = value;
            }
        }
        
        public PropertyListType_ShowLines _ShowLines {
            get {
                return this._ShowLinesField;
            }
            set {
                this._ShowLinesField = value;
            }
        }
        
        public PropertyListTypePrgTskFrmNum PrgTskFrmNum {
            get {
                return this.prgTskFrmNumField;
            }
            set {
                this.prgTskFrmNumField = value;
            }
        }
        
        public PropertyListType_FrameType _FrameType {
            get {
                return this._FrameTypeField;
            }
            set {
                this._FrameTypeField = value;
            }
        }
        
        public PropertyListTypeSliderStyle SliderStyle {
            get {
                return this.sliderStyleField;
            }
            set {
                this.sliderStyleField = value;
            }
        }
        
        public PropertyListTypeSliderStep SliderStep {
            get {
                return this.sliderStepField;
            }
            set {
                this.sliderStepField = value;
            }
        }
        
        public PropertyListType_ModalWindow _ModalWindow {
            get {
                return this._ModalWindowField;
            }
            set {
                this._ModalWindowField = value;
            }
        }
        
        public PropertyListTypeHelpKey HelpKey {
            get {
                return this.helpKeyField;
            }
            set {
                this.helpKeyField = value;
            }
        }
        
        public PropertyListTypeIMEControl IMEControl {
            get {
                return this.iMEControlField;
            }
            set {
                this.iMEControlField = value;
            }
        }
        
        public PropertyListTypeGradientStyle GradientStyle {
            get {
                return this.gradientStyleField;
            }
            set {
                this.gradientStyleField = value;
            }
        }
        
        public PropertyListTypeGradientColor GradientColor {
            get {
                return this.gradientColorField;
            }
            set {
                this.gradientColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string model {
            get {
                return this.modelField1;
            }
            set {
                this.modelField1 = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FLD_FLAGS {
            get {
                return this.fLD_FLAGSField;
            }
            set {
                this.fLD_FLAGSField = value;
            }
        }
    }
}
