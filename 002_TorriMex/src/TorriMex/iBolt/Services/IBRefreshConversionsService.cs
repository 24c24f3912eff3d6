/*
 * Holds the rows of a refresh-conversions step and picks how each grid cell is drawn. Each row
 * persists only a conversion table GUID, an ID and an optional expression. TableName, Scope and
 * FileName are not serialized; each time they are read they look the GUID up again in the
 * project's converter repository, which is reached through StepRef. StepRef must be set on a row
 * before any of these getters run. iBRefConvData is the XML root that wraps the row list, and the
 * three template name providers choose a cell template per row for the editor grid.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.DataProviders;
using TorriMex.iBolt.Utils;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.ScreenBuilder;
using TorriMex.iBolt.Picklist;
using System.ComponentModel;
using TorriMex.Common.Controls;
using TorriMex.iBolt.Resources;
namespace TorriMex.iBolt.Services
{
    /// <summary>
    /// One row of the step; only ID, ConvFileGUID and ConvFileExp are written to XML, since every
    /// other public property is marked XmlIgnore.
    /// </summary>
    public class iBRefreshConversionsServiceData : iBBaseData
    {
        private int _ID;
        private string _ConvFileGUID;
        /// <summary>
        /// Expression for a dynamic table; it is persisted through ConvFileExp and edited as text
        /// through Exp.
        /// </summary>
        private iBExpression _ConvFileExp;
        private string _TableName;
        private string _Scope;        
        private string _FileName;
        /// <summary>
        /// Not serialized, so after loading from XML the owner must assign it again before
        /// TableName, Scope or FileName are read.
        /// </summary>
        private iBStep stepRef;
        public int ID
        {
            get
            {
                return _ID;	
            }
            set
            {
                _ID = value;                
            }
        }

        public string ConvFileGUID
        {
            get
            {
                return _ConvFileGUID;	
            }
            set
            {
                _ConvFileGUID = value;
              
            }
        }

        public iBExpression ConvFileExp
        {
            get
            {
                return _ConvFileExp;	
            }
            set
            {
                _ConvFileExp = value;
              
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        public iBStep StepRef
        {
            get
            {
                return stepRef;
            }
            set
            {
                stepRef = value;
            }
        }

        [iBScreenBuilderPickList(typeof(iBPicklistGeneric), typeof(ConverterRepositoryItem))]
        [XmlIgnore()]
        public string TableName
        {
            get 
            {
                // The GUID string is wrapped in an iBGUID and looked up; when no table matches
                // (for example a new row with no GUID yet), the getter returns an empty string.
                ConverterRepositoryItem pickedTable = (ConverterRepositoryItem)ConverterTables().GetItem(new iBGUID(_ConvFileGUID));
                if (pickedTable != null)
                {
                    _TableName = pickedTable.Name;
                    return _TableName;
                }
                return "";
            }
            set 
            {
                // The picked value is resolved to its repository item and only that item's GUID is
                // kept, so the name shown later is always re-read from the repository.
                ConverterRepositoryItem item = (ConverterRepositoryItem)ConverterTables().GetItem(value);
                this._ConvFileGUID = item.GUID;
                OnPropertyChanged("TableName");
            }
        }

        [XmlIgnore()]
        public string Scope
        {
            get 
            {
                ConverterRepositoryItem pickedTable = (ConverterRepositoryItem)ConverterTables().GetItem(new iBGUID(_ConvFileGUID));
                if (pickedTable != null)
                {
                    // Scope follows the table's IsDynamic flag on every read, so changing the
                    // table in the repository changes the scope shown here.
                    return pickedTable.IsDynamic ? "Dynamic" : "Static";
                }
                return "";
            }
            set { _Scope = value; }
        }

        [XmlIgnore()]        
        public string Exp
        {
            get 
            {
                // For a dynamic table this returns the expression text, or null when none is set;
                // for a static or unresolved table it returns an empty string.
                if (this.Scope == "Dynamic")
                {
                    if (this._ConvFileExp != null)
                    {
                        return this._ConvFileExp.ExpressionVal;
                    }
                    return null;
                }
                return "";
            }
            set 
            {
                // Null or empty input drops the whole expression rather than storing an empty one.
                if (value == null || value == "")
                {
                    this._ConvFileExp = null;
                    return;
                }
                if (this._ConvFileExp == null)
                {
                    this._ConvFileExp = new iBExpression();                    
                }
                this._ConvFileExp.ExpressionVal = value;
                // A new or reused expression is always typed as an Alpha input expression.
                this._ConvFileExp.ExpectedType = MagicType.Alpha;
                this._ConvFileExp.Direction = "I";
                OnPropertyChanged("Exp"); 
            }
        }

        [XmlIgnore()]        
        public string FileName
        {
            get 
            {
                // Only a static table has a fixed file, taken from its repository FilePath; a
                // dynamic or unresolved table shows an empty string.
                if (Scope == "Static")
                {
                    ConverterRepositoryItem pickedTable = (ConverterRepositoryItem)ConverterTables().GetItem(new iBGUID(_ConvFileGUID));
                    return pickedTable.FilePath;
                }
                return "";
            }
            set 
            {
                if (value != null)
                    this._FileName = value;
                else
                    this._FileName = "";
            }
        }

        /// <summary>
        /// The project's conversion tables, read through the step's flow.
        /// </summary>
        private ListDataProvider ConverterTables()
        {
            // A new provider is built on each call, so every derived getter does a fresh
            // repository lookup through the step's flow editor pane.
            return new ListDataProvider(stepRef.FlowRef.FlowEditorPane.DataProvider) { RepositoryType = RepositoryType.Converter };
        }
    }

    /// <summary>
    /// Serializes as a RefreshConverter root with one row element per entry; Rows stays null when
    /// the XML has no rows.
    /// </summary>
    [XmlRoot("RefreshConverter")]
    public class iBRefConvData : iBBaseData
    {
        private List<iBRefreshConversionsServiceData> _Rows;

        [XmlElement("row")]
        public List<iBRefreshConversionsServiceData> Rows
        {
            get 
            {
                return _Rows;
            }
            set 
            { 
                _Rows = value;
                OnPropertyChanged("Rows");
            }
        }
    }

    /// <summary>
    /// Picks the File Name cell template: a dynamic table gets "EA" so an expression can be
    /// entered, and any other scope, including an empty one, gets "NoEdit".
    /// </summary>
    class FileNameResourceNameProvider : ITemplateResourceNameProvider
    {
        #region ITemplateResourceNameProvider Members

        public string GetTemplateResourceName(object item)
        {
            iBRefreshConversionsServiceData convTable = (iBRefreshConversionsServiceData)item;
            if (convTable.Scope == "Dynamic")
            {
                return "EA";
            }
                return "NoEdit";
        }

        #endregion
    }

    class TableNameResourceNameProvider : ITemplateResourceNameProvider
    {
        #region ITemplateResourceNameProvider Members

        /// <summary>
        /// Every row uses the same "PL" template for the table column.
        /// </summary>
        public string GetTemplateResourceName(object item)
        {
                return "PL";
        }

        #endregion
    }

    class ScopeResourceNameProvider : ITemplateResourceNameProvider
    {
        #region ITemplateResourceNameProvider Members

        /// <summary>
        /// Every row uses the same "Scope" template for the scope column.
        /// </summary>
        public string GetTemplateResourceName(object item)
        {
                return "Scope";
        }

        #endregion
    }
}
