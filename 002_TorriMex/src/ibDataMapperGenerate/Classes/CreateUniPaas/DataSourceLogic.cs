/*
 * Builds one data-source definition object from a DataSourceStruct and lets column definitions be
 * attached to it. The constructor first creates the object and each wrapper that later steps write
 * into, then fills fixed defaults, then copies the name, physical name, data source and owner from
 * the struct. That order matters because the later steps assign into the wrappers created first.
 * Columns are attached through AddDataSourceColumn, which keeps a list and rebuilds the object's
 * Columns array from it on each call.
 */
using System.Collections.Generic;
using XmlSerializationHowTo_D_S;

namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class DataSourceLogic
    {
        #region Public Var
        public DataObjectType DataSourceUniPaas;
        /// <summary>
        /// Backing list for Columns. Adding to it directly leaves the Columns array stale until the
        /// next AddDataSourceColumn call.
        /// </summary>
        public List<ColumnType> DataSourceColumnUniCollection = new List<ColumnType>();
        /// <summary>
        /// Appends the column and replaces Columns with a fresh array copied from the whole list,
        /// so after three calls the array holds three entries in call order.
        /// </summary>
        public void AddDataSourceColumn(DataSourceColumnsLogic dataSourceColumn)
        {
            DataSourceColumnUniCollection.Add(dataSourceColumn.ColumnTypeUniPaas);
            DataSourceUniPaas.Columns = DataSourceColumnUniCollection.ToArray();
        }
        #endregion
        #region "utl"
        public DataSourceLogic(DataSourceStruct dataSourceStructGet)
        {
            CreateClass();
            InitDefault();
            UpdateData(dataSourceStructGet);
        }

        /// <summary>
        /// Creates each nested wrapper before any val is written; if one were missing, InitDefault
        /// or UpdateData would throw a NullReferenceException. Resident is an enum assigned
        /// directly, so it needs no wrapper here.
        /// </summary>
        private void CreateClass()
        {
            DataSourceUniPaas = new DataObjectType();
            DataSourceUniPaas.Encrypt = new VAL_STRING_TYPE();
            DataSourceUniPaas.Cache = new DataObjectTypeCache();
            DataSourceUniPaas.IdentifyRowModifications = new DataObjectTypeIdentifyRowModifications();
            DataSourceUniPaas.HasHint = new VAL_STRING_TYPE();
            DataSourceUniPaas.Cursor = new DataObjectTypeCursor();
            DataSourceUniPaas.CheckExistence = new VAL_STRING_TYPE();
            DataSourceUniPaas.ObjectType = new DataObjectTypeObjectType();
            DataSourceUniPaas.Position = new DataObjectTypePosition();
            DataSourceUniPaas.PositionIndex = new VAL_STRING_TYPE();
            DataSourceUniPaas.Owner = new VAL_STRING_TYPE();
            DataSourceUniPaas.RowLength = new VAL_STRING_TYPE();
            DataSourceUniPaas.ColumnsLastIsn = new VAL_STRING_TYPE();
            DataSourceUniPaas.MetaTreeRTIndex = new VAL_STRING_TYPE();
        }
        /// <summary>
        /// Owner gets no default here; its value comes only from UpdateData.
        /// </summary>
        private void InitDefault()
        {
            DataSourceUniPaas.Resident = DataObjectTypeResident.N;
            DataSourceUniPaas.Encrypt.val = "N";
            DataSourceUniPaas.Cache.val = DataObjectTypeCacheVal.D;
            DataSourceUniPaas.IdentifyRowModifications.val = DataObjectTypeIdentifyRowModificationsVal.U;
            DataSourceUniPaas.HasHint.val = "Y";
            DataSourceUniPaas.Cursor.val = DataObjectTypeCursorVal.D;
            DataSourceUniPaas.CheckExistence.val = "D";
            DataSourceUniPaas.ObjectType.val = DataObjectTypeObjectTypeVal.T;
            DataSourceUniPaas.Position.val = DataObjectTypePositionVal.D;
            DataSourceUniPaas.PositionIndex.val = "-1";
            DataSourceUniPaas.RowLength.val = "0";
            DataSourceUniPaas.ColumnsLastIsn.val = "0";
            DataSourceUniPaas.MetaTreeRTIndex.val = "-1";
        }
        private void UpdateData(DataSourceStruct dataSourceStructGet)
        {
            DataSourceUniPaas.PhysicalName = dataSourceStructGet.DataSourceUniPaasPhysicalName;
            DataSourceUniPaas.data_source = dataSourceStructGet.DataSourceUniPaasDataSource;
            DataSourceUniPaas.name = dataSourceStructGet.DataSourceUniPaasName;
            DataSourceUniPaas.Owner.val = dataSourceStructGet.DataSourceUniPaasOwnerVal;
        }
        #endregion
    }
}
