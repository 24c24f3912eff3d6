/*
 * Creates the blob variables that the first task needs for the source schema and for each
 * destination schema, and records the generated field names on each schema's GenerateInfo. A
 * DataBlob variable is added when the schema's data destination is Variable. A RecordDelimterBlob
 * variable is added when a flat-file schema has a record delimiter. Unicode schemas get
 * BlobUnicode storage and others get BlobBinary. InsertFirstTaskVariable adds each field to the
 * task and a matching line to CreateProg.LogicUnitRM, advancing shared counters, and after all
 * variables an empty remark line is appended to the same logic unit.
 */
using System;
using TorriMex.iBolt.RcToolWindow;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;
using TorriMex.iBolt.MapperNS;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.MapperNS.Schemas.FlatFileNS;
using TorriMex.iBolt.MapperNS.Schemas.TemplateNS;
using TorriMex.iBolt.MapperNS.Schemas.DataBaseNS;
using ibDataMapperGenerate.Classes.CreateUniPaas;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic
{
    class CreateFirstTask_Variabls
    {
        public static void CreateFirstTaskVariabls(TaskSchema tempSourceSubSchem)
        {
            try
            {
                // CreateProg.SchemaGnerateInfo is shared static state, so a new instance is made
                // before each schema; otherwise schemas would share one object and see each
                // other's ids.
                CreateProg.SchemaGnerateInfo = new SchemaGnerateInfo();

                #region Source Variabls
                if (tempSourceSubSchem.SourceSchema.GetDataDestination() == DataDestination.Variable)
                {
                    // BlobBinary is the default; here only a Unicode flat file switches it to
                    // BlobUnicode.
                    StorageType varDataUniPaasFieldTypeStorage = StorageType.BlobBinary;
                    if (tempSourceSubSchem.SourceSchema._schemaType == SchemaTypes.FlatFile)
                    {
                        var flatFile = (FlatFile)tempSourceSubSchem.SourceSchema;
                        if (flatFile.isUnicode)
                            varDataUniPaasFieldTypeStorage = StorageType.BlobUnicode;
                    }
                    CreateProg.SchemaGnerateInfo.VarDataUniPaasFieldId = InsertFirstTaskVariable(CreateProg.FirstTask, tempSourceSubSchem.SourceSchema, "DataBlob", varDataUniPaasFieldTypeStorage);
                }
                if (tempSourceSubSchem.SourceSchema._schemaType == SchemaTypes.FlatFile)
                {
                    var flatFile = (FlatFile)tempSourceSubSchem.SourceSchema;
                    // The delimiter variable is created only for a non-null, non-empty
                    // RecordDelimter; otherwise its id stays unset.
                    if (flatFile.RecordDelimter != "" && flatFile.RecordDelimter != null)
                    {
                        StorageType flatFileDelimterUniPaasFieldTypeStorage = StorageType.BlobBinary;
                        if (flatFile.isUnicode)
                            flatFileDelimterUniPaasFieldTypeStorage = StorageType.BlobUnicode;

                        CreateProg.SchemaGnerateInfo.FlatFileRecordDelimterDataUniPaasFieldId = InsertFirstTaskVariable(CreateProg.FirstTask, tempSourceSubSchem.SourceSchema, "RecordDelimterBlob", flatFileDelimterUniPaasFieldTypeStorage);
                    }
                }
                // Assigned after both inserts, so the schema keeps the object holding both field
                // names.
                tempSourceSubSchem.SourceSchema.GenerateInfo = CreateProg.SchemaGnerateInfo;
                #endregion

                #region Destination Variabls
                foreach (Schema tempSchem in tempSourceSubSchem.DestinationsSchemasListCollection)
                {
                    CreateProg.SchemaGnerateInfo = new SchemaGnerateInfo();

                    if (tempSchem.GetDataDestination() == DataDestination.Variable)
                    {
                        StorageType varDataUniPaasFieldTypeStorage = StorageType.BlobBinary;
                        if (tempSchem._schemaType == SchemaTypes.FlatFile)
                        {
                            var flatFile = (FlatFile)tempSchem;
                            if (flatFile.isUnicode)
                                varDataUniPaasFieldTypeStorage = StorageType.BlobUnicode;
                        }
                        // On the destination side a Unicode template also selects BlobUnicode.
                        if (tempSchem._schemaType == SchemaTypes.Template)
                        {
                            var flatFile = (Template)tempSchem;
                            if (flatFile.isUnicode)
                                varDataUniPaasFieldTypeStorage = StorageType.BlobUnicode;
                        }
                        CreateProg.SchemaGnerateInfo.VarDataUniPaasFieldId = InsertFirstTaskVariable(CreateProg.FirstTask, tempSchem, "DataBlob", varDataUniPaasFieldTypeStorage);
                    }
                    if (tempSchem._schemaType == SchemaTypes.FlatFile)
                    {
                        var flatFile = (FlatFile)tempSchem;
                        if (flatFile.RecordDelimter != "" && flatFile.RecordDelimter != null)
                        {
                            StorageType flatFileDelimterUniPaasFieldTypeStorage = StorageType.BlobBinary;
                            if (flatFile.isUnicode)
                                flatFileDelimterUniPaasFieldTypeStorage = StorageType.BlobUnicode;

                            CreateProg.SchemaGnerateInfo.FlatFileRecordDelimterDataUniPaasFieldId = InsertFirstTaskVariable(CreateProg.FirstTask, tempSchem, "RecordDelimterBlob", flatFileDelimterUniPaasFieldTypeStorage);
                        }
                    }
                    tempSchem.GenerateInfo = CreateProg.SchemaGnerateInfo;
                }
                #endregion


                #region Remark

                // A remark with empty text and Type "0" is appended to LogicUnitRM after every
                // variable line.
                CreateProg.LogicLineRemarkStructSet = new LogicLineRemarkStruct();
                CreateProg.LogicLineRemarkStructSet.TextVal = "";
                CreateProg.LogicLineRemarkStructSet.Type = "0";
                CreateProg.LogicLineRemark = new LogicLineRemarkLogic(CreateProg.LogicLineRemarkStructSet);
                CreateProg.LogicUnitRM.AddLogicLinesLogicLine(CreateProg.LogicLineRemark);
                #endregion
            }
            catch (Exception e)
            {
                General.lastError = "Error in CreateFirstTask:CreateFirstTaskVariabls: " + e.Message;
            }
        }


        /// <summary>
        /// Adds one blob field to task and a matching variable line, and returns the generated name
        /// that callers store as the schema's field id, or an empty string if anything throws. It
        /// advances two CreateProg counters, so the names and ids depend on the order of calls.
        /// </summary>
        private static string InsertFirstTaskVariable(TaskLogic task, Schema schema, string name, StorageType storageType)
        {
            try
            {
                #region Fld
                CreateProg.FldStructSet = new FldStruct();
                // Pre-increments LastFldTask and uses the new value as the id. For example, a
                // counter of 4 gives field 5 and leaves the counter at 5.
                CreateProg.FldStructSet.Id = CreateProg.LastFldTask = ++CreateProg.LastFldTask;
                // The name is <SchemaID>_<SchemaLocation>_<name>; schema 3 on the Source side with
                // "DataBlob" gives "3_Source_DataBlob".
                CreateProg.FldStructSet.Name = schema.SchemaID + "_" + schema.SchemaLocation + "_" + name;
                CreateProg.FldStructSet.PropertyList_ModelAttrObj = XmlSerializationHowTo.MODEL_TYPEAttr_obj.FIELD_BLOB;
                CreateProg.FldStructSet.PropertyListSizeVal = 28;
                CreateProg.FldStructSet.PropertyListStoredAsVal = storageType;
                CreateProg.FldStructSet.IsType = true;
                CreateProg.Fld = new FldLogic(CreateProg.FldStructSet);
                task.AddFld(CreateProg.Fld);
                #endregion

                #region Logic_Fld_Rm
                CreateProg.LogicLineFld_R_M_StructSet = new LogicLineFld_RM_Struct();
                // The line points at the column just created, since LastFldTask already holds that
                // field's id.
                CreateProg.LogicLineFld_R_M_StructSet.ColumnVal = (CreateProg.LastFldTask);
                CreateProg.LogicLineFld_R_M_StructSet.TypeVal = "V";
                // The name comes from GetMagicFieldName applied to the next value of
                // LastFld_General, and this name is what the method returns.
                CreateProg.LogicLineFld_R_M_StructSet.Name = GetMagicFieldName.GetMagicFieldNameString((++CreateProg.LastFld_General));
                CreateProg.LogicLineFld_R_M = new LogicLineFld_RM_Logic(CreateProg.LogicLineFld_R_M_StructSet);
                CreateProg.LogicUnitRM.AddLogicLinesLogicLine(CreateProg.LogicLineFld_R_M);
                #endregion
                return CreateProg.LogicLineFld_R_M_StructSet.Name;
            }
            catch (Exception e)
            {
                General.lastError = "Error in CreateFirstTask:InsertFirstTaskVariable: " + e.Message;
            }
            return "";
        }
    }
}
