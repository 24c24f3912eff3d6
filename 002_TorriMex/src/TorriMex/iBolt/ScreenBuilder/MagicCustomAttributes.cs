/*
 * Declares the attribute classes that tag properties, and one that tags classes, with
 * screen-building metadata: display order and control type, grouping, combo source, pick list
 * setup, expression typing, checkbox state and dependency on another control. Almost all of them
 * only store the values passed to their constructors. Most values are read-only, so the
 * constructor overload chosen decides what is set, and anything no overload assigns keeps its
 * default. The title attribute is different: it looks up its text through
 * iBResourceConstants.GetString when it is constructed.
 */
using System;
using System.Windows;
namespace TorriMex.iBolt.ScreenBuilder
{
    /// <summary>
    /// AttributeUsage leaves AllowMultiple at its default of false, so a property can carry at most
    /// one of these. Sequense and Controltype have no setters and can be set only through a
    /// constructor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    class iBScreenBuilderAttribute : Attribute
    {
        private int _sequense;
        private ControlType _controltype;
        private int _groupID;
        private string _groupName;
       
        public int Sequense
        {
            get { return _sequense; }
        }
        public ControlType Controltype
        {
            get { return _controltype; }
        }
        /// <summary>
        /// GroupID and GroupName have setters, so they can also be given as named arguments.
        /// Otherwise they stay 0 and null unless the four-argument constructor is used.
        /// </summary>
        public int GroupID
        {
            get { return _groupID; }
            set { _groupID = value; }
        }
        public string GroupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }
        /// <summary>
        /// With no arguments, Sequense is 0 and Controltype is the default value of ControlType.
        /// </summary>
        public iBScreenBuilderAttribute()
        {

        }
        public iBScreenBuilderAttribute(int sequence, ControlType controltype)
        {
            _sequense = sequence;
            _controltype = controltype;
        }
        public iBScreenBuilderAttribute(int sequence, ControlType controltype,Type controlclassname)
        {
            _sequense = sequence;
            _controltype = controltype;
        }
        public iBScreenBuilderAttribute(int sequence, ControlType controltype, int groupID, string groupName)
        {
            _sequense = sequence;
            _controltype = controltype;
            _groupID = groupID;
            _groupName = groupName;
        }

    }
    [AttributeUsage(AttributeTargets.Class)]
    class iBScreenTitleAttribute : Attribute
    {
        private string _title;
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        /// <summary>
        /// The argument is treated as a resource key: Title holds the looked-up string, not the
        /// key. Setting Title afterwards replaces the resolved text.
        /// </summary>
        public iBScreenTitleAttribute(string screentitle)
        {
            _title = iBolt.Resources.iBResourceConstants.GetString(screentitle);
        }
    }
    /// <summary>
    /// Combotype records which constructor supplied the combo source. The Type overload sets
    /// ComboType.Type and ComboClass, and leaves ComboPropertyName null. The string overload sets
    /// ComboType.PropertyName and ComboPropertyName, and leaves ComboClass null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    class iBScreenBuilderComboAttribute:Attribute
    {
        private ComboType _combotype;
        private Type _comboClass;
        private string _comboPropertyName;
        public ComboType Combotype
        {
            get { return _combotype; }
            set { _combotype = value; }
        }
        public Type ComboClass
        {
            get { return _comboClass; }
            set { _comboClass = value; }
        }
        public string ComboPropertyName
        {
            get { return _comboPropertyName; }
            set { _comboPropertyName = value; }
        }
        /// <summary>
        /// Here Combotype keeps the default value of ComboType, and both source members stay null.
        /// </summary>
        public iBScreenBuilderComboAttribute()
        {

        }
        public iBScreenBuilderComboAttribute(Type comboclass)
        {
            _combotype = ComboType.Type;
            _comboClass = comboclass;
        }
        public iBScreenBuilderComboAttribute(string propertyname)
        {
            _combotype = ComboType.PropertyName;
            _comboPropertyName = propertyname;
        }
    }
    /// <summary>
    /// Every member is read-only, so only the constructor overload determines the pick list class,
    /// the XAML class, the filters, the return type and the direction.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    class iBScreenBuilderPickListAttribute : Attribute
    {
        private Type _pickListClass;
        private MagicType _returnDataType;
        private Type _PickListXAMLClass;
        private Direction _direction;
        public PickListFilter Filters { get { return _Filters; } }
        public MagicType ReturnDataType { get { return _returnDataType; } }
        public Direction Direction { get { return _direction; } }
        public Type PickListClass { get { return _pickListClass; } }
        public Type PickListXAMLClass { get { return _PickListXAMLClass; } }
        public string DefaultValue { get { return _defaultValue; } }

        /// <summary>
        /// Overloads that take no filter keep ALLVariables, and DefaultValue starts as the empty
        /// string.
        /// </summary>
        private PickListFilter _Filters = PickListFilter.ALLVariables;
        private string _defaultValue = string.Empty;
        public iBScreenBuilderPickListAttribute()
        { }
        public iBScreenBuilderPickListAttribute(Type picklistclass) 
        { _pickListClass = picklistclass; }
        /// <summary>
        /// Both parameters are Type, so their order matters: the first is stored as
        /// PickListXAMLClass and the second as PickListClass.
        /// </summary>
        public iBScreenBuilderPickListAttribute(Type PickListXAMLClass, Type picklistclass) 
        {
            _PickListXAMLClass = PickListXAMLClass;
            _pickListClass = picklistclass; 
        }
        public iBScreenBuilderPickListAttribute(Type PickListXAMLClass, Type picklistclass, PickListFilter Filters, MagicType returnDataType) 
        { _pickListClass = picklistclass; _Filters = Filters; _returnDataType = returnDataType; _PickListXAMLClass = PickListXAMLClass; }
        /// <summary>
        /// No XAML class is supplied here, so PickListXAMLClass stays null and Direction keeps its
        /// default value.
        /// </summary>
        public iBScreenBuilderPickListAttribute(Type picklistclass, PickListFilter Filters,MagicType returnDataType) 
        { _pickListClass = picklistclass; _Filters = Filters; _returnDataType = returnDataType; }

        /// <summary>
        /// The argument order here is direction, return type, then filters. This differs from the
        /// overloads above, which take filters before the return type.
        /// </summary>
        public iBScreenBuilderPickListAttribute(Type PickListXAMLClass,Type picklistclass, Direction direction, MagicType returnDataType,PickListFilter Filters)
        { _pickListClass = picklistclass;_direction=direction;_returnDataType = returnDataType; _PickListXAMLClass = PickListXAMLClass;_Filters=Filters; }
        public iBScreenBuilderPickListAttribute(Type PickListXAMLClass,Type picklistclass, Direction direction, MagicType returnDataType, PickListFilter Filters, string defaultvalue, Type defaultCreaObj)
        { _pickListClass = picklistclass; _direction = direction; _returnDataType = returnDataType; _PickListXAMLClass = PickListXAMLClass; _Filters = Filters; }
    }
    /// <summary>
    /// Records the data type an expression must return and its Direction. The constructor takes the
    /// return type first, then the direction.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    class iBScreenBuilderExpressionAttribute :Attribute
    {
        private Direction _direction;
        private MagicType _dataType;
        public Direction ExpressionDirection { get { return _direction; } }
        public MagicType ExpressionReturnType { get { return _dataType; } }
        public iBScreenBuilderExpressionAttribute(MagicType ExpressionReturnType, Direction ExpressionDirection)
        {
            _direction = ExpressionDirection;
            _dataType = ExpressionReturnType;
        }
    }
    [AttributeUsage(AttributeTargets.Property)]
    class iBScreenBuilderCheckBoxAttribute : Attribute
    {
        /// <summary>
        /// The nullable bool lets the checkbox state be true, false or unset. The parameterless
        /// constructor leaves it null.
        /// </summary>
        private bool? _checked;
        public bool? Cheched
        {
            get { return _checked; }
            set { _checked = value; }
        }
        public iBScreenBuilderCheckBoxAttribute()
        { }
        public iBScreenBuilderCheckBoxAttribute(bool? chk)
        { _checked = chk; }
    }
    /// <summary>
    /// Links this property's control to another control named by DependantControlName. Because of
    /// params, any number of trigger values can be listed after the name. For example, passing
    /// action, "Other", 1, 2 stores the values {1, 2}. Passing none gives an empty array.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    class iBScreenBuilderDependantAttribute : Attribute
    {
        private string _DependantControlName;
        private object[] _DependantValues;
        private DependencyAction _visibleEnable;
        public string DependantControlName { get { return _DependantControlName; } }
        public object[] DependantValues { get { return _DependantValues; } }
        public DependencyAction VisibleEnable { get { return _visibleEnable; } }
        public iBScreenBuilderDependantAttribute(DependencyAction VisibleOrEnable, string DependantControlName, params object[] DependantValues)
        {
            _DependantControlName = DependantControlName;
            _DependantValues = DependantValues;
            _visibleEnable = VisibleOrEnable;
        }
    }

}
