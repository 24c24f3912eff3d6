/*
 * Builds the read side of a generated program from one flat-file schema by filling CreateProg's
 * shared structures: an input I/O device, a text form with its fields, and, for delimited files, a
 * task field holding the whole record. It also adds logic lines that read each record and split it
 * into the schema's fields. InsertFlatFileSourceBuilder resets the static counters and runs the
 * steps in a fixed order, because later steps read values that earlier ones leave in the static
 * fields and in schema.GenerateInfo. Each expression is registered with AddExp.InsertExp, and
 * CreateProg.LastExp is read right after it, so an expression must be inserted just before the
 * line that uses it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ibDataMapperGenerate.Classes.CreateUniPaas;
using ibDataMapperGenerate.Classes;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.MapperNS.Schemas.FlatFileNS;
using TorriMex.iBolt.MapperNS;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using XmlSerializationHowTo;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.SourceBuilder
{
    public static class FlatFile_SourceBuilder
    {
        /// <summary>
        /// Generated name of the single whole-record form field of a delimited file, set in
        /// InsertIForm. InsertFld, the record-delimiter end block and InsertUpdateFldDelimited all
        /// read it, so it stays empty for positional files.
        /// </summary>
        public static string FormDelimitedMagicFieIdName;
        /// <summary>
        /// Running width estimate for a delimited record: InsertIFormFld adds to it per field,
        /// InsertIForm adjusts it, and InsertFld uses it as the field size.
        /// </summary>
        public static int tempWidthValDelimited;
        /// <summary>
        /// From of the positional field with the largest From, paired with that field's Length in
        /// the next field, so From + Length - 1 gives the record's last column.
        /// </summary>
        public static int tempWidthValPositionalFrom;
        public static int tempWidthValPositionalLen;
        /// <summary>
        /// Record-delimiter expression text built by the begin block and reused by the end block's
        /// strtoken and instr calls, so the begin block must run first.
        /// </summary>
        public static string tempRecordDelimter;

        public static void InsertFlatFileSourceBuilder(FlatFile schema)
        {


            // Errors are not rethrown; each step records its message in General.lastError
            // and the remaining steps still run.
            try
            {
                // The fields are static and outlive a call, so without this reset a second schema
                // would start from the previous schema's widths and names.
                FormDelimitedMagicFieIdName = "";
                tempWidthValDelimited = 0;
                tempWidthValPositionalFrom = 0;
                tempWidthValPositionalLen = 0;
                tempRecordDelimter = "";
                                
                // InsertForm must come before InsertFld, because InsertIForm computes the width
                // and the magic field name that InsertFld uses.
                InsertIo(schema);
                InsertForm(schema);
                InsertFld(schema);

                // When a record delimiter is set, the next three calls enclose the read line in a
                // block and then cut one record out of the buffered text.
                InsertRecordDelimterBeginBlock(schema);
                InsertFormInput(schema);
                InsertRecordDelimterEndBlock(schema);
                InsertDelimterSPACE(schema);
                InsertIncludeDelimterInData(schema);
                InsertUpdateFldDelimited(schema);
                             

            }
            catch (Exception e)
            {
                General.lastError = string.Concat("Error in FlatFile_SourceBuilder:InsertFlatFileSourceBuilder: " + e.Message);
            }
        }
        private static void InsertIo(FlatFile schema)
        {


            try
            {

                CreateProg.IoStructSet = new IoStruct();
                CreateProg.IoStructSet.AccessVal = AccessVal.R;
                CreateProg.IoStructSet.DescriptionVal = string.Concat("I/O-FlatFile_Read");
                // A non-empty record delimiter selects format "N"; a null or empty one selects
                // "L".
                if (schema.RecordDelimter != "" && schema.RecordDelimter != null)
                {
                    CreateProg.IoStructSet.FormatVal = "N";

                }
                else
                {
                    CreateProg.IoStructSet.FormatVal = "L";
                }
                if (schema.DataDestination == DataDestination.File)
                {

                    // The destination expression is resolved against the data provider before its
                    // runtime text is wrapped in TranslateNR(getFullPath(...)).
                    schema.DataDestinationExpObj.setRuntimeExpression(General.DataProvider);

                    AddExp.InsertExp(string.Concat("TranslateNR(getFullPath(" + schema.DataDestinationExpObj.RuntimeExpression + "))"), "A");

                    // LastExp now refers to the path expression just inserted, which ties this I/O
                    // device to it.
                    CreateProg.IoStructSet.IoExpressionVal = CreateProg.LastExp;
                    CreateProg.IoStructSet.IoType = IoTypes.FILE;
                }
                else
                {
                    // Any destination other than File reads from a BLOB: the schema's variable
                    // data field instead of a path.
                    CreateProg.IoStructSet.IoType = IoTypes.BLOB;
                    CreateProg.IoStructSet.Column = schema.GenerateInfo.VarDataUniPaasFieldId;
                }

                CreateProg.IoStructSet.IoIsUniCode = schema.isUnicode;
                CreateProg.IoStructSet.IoToUse = false;
                CreateProg.Io = new IoLogic(CreateProg.IoStructSet);
                CreateProg.Task.AddIo(CreateProg.Io);

                // LastIo now numbers this device, and InsertFormInput uses it as the read line's
                // device index.
                CreateProg.LastIo = CreateProg.LastIo = CreateProg.LastIo + 1;

            }
            catch (Exception e)
            {
                General.lastError = string.Concat("Error in FlatFile_SourceBuilder:InsertIo: " + e.Message);
            }
        }

        private static void InsertForm(FlatFile schema)
        {


            try
            {
                CreateProg.Form = new FormLogic();
                CreateProg.FormStructSet = new FormStruct();
                // LastForm is advanced and used both as the entry class and as the name suffix,
                // for example "FF_Source_3" for the third form; InsertFormInput reads it as well.
                CreateProg.FormStructSet.FormEntryClss = CreateProg.LastForm = CreateProg.LastForm + 1;
                CreateProg.FormStructSet.FormEntryPropertyListModel = "FORM_TEXT";
                CreateProg.FormStructSet.FormEntryPropertyListFormNameValUniCode = "FF_Source_" + CreateProg.LastForm;
                CreateProg.FormStructSet.FormEntryPropertyListHeightVal = "1";

                // This must run before UpdateObj, because it writes the form width into
                // FormStructSet and, for positional files, adds the fields to CreateProg.Form.
                InsertIForm(schema);
            
                CreateProg.Form.UpdateObj(CreateProg.FormStructSet);
                CreateProg.Task.AddForm(CreateProg.Form);
                // For delimited files this adds the single whole-record field prepared in
                // InsertIForm; positional files already added each of their fields.
                if (schema.Delimited_Positional != Delimited_Positional.Positional || tempWidthValPositionalFrom == 0)
                {
                    CreateProg.FormIformFld = new FormIfromFldLogic(CreateProg.FormIformFldStructSet);
                    CreateProg.Form.AddFormIfromFld(CreateProg.FormIformFld);
                }


            }
            catch (Exception e)
            {
                General.lastError = string.Concat("Error in FlatFile_SourceBuilder:InsertForm: " + e.Message);
            }
        }

        private static void InsertIForm(FlatFile schema)
        {


            try
            {

                // A fresh field struct that InsertIFormFld either refills for every positional
                // field or leaves for the delimited branch below to fill.
                CreateProg.FormIformFldStructSet = new FormIfromFldStruct();
                InsertIFormFld(schema);

                if (schema.Delimited_Positional == Delimited_Positional.Positional)
                {

                    // Positional width is the last column reached, for example a last field with
                    // From 41 and Length 10 gives 41 + 10 - 1 = 50.
                    CreateProg.FormStructSet.FormEntryPropertyListWidthVal = (tempWidthValPositionalFrom + tempWidthValPositionalLen - 1).ToString();


                }
                else
                {

                    // InsertIFormFld counts one delimiter after every field, but n fields have n -
                    // 1 delimiters, so one is taken back. For example, three Alpha fields with
                    // picture 10 and "," give 3 * 11 = 33, then 32.
                    if (schema.Delimeter == "SPACE" || schema.Delimeter == "TAB")
                        tempWidthValDelimited--;
                    else
                        tempWidthValDelimited = tempWidthValDelimited - schema.Delimeter.Length;

                    if (schema.RecordDelimter != "" && schema.RecordDelimter != null)
                    {
                        // The keywords SPACE and TAB as record delimiters add 2; any other record
                        // delimiter adds its length in characters.
                        if (schema.RecordDelimter == "SPACE" || schema.RecordDelimter == "TAB")
                            tempWidthValDelimited = tempWidthValDelimited + 2;
                        else
                            tempWidthValDelimited = tempWidthValDelimited + schema.RecordDelimter.Length;
                    }
                   

                    // The width is scaled by 1.25 and truncated, for example 32 becomes 40 and 33
                    // becomes 41.
                    if (schema.IncludeDelimterInData == true)
                    {
                        double dTempWidthValDelimited;
                        dTempWidthValDelimited = tempWidthValDelimited;
                        dTempWidthValDelimited = dTempWidthValDelimited * 1.25;
                        tempWidthValDelimited = (int)dTempWidthValDelimited;
                    }

                    CreateProg.FormStructSet.FormEntryPropertyListWidthVal = tempWidthValDelimited.ToString();

                    CreateProg.FormIformFldStructSet.PropertyListWidthVal = tempWidthValDelimited.ToString();
                    // LastFld_General is advanced once, and that same number supplies both the
                    // generated field name and the model variable column below.
                    FormDelimitedMagicFieIdName = GetMagicFieldName.GetMagicFieldNameString(CreateProg.LastFld_General = CreateProg.LastFld_General + 1);
                    // Kept on the schema so that InsertDelimterSPACE and
                    // InsertIncludeDelimterInData refer to the same whole-record field.
                    schema.GenerateInfo.FlatFileDelimterDataUniPaasFieldId = FormDelimitedMagicFieIdName;
                    CreateProg.FormIformFldStructSet.PropertyListDataColumn = FormDelimitedMagicFieIdName;
                    CreateProg.FormIformFldStructSet.PropertyListModelVarColumn = CreateProg.LastFld_General;
                }


            }
            catch (Exception e)
            {
                General.lastError = string.Concat("Error in FlatFile_SourceBuilder:InsertIForm: " + e.Message);
            }
        }

        //insert to form in FormEntry only the fields that need to be displayed for read
        private static void InsertIFormFld(FlatFile schema)
        {


            try
            {


                // Only direct children of RootField whose runtime type is exactly FieldFlatFile
                // are used, so subclasses of it are skipped by the GetType comparison.
                foreach (Field field in schema.RootField.arrayFieldsSons)
                {
                    if (field.GetType() == typeof(FieldFlatFile))
                    {

                        FieldFlatFile sonField = (FieldFlatFile)field;
                        if (schema.Delimited_Positional == Delimited_Positional.Positional)
                        {
                            // Each positional field is placed directly on the form: its data
                            // column is the field's own id, its width is Length, and its left
                            // offset is From - 1, so From 1 starts at 0.
                            CreateProg.FormIformFldStructSet.PropertyListModelVarColumn = 1;
                            CreateProg.FormIformFldStructSet.PropertyListDataColumn = sonField.GenerateInfo.UniPaasFieldId;
                            CreateProg.FormIformFldStructSet.PropertyListWidthVal = sonField.Length.ToString();
                            CreateProg.FormIformFldStructSet.PropertyListLeftVal = (sonField.From - 1).ToString();


                            // Because the test is >=, a later field with the same From replaces
                            // the stored Length.
                            if (sonField.From >= tempWidthValPositionalFrom)
                            {
                                tempWidthValPositionalFrom = sonField.From;
                                tempWidthValPositionalLen = sonField.Length;
                            }

                            // The same struct is reused for every field, but a new
                            // FormIfromFldLogic is built from it each time, before the next
                            // iteration changes it.
                            CreateProg.FormIformFld = new FormIfromFldLogic(CreateProg.FormIformFldStructSet);
                            CreateProg.Form.AddFormIfromFld(CreateProg.FormIformFld);

                        }

                        else
                        {
                            // Delimited width per field: Alpha adds its picture parsed as an
                            // integer, Date 10, Numeric 20, Logical 5 and Time 8; any other type
                            // adds nothing. A non-numeric Alpha picture throws, so the remaining
                            // fields are not counted.
                            switch (sonField.MagicFieldType)
                            {
                                case MagicType.Alpha:
                                    tempWidthValDelimited = tempWidthValDelimited + int.Parse(sonField.MagicPicture);
                                    break;
                                case MagicType.Date:
                                    tempWidthValDelimited = tempWidthValDelimited + 10;
                                    break;
                                case MagicType.Numeric:
                                    tempWidthValDelimited = tempWidthValDelimited + 20;
                                    break;
                                case MagicType.Logical:
                                    tempWidthValDelimited = tempWidthValDelimited + 5;
                                    break;
                                case MagicType.Time:
                                    tempWidthValDelimited = tempWidthValDelimited + 8;
                                    break;
                            }

                            // The keywords SPACE and TAB count as one character; any other
                            // delimiter counts its full length.
                            if (schema.Delimeter == "SPACE" || schema.Delimeter == "TAB")
                                tempWidthValDelimited++;
                            else
                                tempWidthValDelimited = tempWidthValDelimited + schema.Delimeter.Length;

                            // When delimiters are kept in the data, each field adds 2 more
                            // characters.
                            if (schema.IncludeDelimterInData == true)
                                tempWidthValDelimited = tempWidthValDelimited + 2;
                        }

                    }
                }
            }

            catch (Exception e)
            {
                General.lastError = string.Concat("Error in FlatFile_SourceBuilder:InsertIFormFld: " + e.Message);
            }
        }

        private static void InsertFld(FlatFile schema)
        {



            try
            {
                // Only delimited files get a task field, because positional fields are read
                // straight into their own columns by the form.
                if (schema.Delimited_Positional == Delimited_Positional.Delimited)
                {
                    CreateProg.FldStructSet = new FldStruct();
                    CreateProg.FldStructSet.Id = CreateProg.LastFldTask = CreateProg.LastFldTask + 1;
                    CreateProg.FldStructSet.Name = string.Concat("Source_FF");
                    if (schema.isUnicode == true)
                    {
                        CreateProg.FldStructSet.PropertyList_ModelAttrObj = XmlSerializationHowTo.MODEL_TYPEAttr_obj.FIELD_UNICODE;
                        // A Unicode record doubles the stored size, for example width 40 gives
                        // size 80, while the picture stays "40".
                        CreateProg.FldStructSet.PropertyListSizeVal = tempWidthValDelimited * 2;

                    }
                    else
                    {
                        CreateProg.FldStructSet.PropertyList_ModelAttrObj = XmlSerializationHowTo.MODEL_TYPEAttr_obj.FIELD_ALPHA;
                        CreateProg.FldStructSet.PropertyListSizeVal = tempWidthValDelimited;

                    }

                    CreateProg.FldStructSet.PropertyListPictureValUniCode = tempWidthValDelimited.ToString();
                    CreateProg.FldStructSet.PropertyListStoredAsVal = TorriMex.iBolt.MapperNS.StorageType.Undefined;
                    CreateProg.FldStructSet.IsType = true;
                    CreateProg.Fld = new FldLogic(CreateProg.FldStructSet);
                    CreateProg.Task.AddFld(CreateProg.Fld);

                    // This line links the new task column, the current LastFldTask, to the
                    // whole-record field name under type "V".
                    CreateProg.LogicLineFld_R_M_StructSet = new LogicLineFld_RM_Struct();
                    CreateProg.LogicLineFld_R_M_StructSet.ColumnVal = CreateProg.LastFldTask;
                    CreateProg.LogicLineFld_R_M_StructSet.TypeVal = "V";
                    CreateProg.LogicLineFld_R_M_StructSet.Name = FormDelimitedMagicFieIdName;
                    CreateProg.LogicLineFld_R_M = new LogicLineFld_RM_Logic(CreateProg.LogicLineFld_R_M_StructSet);
                    CreateProg.LogicUnitRM.AddLogicLinesLogicLine(CreateProg.LogicLineFld_R_M);
                }
            }

            catch (Exception e)
            {
                General.lastError = string.Concat("Error in FlatFile_SourceBuilder:InsertFld: " + e.Message);
            }
        }

        private static void InsertRecordDelimterBeginBlock(FlatFile schema)
        {


            try
            {



                if (schema.RecordDelimter != "" && schema.RecordDelimter != null)
                {

                    // TAB becomes ASCIIChr (9); every other delimiter is quoted literally, so
                    // SPACE becomes the text 'SPACE', which the end block produces by rewriting
                    // spaces.
                    if (schema.RecordDelimter == "TAB")
                        tempRecordDelimter = string.Concat("ASCIIChr (9)");
                    else
                        tempRecordDelimter = string.Concat("'" + schema.RecordDelimter + "'");

                    // The block condition is true while the buffer field contains no record
                    // delimiter and end of file has not been reached.
                    AddExp.InsertExp(string.Concat("instr(" + schema.GenerateInfo.FlatFileRecordDelimterDataUniPaasFieldId + "," + tempRecordDelimter + ")=0 and not (EOF(0,1))"), "L");

                    CreateProg.LogicLineBLOCKStructSet = new LogicLineBlockStruct();
                    CreateProg.LogicLineBLOCKStructSet.Type = BLOCKType.L;
                    CreateProg.LogicLineBLOCKStructSet.ConditionExp = CreateProg.LastExp.ToString();
                    CreateProg.LogicLineBLOCKStructSet.CndisYes = false;
                    CreateProg.LogicLineBlock = new LogicLineBlockLogic(CreateProg.LogicLineBLOCKStructSet);
                    CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineBlock);
                }
            }


            catch (Exception e)
            {
                General.lastError = string.Concat("Error in FlatFile_SourceBuilder:InsertRecordDelimterBeginBlock: " + e.Message);
            }
        }

        private static void InsertFormInput(FlatFile schema)
        {



            try
            {
               

                // The read line uses this call's device (LastIo) and form (LastForm); with a
                // record delimiter it sits inside the block opened just before.
                CreateProg.LogicLineReadStructSet = new LogicLineReadStruct();
                CreateProg.LogicLineReadStructSet.ItemFieldOperationTypeVal = "I";
                CreateProg.LogicLineReadStructSet.IoDeviceInfoIoDeviceIndexVal = CreateProg.LastIo;
                CreateProg.LogicLineReadStructSet.FormEntryInfoFormEntryIndexVal = CreateProg.LastForm;
                CreateProg.LogicLineReadStructSet.ConditionVal = "Y";
                CreateProg.LogicLineReadStructSet.CndisYes = true;
                CreateProg.LogicLineRead = new LogicLineReadLogic(CreateProg.LogicLineReadStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineRead);

            }
            catch (Exception e)
            {
                General.lastError = string.Concat("Error in FlatFile_SourceBuilder:InsertFormInput: " + e.Message);
            }
        }
        private static void InsertRecordDelimterEndBlock(FlatFile schema)
        {

            string tempDelimter;
            try
            {



                // This appends each read to the buffer, closes the block, moves the first token
                // before the record delimiter into the whole-record field, deletes it from the
                // buffer, and then adds an empty remark line.
                if (schema.RecordDelimter != "" && schema.RecordDelimter != null)
                {
                    // With a SPACE record delimiter, the read text is right-trimmed and its spaces
                    // become the word SPACE, matching the quoted 'SPACE' that the begin block
                    // searches for.
                    if (schema.RecordDelimter != "SPACE")
                        AddExp.InsertExp(string.Concat(schema.GenerateInfo.FlatFileRecordDelimterDataUniPaasFieldId + "&" + FormDelimitedMagicFieIdName), "A");
                    else
                        AddExp.InsertExp(string.Concat(schema.GenerateInfo.FlatFileRecordDelimterDataUniPaasFieldId + "&RepStr(rTrim("
                            + FormDelimitedMagicFieIdName + "),ASCIIChr(32),'SPACE')"), "A");

                    CreateProg.LogicLineUpdtStructSet = new LogicLineUpdtStruct();
                    CreateProg.LogicLineUpdtStructSet.VariableVal = schema.GenerateInfo.FlatFileRecordDelimterDataUniPaasFieldId;
                    CreateProg.LogicLineUpdtStructSet.WithValueVal = CreateProg.LastExp;
                    CreateProg.LogicLineUpdtStructSet.ConditionVal = "Y";
                    CreateProg.LogicLineUpdtStructSet.CndisYes = true;
                    CreateProg.LogicLineUpdt = new LogicLineUpdtLogic(CreateProg.LogicLineUpdtStructSet);
                    CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineUpdt);

                    CreateProg.LogicLineEndBlock = new LogicLineEndBlkLogic();
                    CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineEndBlock);


                    AddExp.InsertExp(string.Concat("strtoken(" + schema.GenerateInfo.FlatFileRecordDelimterDataUniPaasFieldId + ",1," + tempRecordDelimter + ")"), "A");

                    CreateProg.LogicLineUpdtStructSet = new LogicLineUpdtStruct();
                    CreateProg.LogicLineUpdtStructSet.VariableVal = FormDelimitedMagicFieIdName;
                    CreateProg.LogicLineUpdtStructSet.WithValueVal = CreateProg.LastExp;
                    CreateProg.LogicLineUpdtStructSet.ConditionVal = "Y";
                    CreateProg.LogicLineUpdtStructSet.CndisYes = true;
                    CreateProg.LogicLineUpdt = new LogicLineUpdtLogic(CreateProg.LogicLineUpdtStructSet);
                    CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineUpdt);


                    // The delete count is the delimiter position plus its length - 1, so the
                    // delimiter is removed with the token. With ";;" and buffer "ab;;cd", instr
                    // gives 3 and the count is 4, which leaves "cd". TAB is a single ASCIIChr, so
                    // 0 is added.
                    if (schema.RecordDelimter != "TAB")
                    {
                        tempDelimter = schema.RecordDelimter.Length - 1 + "";
                    }
                    else
                        tempDelimter = "0";


                    // If the delimiter is not found, the count falls back to len of the buffer.
                    AddExp.InsertExp(string.Concat("del(" + schema.GenerateInfo.FlatFileRecordDelimterDataUniPaasFieldId + ",1,if(instr("
                        + schema.GenerateInfo.FlatFileRecordDelimterDataUniPaasFieldId + "," + tempRecordDelimter + ")" + ">0 ,"
                        + "instr(" + schema.GenerateInfo.FlatFileRecordDelimterDataUniPaasFieldId + "," + tempRecordDelimter + ")+" +
                        tempDelimter + ",len(" + schema.GenerateInfo.FlatFileRecordDelimterDataUniPaasFieldId + ")))"), "A");

                    CreateProg.LogicLineUpdtStructSet = new LogicLineUpdtStruct();
                    CreateProg.LogicLineUpdtStructSet.VariableVal = schema.GenerateInfo.FlatFileRecordDelimterDataUniPaasFieldId;
                    CreateProg.LogicLineUpdtStructSet.WithValueVal = CreateProg.LastExp;
                    CreateProg.LogicLineUpdtStructSet.ConditionVal = "Y";
                    CreateProg.LogicLineUpdtStructSet.CndisYes = true;
                    CreateProg.LogicLineUpdt = new LogicLineUpdtLogic(CreateProg.LogicLineUpdtStructSet);
                    CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineUpdt);

                    CreateProg.LogicLineRemarkStructSet = new LogicLineRemarkStruct();
                    CreateProg.LogicLineRemarkStructSet.TextVal = "";
                    CreateProg.LogicLineRemark = new LogicLineRemarkLogic(CreateProg.LogicLineRemarkStructSet);
                    CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineRemark);


                }
            }


            catch (Exception e)
            {
                General.lastError = string.Concat("Error in FlatFile_SourceBuilder:InsertRecordDelimterEndBlock: " + e.Message);
            }
        }

        private static void InsertDelimterSPACE(FlatFile schema)
        {



            try
            {
                // A SPACE field delimiter is handled by trimming the record and replacing each
                // space with a marker string; the later steps then use that marker as the
                // delimiter.
                if (schema.Delimited_Positional == Delimited_Positional.Delimited && (schema.Delimeter == "SPACE"))
                {
                    AddExp.InsertExp(string.Concat("RepStr(Trim(" + schema.GenerateInfo.FlatFileDelimterDataUniPaasFieldId + "),' ','~||~||')"), "A");

                    CreateProg.LogicLineUpdtStructSet = new LogicLineUpdtStruct();
                    CreateProg.LogicLineUpdtStructSet.VariableVal = schema.GenerateInfo.FlatFileDelimterDataUniPaasFieldId;
                    CreateProg.LogicLineUpdtStructSet.WithValueVal = CreateProg.LastExp;
                    CreateProg.LogicLineUpdtStructSet.ConditionVal = "Y";
                    CreateProg.LogicLineUpdtStructSet.CndisYes = true;
                    CreateProg.LogicLineUpdt = new LogicLineUpdtLogic(CreateProg.LogicLineUpdtStructSet);
                    CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineUpdt);

                    CreateProg.LogicLineRemarkStructSet = new LogicLineRemarkStruct();
                    CreateProg.LogicLineRemarkStructSet.TextVal = "";
                    CreateProg.LogicLineRemark = new LogicLineRemarkLogic(CreateProg.LogicLineRemarkStructSet);
                    CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineRemark);


                }
            }


            catch (Exception e)
            {
                General.lastError = string.Concat("Error in FlatFile_SourceBuilder:InsertDelimterSPACE: " + e.Message);
            }
        }
        private static void InsertIncludeDelimterInData(FlatFile schema)
        {
            string tempNameParam = "", tempDelimiter = "";


            try
            {
                if (schema.Delimited_Positional == Delimited_Positional.Delimited && schema.IncludeDelimterInData == true)
                {

                    // The parameter name combines the flow, step and schema IDs;
                    // InsertUpdateFldDelimited rebuilds the same name for GetParam, so both places
                    // must build it identically.
                    tempNameParam = schema.MapperParent.MapperData.FlowID + "-" + schema.MapperParent.MapperData.StepID + "-" + schema.SchemaID.ToString() + "-SetParamVectorDelimited";

                    // The delimiter is turned into expression text: SPACE becomes the marker
                    // written by InsertDelimterSPACE, TAB becomes ASCIIChr (9), and anything else
                    // is quoted.
                    if (schema.Delimeter == "SPACE")
                        tempDelimiter = "'~||~||'";
                    else
                        if (schema.Delimeter == "TAB")
                            tempDelimiter = "ASCIIChr (9)";
                        else
                            tempDelimiter = "'" + schema.Delimeter + "'";


                    // The split result is stored under tempNameParam, so it must run before the
                    // per-field updates that read it with VecGet.
                    AddExp.InsertExp(string.Concat("ConvertStringToVector(Trim(" + schema.GenerateInfo.FlatFileDelimterDataUniPaasFieldId + ")," + tempDelimiter + ",'\"',NULL()," + "'" + tempNameParam + "')"), "A");
                    CreateProg.LogicLineEvalStructSet = new LogicLineEvalStruct();
                    CreateProg.LogicLineEvalStructSet.ConditionVal = "Y";
                    CreateProg.LogicLineEvalStructSet.ExpressionVal = CreateProg.LastExp;
                    CreateProg.LogicLineEvalStructSet.CndisYes = true;
                    CreateProg.LogicLineEval = new LogicLineEvalLogic(CreateProg.LogicLineEvalStructSet);
                    CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineEval);
                }
            }


            catch (Exception e)
            {
                General.lastError = string.Concat("Error in FlatFile_SourceBuilder:InsertIncludeDelimterInData: " + e.Message);
            }
        }
        private static void InsertUpdateFldDelimited(FlatFile schema)
        {



            string tempExp = "", tempDelimiter = "", tempMagicType, tempNameParam = "";

            int i = 0;
            try
            {




                if (schema.Delimited_Positional == Delimited_Positional.Delimited)
                {

                    foreach (Field field in schema.RootField.arrayFieldsSons)
                    {
                        if (field.GetType() == typeof(FieldFlatFile))
                        {

                            FieldFlatFile sonField = (FieldFlatFile)field;
                            // i is 1-based and counts only FieldFlatFile children, so it must
                            // match the column position of the field in the record.
                            i = i + 1;

                            tempNameParam = "";
                            if (schema.IncludeDelimterInData == true)
                            {
                                tempNameParam = schema.MapperParent.MapperData.FlowID + "-" + schema.MapperParent.MapperData.StepID + "-" + schema.SchemaID.ToString() + "-SetParamVectorDelimited";
                                // When delimiters are kept in the data, each field takes element i
                                // of the vector stored by InsertIncludeDelimterInData instead of
                                // splitting the text here.
                                tempExp = "VecGet (GetParam('" + tempNameParam + "')," + i + ")";

                            }

                            else
                            {
                                if (schema.Delimeter == "TAB")
                                    tempDelimiter = "ASCIIChr (9)";
                                else
                                    if (schema.Delimeter == "SPACE")
                                        tempDelimiter = "'~||~||'";
                                    else
                                        tempDelimiter = "'" + schema.Delimeter + "'";

                                // Without kept delimiters, the field is the i-th token of the
                                // trimmed record, for example the second field with "," gives
                                // StrToken(Trim(name),2,',').
                                tempExp = "StrToken(Trim(" + FormDelimitedMagicFieIdName + ")," + i + "," + tempDelimiter + ")";
                            }



                            switch (sonField.MagicFieldType)
                            {
                                case MagicType.Alpha:
                                    // The expression type is the first letter of the enum name:
                                    // Alpha gives "A", Date "D", Numeric "N" and Time "T"; the
                                    // default branch does the same, for example Logical gives "L".
                                    tempMagicType = (sonField.MagicFieldType + "").Substring(0, 1);
                                    AddExp.InsertExp(string.Concat(tempExp), tempMagicType);
                                    break;
                                case MagicType.Date:
                                    tempMagicType = (sonField.MagicFieldType + "").Substring(0, 1);
                                    // Date, Numeric and Time tokens are converted with DVal, Val
                                    // and TVal, using the field's picture as the format.
                                    AddExp.InsertExp(string.Concat("DVal(" + tempExp + ",'" + sonField.MagicPicture + "')"), tempMagicType);
                                    break;
                                case MagicType.Numeric:
                                    tempMagicType = (sonField.MagicFieldType + "").Substring(0, 1);
                                    AddExp.InsertExp(string.Concat("Val(" + tempExp + ",'" + sonField.MagicPicture + "')"), tempMagicType);
                                    break;
                                case MagicType.Time:
                                    tempMagicType = (sonField.MagicFieldType + "").Substring(0, 1);
                                    AddExp.InsertExp(string.Concat("TVal(" + tempExp + ",'" + sonField.MagicPicture + "')"), tempMagicType);
                                    break;
                                default:
                                    tempMagicType = (sonField.MagicFieldType + "").Substring(0, 1);
                                    AddExp.InsertExp(string.Concat(tempExp), tempMagicType);
                                    break;
                            }
                            // Each field is updated in its own column with the expression just
                            // inserted, which is why InsertExp must come immediately before this.
                            CreateProg.LogicLineUpdtStructSet = new LogicLineUpdtStruct();
                            CreateProg.LogicLineUpdtStructSet.VariableVal = sonField.GenerateInfo.UniPaasFieldId;
                            CreateProg.LogicLineUpdtStructSet.WithValueVal = CreateProg.LastExp;
                            CreateProg.LogicLineUpdtStructSet.ConditionVal = "Y";
                            CreateProg.LogicLineUpdtStructSet.CndisYes = true;
                            CreateProg.LogicLineUpdt = new LogicLineUpdtLogic(CreateProg.LogicLineUpdtStructSet);
                            CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineUpdt);

                        }
                    }

                }
            }

            catch (Exception e)
            {
                General.lastError = string.Concat("Error in FlatFile_SourceBuilder:InsertUpdateFldDelimitedr: " + e.Message);
            }
        }




    }
}
