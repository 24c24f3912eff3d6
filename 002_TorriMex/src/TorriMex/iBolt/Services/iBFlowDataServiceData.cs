/*
 * Represents one row of flow data that is both written to XML and edited in a data grid. The
 * target name and the index, update and condition expressions live in iBExpression objects, and
 * string properties wrap them for editing and raise change notices through OnPropertyChanged.
 * DataType, isTargetDynamic and TargetInfo keep one another consistent: each setter pushes the
 * type code into the target's expected type and direction, and for dynamic targets into its data
 * type as well. The MIX members build new grid cell descriptions on every read, choosing the kind
 * of cell and the combo lists from the row's Action, TargetType and dynamic flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TorriMex.iBolt.Classes;
using System.Windows.Controls;
using System.Windows;
using TorriMex.iBolt.DataGrid;
using System.Xml.Serialization;

namespace TorriMex.iBolt.Services{
    /// <summary>
    /// Of the members declared here, XmlSerializer writes ID, Order, Action, TargetType,
    /// isTargetDynamic, TargetInfo, the three expressions and IndexExpressionValue; members marked
    /// XmlIgnore exist only for the grid.
    /// </summary>
    public class iBFlowDataServiceData : iBBaseData{
        private int _ID;
        private int _Order;
        private int _Action;
        private int _TargetType;
        private bool _isTargetDynamic;
        private iBTargetInfo _TargetInfo;
        private String _TargetName;
        private String _SrcExpression;
        /// <summary>
        /// Type code from 1 to 6 for Alpha, Numeric, Logical, Date, Time and BLOB, as
        /// getDataTypeInt and getDataTypeChar map them; 0 means no type.
        /// </summary>
        private int _DataType;
        private iBExpression _IndexExpression;
        /// <summary>
        /// Cached text of each expression. The non-empty branch of each *Value setter tests this
        /// cache rather than the expression object, so a null cache makes it start a fresh
        /// iBExpression even when one already exists.
        /// </summary>
        private String _IndexExpressionValue;
        private iBExpression _UpdateExpression;
        private String _UpdateExpressionValue;
        private iBExpression _ConditionExpression;
        private String _ConditionExpressionValue;

        /// <summary>
        /// Filled by the Action setter with "Visible" for action 1 and "Hidden" for any other
        /// action.
        /// </summary>
        private String _UpdateExpVisibility;

        private DataGridMIXColumne _MIX;
        private DataGridMIXColumne _MIXTargetType;

        /// <summary>
        /// The field is static, so every row shares one list.
        /// </summary>
        private static List<iBCombo> _TargetTypeList;

        
        private String _mixData;
        private String _targetdata;
       
        public int ID{
            get { return _ID; }
            set { _ID = value; }
        }

        public int Order{
            get { return _Order; }
            set { _Order = value; }
        }

        /// <summary>
        /// Unlike TargetName, writing here sets only the name text and leaves direction and
        /// expected type as they were; the change is announced under "Targetdata".
        /// </summary>
        [XmlIgnore()]
        public String Targetdata{
            get{
                // A row with no TargetInfo yet, such as the grid's own new row, reads null.
                if (TargetInfo != null && TargetInfo.NameExp.ExpressionVal != null){
                    _targetdata = TargetInfo.NameExp.ExpressionVal;
                }else{
                    _targetdata = null;
                }
                return _targetdata;
            }
            set{
                if (_TargetInfo == null){
                    _TargetInfo = new iBTargetInfo();
                }
                TargetInfo.NameExp.ExpressionVal = value;
                OnPropertyChanged("Targetdata");
            }
        }

        /// <summary>
        /// Grid cells bind to this path. It passes straight through to Targetdata, and _mixData
        /// only mirrors the last value that was read or written.
        /// </summary>
        [XmlIgnore()]
        public String MixData{
            get{
                _mixData = Targetdata;
                return _mixData;
            }
            set{
                Targetdata = value;
                _mixData = value;
            }
        }

        public int Action{
            get { return _Action; }
            // Action 1 is the only value that shows the update expression. Only "Action" is raised
            // here, although the visibility field changes too.
            set{ 
                _Action = value;
                if (_Action == 1){
                    _UpdateExpVisibility = "Visible";
                }else{
                    _UpdateExpVisibility = "Hidden";
                }
                OnPropertyChanged("Action");
            }
        }

        public int TargetType{
            get { return _TargetType; }
            set{ 
                _TargetType = value; 
                OnPropertyChanged("TargetType");
            }
        }

        public bool isTargetDynamic{
            get { return _isTargetDynamic; }
            set{
                _isTargetDynamic = value;
                // The DataType setter gives a dynamic target its TargetInfo.Type; no type yet gives Alpha.
                if (_isTargetDynamic && _TargetInfo != null)
                    DataType = getDataTypeInt(getDataTypeChar(_DataType));
                OnPropertyChanged("IsTargetDynamic");
            }
        }

        public iBTargetInfo TargetInfo{
            get { return _TargetInfo; }
            // Setting a target recomputes DataType from it: a dynamic row reads Type.MagicType and
            // a fixed row reads the name's ExpectedType. Going through the DataType setter writes
            // the type back into the target and sets its direction, and for a dynamic row it also
            // replaces Type with a new one of the same kind. A type outside the six maps to 0,
            // which empties the name. Null is stored and leaves DataType as it was.
            set{
                _TargetInfo = value;
                if (_TargetInfo != null){
                    _TargetName = _TargetInfo.NameExp.ExpressionVal;
                    if (_isTargetDynamic){
                        DataType = getDataTypeInt(_TargetInfo.Type.MagicType);
                    }else{
                        DataType = getDataTypeInt(_TargetInfo.NameExp.ExpectedType);
                    }     
                }
            }
        }

        /// <summary>
        /// Maps a MagicType to the row's type code, from Alpha as 1 through BLOB as 6; any other
        /// value gives 0.
        /// </summary>
        public static int getDataTypeInt(MagicType type){
            int res = 0;
            switch (type){
                case MagicType.Alpha:
                    res = 1;
                    break;
                case MagicType.Numeric:
                    res = 2;
                    break;
                case MagicType.Logical:
                    res = 3;
                    break;
                case MagicType.Date:
                    res = 4;
                    break;
                case MagicType.Time:
                    res = 5;
                    break;
                case MagicType.BLOB:
                    res = 6;
                    break;
            }
            return res;
        }

        /// <summary>
        /// Inverse of getDataTypeInt for codes 1 to 6. Every other code, including 0, falls back to
        /// Alpha, so getDataTypeInt(getDataTypeChar(0)) gives 1.
        /// </summary>
        public static MagicType getDataTypeChar(int type){
            MagicType res = MagicType.Alpha;
            switch (type){
                case 1:
                    res = MagicType.Alpha;
                    break;
                case 2:
                    res = MagicType.Numeric;
                    break;
                case 3:
                    res = MagicType.Logical;
                    break;
                case 4:
                    res = MagicType.Date;
                    break;
                case 5:
                    res = MagicType.Time;
                    break;
                case 6:
                    res = MagicType.BLOB;
                    break;
            }
            return res;
        }

        /// <summary>
        /// Returns codes 1 to 6 as their own digit text, so 3 gives "3"; any other value, such as 0
        /// or 7, gives "A".
        /// </summary>
        public static String getTargetType(Int32 type){
            String res = "A";
            switch (type){
                case 1:
                    res = "1";
                    break;
                case 2:
                    res = "2";
                    break;
                case 3:
                    res = "3";
                    break;
                case 4:
                    res = "4";
                    break;
                case 5:
                    res = "5";
                    break;
                case 6:
                    res = "6";
                    break;
            }
            return res;
        }

        /// <summary>
        /// XmlIgnore keeps this text out of the serialized row, so it lives only in memory.
        /// </summary>
        [XmlIgnore()]
        public String SrcExpression{
            get { return _SrcExpression; }
            set{
                _SrcExpression = value;
            }
        }

        /// <summary>
        /// The whole expression is set here, for example during deserialization. The cached text
        /// follows a non-null value, while null leaves the previous text in the cache.
        /// </summary>
        [XmlElement("IndexExp")]
        public iBExpression IndexExpression{
            get { return _IndexExpression; }
            set{
                _IndexExpression = value;
                if (_IndexExpression != null){
                    _IndexExpressionValue = _IndexExpression.ExpressionVal;

                }
            }
        }

        /// <summary>
        /// Same caching rule as IndexExpression: null leaves the old cached text, which
        /// UpdateExpressionValue's getter then tests.
        /// </summary>
        [XmlElement("UpdateExp")]
        public iBExpression UpdateExpression{
            get { return _UpdateExpression; }
            set{
                _UpdateExpression = value;
                if (_UpdateExpression != null){
                    _UpdateExpressionValue = _UpdateExpression.ExpressionVal;
                }
            }
        }

        /// <summary>
        /// Same caching rule as IndexExpression, feeding the cache that ConditionExpressionValue's
        /// setter checks.
        /// </summary>
        [XmlElement("ConditionExp")]
        public iBExpression ConditionExpression
        {
            get { return _ConditionExpression; }
            set
            {
                _ConditionExpression = value;
                if (_ConditionExpression != null){
                   _ConditionExpressionValue = _ConditionExpression.ExpressionVal;
                }
            }
        }

       
        /// <summary>
        /// The name is read from TargetInfo on each get, so it is null while no target exists.
        /// </summary>
        [XmlIgnore()]
        public String TargetName{
            get{
                if (_TargetInfo != null){
                    return _TargetInfo.NameExp.ExpressionVal;
                }
                return null;
            }
            set{
                // An empty or null name clears the cached field and the name stored in TargetInfo.
                if (value == null || value == ""){
                    _TargetName = null;
                    if (_TargetInfo != null){
                        _TargetInfo.NameExp.ExpressionVal = "";
                    }
                }else{
                    // A non-empty name creates the target if needed, then stamps direction "I" for
                    // a dynamic target or "N" for a fixed one and copies the current DataType into
                    // ExpectedType. With DataType 0, ExpectedType is left as it was.
                    if (_TargetInfo == null){
                        _TargetInfo = new iBTargetInfo();
                    }
                    _TargetInfo.NameExp.ExpressionVal = value;
                    if (isTargetDynamic){
                        _TargetInfo.NameExp.Direction = "I";
                    }else{
                        _TargetInfo.NameExp.Direction = "N";
                    }
                    switch (_DataType){
                        case 1:
                            _TargetInfo.NameExp.ExpectedType = MagicType.Alpha;
                            break;
                        case 2:
                            _TargetInfo.NameExp.ExpectedType = MagicType.Numeric;
                            break;
                        case 3:
                            _TargetInfo.NameExp.ExpectedType = MagicType.Logical;
                            break;
                        case 4:
                            _TargetInfo.NameExp.ExpectedType = MagicType.Date;
                            break;
                        case 5:
                            _TargetInfo.NameExp.ExpectedType = MagicType.Time;
                            break;
                        case 6:
                            _TargetInfo.NameExp.ExpectedType = MagicType.BLOB;
                            break;
                    }
                    _TargetName = value;
                }
                OnPropertyChanged("IndexExpressionValue");
            }
        }

        /// <summary>
        /// This property has no XmlIgnore, so XmlSerializer writes it as well as IndexExp. Empty or
        /// null input keeps an expression with empty text; any other text is stored as a Numeric
        /// expression with direction "I".
        /// </summary>
        public String IndexExpressionValue{
            get{
                if (_IndexExpression != null){
                    return _IndexExpression.ExpressionVal;
                }
                return null;
            }
            set{
                if (value == null || value == ""){
                    if (_IndexExpression == null){
                        _IndexExpression = new iBExpression();
                    }
                    _IndexExpressionValue = "";
                    _IndexExpression.ExpressionVal = "";
                }else{
                    if (_IndexExpressionValue == null){
                        _IndexExpression = new iBExpression();
                    }
                    _IndexExpressionValue = value;
                    _IndexExpression.ExpressionVal = value;
                    _IndexExpression.ExpectedType = MagicType.Numeric;
                    _IndexExpression.Direction = "I";
                }
                OnPropertyChanged("IndexExpressionValue");
            }
        }

        [XmlIgnore()]
        public String ConditionExpressionValue{
            get
            {
                if (_ConditionExpression != null){
                    return _ConditionExpression.ExpressionVal;
                }
                else
                {
                    return null;
                } 
            }
            set
            {
                if (value == null || value == ""){
                    if (_ConditionExpression == null){
                        _ConditionExpression = new iBExpression();
                    }
                    _ConditionExpressionValue = "";
                    _ConditionExpression.ExpressionVal = "";
                }else{
                    if (_ConditionExpressionValue == null){
                        _ConditionExpression = new iBExpression();
                    }
                    _ConditionExpressionValue = value;
                    _ConditionExpression.ExpressionVal = value;
                    _ConditionExpression.ExpectedType = MagicType.Numeric;
                    _ConditionExpression.Direction = "I";
                }
                OnPropertyChanged("ConditionExpressionValue");
            }
        }

        [XmlIgnore()]
        public String UpdateExpressionValue{
            get{
                if (_UpdateExpressionValue!= null){
                    return _UpdateExpression.ExpressionVal;
                }
                return null;
            }
            set{
                // Clearing a row that never had an update expression gives it an empty one.
                if (value == null || value == ""){
                    if (_UpdateExpression == null){
                        _UpdateExpression = new iBExpression();
                    }
                    _UpdateExpressionValue = "";
                    _UpdateExpression.ExpressionVal = "";
                }else{
                    if (_UpdateExpressionValue == null){
                        _UpdateExpression = new iBExpression();
                    }
                    _UpdateExpressionValue = value;
                    _UpdateExpression.ExpressionVal = value;
                    _UpdateExpression.ExpectedType = MagicType.Alpha;
                    _UpdateExpression.Direction = "I";
                }
                OnPropertyChanged("UpdateExpressionValue");
            }
        }

        [XmlIgnore()]
        public String UpdateExpVisibility{
            get{
                return _UpdateExpVisibility;
            }
            set{
                _UpdateExpVisibility = value;
            }
        }

        [XmlIgnore()]
        public int DataType{
            get{ return _DataType; }
            set{ 
                _DataType = value;
                // Zero is the no-type code: it empties the target name and needs a TargetInfo to
                // exist already.
                if(value == 0){
                    _DataType = 0;
                    _TargetInfo.NameExp.ExpressionVal = "";
                }else{
                    // A row with no target yet gets one with an empty name, as the screen's Add
                    // makes it; an existing one is changed in place.
                    if (_TargetInfo == null){
                        _TargetInfo = new iBTargetInfo() { NameExp = new iBExpression() { ExpressionVal = "" } };
                    }
                    _DataType = value;
                    _TargetInfo.NameExp.ExpectedType = getDataTypeChar(value);
                    // A dynamic target gets a new iBDataType of the same kind on every set, with
                    // picture "1000", while a fixed target keeps its Type. For example, setting 2
                    // on a dynamic row gives Numeric for both ExpectedType and Type, and direction
                    // "I".
                    if (isTargetDynamic){
                        iBDataType dtype = new iBDataType();
                        dtype.MagicType = getDataTypeChar(value);
                        dtype.MagicPicture = "1000";
                        _TargetInfo.Type = dtype;
                    }
                    _TargetInfo.NameExp.Direction = isTargetDynamic ? "I" : "N";
                }
                OnPropertyChanged("DataType");
            }
        }


        #region MIX Controls
        
        [XmlIgnore()]
        public DataGridMIXColumne MIX{
            // Builds a new column on every read. A fixed target gets a pick-list cell and a
            // dynamic one gets an expression cell, both seeded with the current name and bound to
            // MixData.
            get{
                // Both conditions below compare against this true constant, so exactly one branch
                // runs.
                Boolean bTargetDynamic = true;

                DataGridMIXColumne mixcol = new DataGridMIXColumne();
                iBDataGridExpColumne expCell;
                iBDataGridPickListColumne pickListCell;

                if (isTargetDynamic == !bTargetDynamic){
                    pickListCell = new iBDataGridPickListColumne();
                    if (TargetInfo != null){
                        pickListCell.MixData = TargetInfo.NameExp.ExpressionVal;
                    }
                    pickListCell.Path = "MixData";
                    mixcol.DataGridCell = pickListCell;
                }
                else if (isTargetDynamic == bTargetDynamic){
                    expCell = new iBDataGridExpColumne();

                    if (TargetInfo != null){
                        expCell.MixData = TargetInfo.NameExp.ExpressionVal;
                    }
                    expCell.Path = "MixData";
                    mixcol.DataGridCell = expCell;
                }
                return mixcol;
            }
            set{
                _MIX = value;
            }
        }

        [XmlIgnore()]
        public DataGridMIXColumne MIXTargetType{
            // Offers the TypeCombo of the current Action's entry in
            // iBFlowDataService.ActionDataDictionary as a drop-down that shows Displayvalue,
            // selects by Itemvalue and starts at TargetType. An entry for the Action must exist,
            // because the looked-up value is dereferenced.
            get{
                DataGridMIXColumne mixcol = new DataGridMIXColumne();
                iBDataGridDropColumne dropCell = new iBDataGridDropColumne();
                iBActionData myInf;
                iBFlowDataService.ActionDataDictionary.TryGetValue(Action, out myInf);
                dropCell.DataSource = myInf.TypeCombo;
                dropCell.DisplayMemberPath = "Displayvalue";
                dropCell.SelectedValuePath = "Itemvalue";
                dropCell.MixDataInt = TargetType;
                dropCell.Path = "MixDataInt";
                mixcol.DataGridCell = dropCell;
                return mixcol;
            }
            set{
                _MIXTargetType = value;
                OnPropertyChanged("MIXTargetType");
            }
        }

        [XmlIgnore()]
        public IEnumerable TargetTypeComboColumn{
            // Uses the same lookup as MIXTargetType and has the same need for an entry matching
            // Action; writes are ignored.
            get{
                iBActionData myInf;
                iBFlowDataService.ActionDataDictionary.TryGetValue(Action, out myInf);
                return myInf.TypeCombo;
            }
            set{}
        }

        [XmlIgnore()]
        public IEnumerable DataTypeComboColumn{
            // iBFlowDataService.getcombotype picks a list key from Action, TargetType and the
            // dynamic flag. Key 0, or a key that DataTypeDictionary lacks, yields null, because
            // TryGetValue leaves the list null.
            get{
                List<iBCombo> list = null;
                Int32 comboType =0 ;

                comboType = iBFlowDataService.getcombotype(Action, TargetType, isTargetDynamic);
                if(comboType != 0)
                {
                    iBFlowDataService.DataTypeDictionary.TryGetValue(comboType, out list);
                }
                return list;
                    
            }
            set{}
        }


       

        /// <summary>
        /// Static, so a list assigned here is seen by every row.
        /// </summary>
        [XmlIgnore()]
        public static List<iBCombo> TargetTypeList{
            get { return _TargetTypeList; }
            set { _TargetTypeList = value; }
        }

       

       
        #endregion
    }
}
