/*
 * Builds the output side of a generated program for a flat-file destination schema by filling the
 * shared CreateProg structures and adding a record-delimiter line, an I/O device, a form, a write
 * line and optional title lines to the current task. InsertFlatFile_DestinationBuilder resets five
 * static counters and then calls its steps in a fixed order. The write lines read
 * CreateProg.LastIo and CreateProg.LastForm, which InsertIO and InsertForm advance, so that order
 * matters. The delimited form step fills the static width, title length and title list, and
 * InsertCreateTitles reads that list afterwards. Each method catches its own exceptions and keeps
 * only the message in General.lastError, so a failing step does not stop the steps after it.
 */
using FlatFileType = TorriMex.iBolt.MapperNS.Delimited_Positional;
using System;
using ibDataMapperGenerate.Classes;
using ibDataMapperGenerate.Classes.CreateUniPaas;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;
using TorriMex.iBolt.MapperNS;
using TorriMex.iBolt.MapperNS.Schemas.FlatFileNS;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.DestinationBuilder
{
    /// <summary>
    /// All members are static, so the class holds the state of one build at a time; the counters
    /// below carry values between its methods during a single call of
    /// InsertFlatFile_DestinationBuilder.
    /// </summary>
    internal class FlatFile_DestinationBuilder
    {
        /// <summary>
        /// Running character width of one delimited output record, summed over the fields and
        /// delimiters and later written as the form width.
        /// </summary>
        public static int tempWidthValDelimited = 0;
        /// <summary>
        /// Running length of the title row, kept so the form width can grow to fit the titles.
        /// </summary>
        public static int lenOfCreateTitles = 0;
        /// <summary>
        /// Expression text for the title row, built piece by piece per field, finished by
        /// InsertIFormDelimitedCreateTitleList and written by InsertCreateTitles.
        /// </summary>
        public static String listCreateTitles = "";
        /// <summary>
        /// From position of the positional field with the greatest From seen so far; with the next
        /// field it gives the positional form width.
        /// </summary>
        public static int temp_Width_val_Positional_From = 0;
        /// <summary>
        /// Length of that same field.
        /// </summary>
        public static int temp_Width_val_Positional_Len = 0;

        public static void InsertFlatFile_DestinationBuilder(FlatFile schema)
        {
            try
            {
                // The reset is needed because these fields are static: without it a second schema
                // would keep adding to the widths and title list left by the previous one.
                tempWidthValDelimited = 0;
                lenOfCreateTitles = 0;
                listCreateTitles = "";
                temp_Width_val_Positional_From = 0;
                temp_Width_val_Positional_Len = 0;

                // InsertIO and InsertForm each advance a counter that InsertFormOutput and
                // InsertCreateTitles then read to point their write lines at this device and form.
                InsertRecordDelimter(schema);
                InsertIO(schema);
                InsertForm(schema);
                InsertFormOutput(schema);
                InsertCreateTitles(schema);
            }
            catch (Exception e)
            {
                // The exception is swallowed here and only its message is kept in
                // General.lastError.
                General.lastError = "Error in FlatFile_DestinationBuilder:InsertFlatFile_DestinationBuilder: " + e.Message;
            }
        }

        /// <summary>
        /// Adds an evaluate line to LogicUnitRS that appends the record delimiter to the parameter
        /// 'Dest_FF_&lt;SchemaID&gt;'; with an empty or null delimiter nothing is added.
        /// </summary>
        private static void InsertRecordDelimter(FlatFile schema)
        {
            try
            {
                //SetParam('Dest_FF_01',Getparam('Dest_FF_01')&' ')
                if (schema.RecordDelimter != "" && schema.RecordDelimter != null)
                {
                    String temp_delimiter = "";
                    // SPACE and TAB are keywords, turned into a quoted space and ASCIIChr (9); any
                    // other text is used as written inside single quotes.
                    if (schema.RecordDelimter == "SPACE") { temp_delimiter = "' '"; }
                    else if (schema.RecordDelimter == "TAB") { temp_delimiter = "ASCIIChr (9)"; }
                    else { temp_delimiter = "'" + schema.RecordDelimter + "'"; }
                    // Example: SchemaID 08 and delimiter ; give SetParam('Dest_FF_08',
                    // Getparam('Dest_FF_08')&';').
                    String exp = "SetParam('Dest_FF_" + schema.SchemaID + "', Getparam('Dest_FF_" + schema.SchemaID + "')&" + temp_delimiter + ")";
                    AddExp.InsertExp(exp, "A", false);

                    //create the line logic
                    CreateProg.LogicLineEvalStructSet = new LogicLineEvalStruct();
                    CreateProg.LogicLineEvalStructSet.ConditionVal = "Y";
                    // LastExp is taken straight after InsertExp, pairing the line with the
                    // expression just inserted; every expression in this class is used this way.
                    CreateProg.LogicLineEvalStructSet.ExpressionVal = CreateProg.LastExp;
                    CreateProg.LogicLineEvalStructSet.CndisYes = true;
                    CreateProg.LogicLineEval = new LogicLineEvalLogic(CreateProg.LogicLineEvalStructSet);
                    CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineEval);
                }
            }
            catch (Exception e)
            {
                General.lastError = "Error in FlatFile_DestinationBuilder:InsertRecordDelimter: " + e.Message;
            }
        }

        //I/O-FlatFile_Write
        private static void InsertIO(FlatFile schema)
        {
            try
            {
                CreateProg.IoStructSet = new IoStruct();
                // Schemas with IsAppend get access A, all others W.
                if (schema.IsAppend)
                    CreateProg.IoStructSet.AccessVal = XmlSerializationHowTo.AccessVal.A;
                else
                    CreateProg.IoStructSet.AccessVal = XmlSerializationHowTo.AccessVal.W;
                CreateProg.IoStructSet.DescriptionVal = "I/O-FlatFile_Write";
                // Format N goes with a record delimiter and L without one, using the same
                // empty-or-null test as InsertRecordDelimter.
                if (schema.RecordDelimter != "" && schema.RecordDelimter != null)
                    CreateProg.IoStructSet.FormatVal = "N";
                else
                    CreateProg.IoStructSet.FormatVal = "L";

                //FlatFile or Varchar
                if (schema.DataDestination == DataDestination.File)
                {
                    // The runtime expression must be set before RuntimeExpression is read on the
                    // next line; the path is then wrapped as TranslateNR(getFullPath(...)) and the
                    // device points at that expression.
                    schema.DataDestinationExpObj.setRuntimeExpression(General.DataProvider);
                    AddExp.InsertExp("TranslateNR(getFullPath(" + schema.DataDestinationExpObj.RuntimeExpression + "))", "A", false);
                    CreateProg.IoStructSet.IoExpressionVal = CreateProg.LastExp;
                    CreateProg.IoStructSet.IoType = IoTypes.FILE;
                }
                else
                {
                    // Non-file destinations write to the BLOB column given by the schema's
                    // VarDataUniPaasFieldId instead of a path expression.
                    CreateProg.IoStructSet.IoType = IoTypes.BLOB;
                    CreateProg.IoStructSet.Column = schema.GenerateInfo.VarDataUniPaasFieldId;
                }

                CreateProg.IoStructSet.IoIsUniCode = schema.isUnicode;
                CreateProg.IoStructSet.IoToUse = false;
                CreateProg.Io = new IoLogic(CreateProg.IoStructSet);
                CreateProg.Task.AddIo(CreateProg.Io);
                // Incremented after the device is added; InsertFormOutput and InsertCreateTitles
                // use this value as the index of the device just created.
                CreateProg.LastIo++;
            }
            catch (Exception e)
            {
                General.lastError = "Error in FlatFile_DestinationBuilder:InsertIO: " + e.Message;
            }
        }

        //Form: FF_Destination_1
        private static void InsertForm(FlatFile schema)
        {
            try
            {
                CreateProg.Form = new FormLogic();
                CreateProg.FormStructSet = new FormStruct();
                // The pre-increment makes the class number and the form name share the new value,
                // e.g. LastForm 0 becomes 1 and the name FF_Destination_1.
                CreateProg.FormStructSet.FormEntryClss = ++CreateProg.LastForm;
                CreateProg.FormStructSet.FormEntryPropertyListModel = "FORM_TEXT";
                CreateProg.FormStructSet.FormEntryPropertyListFormNameValUniCode = "FF_Destination_" + CreateProg.LastForm;
                CreateProg.FormStructSet.FormEntryPropertyListHeightVal = "1";

                //Delimited
                if (schema.Delimited_Positional == FlatFileType.Delimited)
                {
                    InsertIFormDelimited(schema);
                }
                else //Positional
                {
                    InsertIFormPositional(schema);
                }

                // UpdateObj comes after the two helpers because they set the width on
                // FormStructSet; the form is added to the task after that.
                CreateProg.Form.UpdateObj(CreateProg.FormStructSet);
                CreateProg.Task.AddForm(CreateProg.Form);
            }
            catch (Exception e)
            {
                General.lastError = "Error in FlatFile_DestinationBuilder:InsertForm: " + e.Message;
            }
        }

        //Form: FF_Destination_1 - Delimited
        private static void InsertIFormDelimited(FlatFile schema)
        {
            try
            {
                // Sizes the single text object of a delimited form and attaches its data
                // expression; the field loop fills the static counters that the steps below
                // adjust.
                CreateProg.FormIformObjStructSet = new FormIfromObjStruct();
                InsertIFormDelimitedFields(schema);

                //DELIMETER
                if (schema.Delimeter == "SPACE" || schema.Delimeter == "TAB")
                {
                    // The field loop added a delimiter after every field, so one is taken back for
                    // the last. Example: Alpha picture 10 and a Date with delimiter , give 11 + 11
                    // = 22, then 21 here; a record delimiter ; makes it 22.
                    tempWidthValDelimited--;
                    lenOfCreateTitles--;
                }
                else
                {
                    tempWidthValDelimited = tempWidthValDelimited - schema.Delimeter.Length;
                    if (schema.CreateTitles)
                        lenOfCreateTitles = lenOfCreateTitles - schema.Delimeter.Length;
                }

                //RECORDELIMETER
                if (schema.RecordDelimter != "" && schema.RecordDelimter != null)
                {
                    // A SPACE or TAB record delimiter adds two characters rather than one.
                    if (schema.RecordDelimter == "SPACE" || schema.RecordDelimter == "TAB")
                    {
                        tempWidthValDelimited++;
                        tempWidthValDelimited++;
                        if (schema.CreateTitles)
                        {
                            lenOfCreateTitles++;
                            lenOfCreateTitles++;
                        }
                    }
                    else
                    {
                        tempWidthValDelimited = tempWidthValDelimited + schema.RecordDelimter.Length;
                        if (schema.CreateTitles)
                            lenOfCreateTitles = lenOfCreateTitles + schema.RecordDelimter.Length;
                    }
                }

                //INCLUDEDELIMTERINDATA
                if (schema.IncludeDelimterInData)
                {
                    // Scaled as a double and truncated by the cast. Example: with
                    // IncludeDelimterInData the loop adds 4 more to the case above, giving 26, and
                    // 26 × 1.25 = 32.5 becomes 32.
                    Double tempDouble = tempWidthValDelimited;
                    tempDouble = tempDouble * 1.25;
                    tempWidthValDelimited = (int)tempDouble;
                }

                //LEN OF CREATETITLES IS BIGGER
                if (lenOfCreateTitles > tempWidthValDelimited)
                    tempWidthValDelimited = lenOfCreateTitles;

                // The same number is used for the form width, the object width and its format.
                CreateProg.FormStructSet.FormEntryPropertyListWidthVal = tempWidthValDelimited.ToString();
                CreateProg.FormIformObjStructSet.PropertyListWidthVal = tempWidthValDelimited.ToString();
                CreateProg.FormIformObjStructSet.PropertyListFormatValUnicode = tempWidthValDelimited.ToString();

                //exp: Del(GetParam('Dest_FF_08'),1,3)
                if (schema.Delimeter == "SPACE" || schema.Delimeter == "TAB")
                {
                    // Deletes the leading characters of the parameter: 2 for SPACE or TAB,
                    // otherwise delimiter length plus one, e.g. 3 for a two-character delimiter.
                    // This matches the space-plus-delimiter prefix
                    // InsertIFormDelimitedCreateTitleList puts in front of the titles.
                    AddExp.InsertExp("Del(GetParam('Dest_FF_" + schema.SchemaID + "'),1,2)", "A", false);
                }
                else
                {
                    AddExp.InsertExp("Del(GetParam('Dest_FF_" + schema.SchemaID + "'),1," + (schema.Delimeter.Length + 1) + ")", "A", false);
                }
                CreateProg.FormIformObjStructSet.PropertyListDataExp = CreateProg.LastExp;

                // 85 and 65 are the character codes of U and A.
                if (schema.isUnicode)
                    CreateProg.FormIformObjStructSet.PropertyListAttributeVal = 85; //U
                else
                    CreateProg.FormIformObjStructSet.PropertyListAttributeVal = 65; //A

                CreateProg.FormIformObj = new FormIfromObjLogic(CreateProg.FormIformObjStructSet);
                CreateProg.Form.SddFormIfromObj(CreateProg.FormIformObj);

                // Runs after the widths are fixed; it only reshapes listCreateTitles, which
                // InsertCreateTitles reads later.
                InsertIFormDelimitedCreateTitleList(schema);
            }
            catch (Exception e)
            {
                General.lastError = "Error in FlatFile_DestinationBuilder:InsertIFormDelimited: " + e.Message;
            }
        }

        //Width
        private static void InsertIFormDelimitedFields(FlatFile schema)
        {
            try
            {
                FieldFlatFile fieldTemp;
                // Only children whose exact type is FieldFlatFile count, because GetType() is
                // compared with ==, so derived types are passed over.
                foreach (Field field in schema.RootField.arrayFieldsSons)
                {
                    if (field.GetType() == typeof(FieldFlatFile))
                    {
                        fieldTemp = field as FieldFlatFile;

                        //computing the size
                        switch (fieldTemp.MagicFieldType)
                        {
                            case MagicType.Alpha:
                                // MagicPicture is parsed as an integer width. Text that is not a
                                // number throws, the catch records it, and the fields after it are
                                // not counted.
                                tempWidthValDelimited = tempWidthValDelimited + int.Parse(fieldTemp.MagicPicture);
                                break;

                            // Date, time, numeric and logical fields use fixed widths of 10, 8, 20
                            // and 5; any other type adds nothing here but still adds its
                            // delimiter.
                            case MagicType.Date:
                                tempWidthValDelimited = tempWidthValDelimited + 10;
                                break;

                            case MagicType.Time:
                                tempWidthValDelimited = tempWidthValDelimited + 8;
                                break;

                            case MagicType.Numeric:
                                tempWidthValDelimited = tempWidthValDelimited + 20;
                                break;

                            case MagicType.Logical:
                                tempWidthValDelimited = tempWidthValDelimited + 5;
                                break;
                        }


                        if (schema.CreateTitles)
                            lenOfCreateTitles = lenOfCreateTitles + fieldTemp.FieldName.Length;

                        //DELIMETER
                        if (schema.Delimeter == "SPACE" || schema.Delimeter == "TAB")
                        {
                            tempWidthValDelimited++;
                            if (schema.CreateTitles)
                            {
                                lenOfCreateTitles++;
                                // For SPACE or TAB each title becomes an expression piece, e.g.
                                // Emp_No gives &'Emp_No'&ASCIIChr(32); the quotes are part of the
                                // text.
                                listCreateTitles += "&'" + fieldTemp.FieldName;
                                if (schema.Delimeter == "SPACE")
                                    listCreateTitles += "'&ASCIIChr(32)";
                                else
                                    listCreateTitles += "'&ASCIIChr(9)";
                            }
                        }
                        else
                        {
                            tempWidthValDelimited = tempWidthValDelimited + schema.Delimeter.Length;
                            if (schema.CreateTitles)
                            {
                                lenOfCreateTitles = lenOfCreateTitles + schema.Delimeter.Length;
                                // Other delimiters are appended as raw text, e.g. Emp_No, for
                                // delimiter , and InsertCreateTitles later wraps the whole list in
                                // quotes.
                                listCreateTitles += fieldTemp.FieldName + schema.Delimeter;
                            }
                        }

                        // Two extra characters per field are reserved when delimiters may appear
                        // in the data.
                        if (schema.IncludeDelimterInData)
                        {
                            tempWidthValDelimited++;
                            tempWidthValDelimited++;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                General.lastError = "Error in FlatFile_DestinationBuilder:InsertIFormDelimitedFields: " + e.Message;
            }
        }

        //0001 'Emp_No    Ln_Name  Fr_Name  '
        private static void InsertIFormDelimitedCreateTitleList(FlatFile schema)
        {
            try
            {
                // The trailing delimiter piece is cut. With SPACE the piece '&ASCIIChr(32) is 14
                // characters and 13 are cut, keeping the closing quote of the last name; TAB cuts
                // 12 of 13 the same way; other delimiters cut only the delimiter. With titles on
                // but none collected, Substring gets a negative length and throws, so the list
                // stays empty.
                if (schema.CreateTitles)
                {
                    //listCreateTitles = removed last delimeter plus ' at the end
                    if (schema.Delimeter == "SPACE")
                        listCreateTitles = listCreateTitles.Substring(0, listCreateTitles.Length - 13);
                    else if (schema.Delimeter == "TAB")
                        listCreateTitles = listCreateTitles.Substring(0, listCreateTitles.Length - 12);
                    else
                        listCreateTitles = listCreateTitles.Substring(0, listCreateTitles.Length - (schema.Delimeter.Length));
                    // The prefix is a quoted two-space literal for SPACE and TAB, or one space
                    // plus the delimiter otherwise, e.g. ,Emp_No,Ln_Name becomes  ,Emp_No,Ln_Name.
                    if (schema.Delimeter == "SPACE" || schema.Delimeter == "TAB")
                    {
                        listCreateTitles = "'  '" + listCreateTitles;
                    }
                    else
                    {
                        listCreateTitles = " " + schema.Delimeter + listCreateTitles;
                    }

                    //RECORDELIMETER
                    if (schema.RecordDelimter != "" && schema.RecordDelimter != null)
                    {
                        // Lists for other delimiters are raw text inside quotes added later, so
                        // the record delimiter is spliced in by closing with '& and reopening with
                        // &'. Example: ,Emp_No,Ln_Name'&';'&' becomes ' ,Emp_No,Ln_Name'&';'&''
                        // once quoted.
                        if (schema.Delimeter == "SPACE" || schema.Delimeter == "TAB")
                        {
                            listCreateTitles += "&";
                        }
                        else
                        {
                            listCreateTitles += "'&";
                        }
                        if (schema.RecordDelimter == "SPACE")
                            listCreateTitles += "' '";
                        else if (schema.RecordDelimter == "TAB")
                            listCreateTitles += "ASCIIChr (9)";
                        else
                            listCreateTitles += "'" + schema.RecordDelimter + "'";

                        if (schema.Delimeter != "SPACE" && schema.Delimeter != "TAB")
                        {
                            listCreateTitles += "&'";
                        }
                    }
                }
            }
            catch (Exception e)
            {
                General.lastError = "Error in FlatFile_DestinationBuilder:InsertIFormDelimitedCreateTitleList: " + e.Message;
            }
        }

        //Form: FF_Destination - Positional
        private static void InsertIFormPositional(FlatFile schema)
        {
            try
            {
                CreateProg.FormIformFldStructSet = new FormIfromFldStruct();
                InsertIFormPositionalFields(schema);

                // The width is where the field with the greatest From ends, e.g. From 6 and Length
                // 10 give 6 + 10 - 1 = 15.
                CreateProg.FormStructSet.FormEntryPropertyListWidthVal = (temp_Width_val_Positional_From + temp_Width_val_Positional_Len - 1).ToString();

                // If From is still zero after the loop, as when there are no FieldFlatFile
                // children, one field object is built from the fresh struct; in that no-children
                // case the width string is -1.
                if (temp_Width_val_Positional_From == 0)
                {
                    CreateProg.FormIformFld = new FormIfromFldLogic(CreateProg.FormIformFldStructSet);
                    CreateProg.Form.AddFormIfromFld(CreateProg.FormIformFld);
                }
            }
            catch (Exception e)
            {
                General.lastError = "Error in FlatFile_DestinationBuilder:InsertIFormPositional: " + e.Message;
            }
        }

        //Form: FF_Destination - Positional Fields
        private static void InsertIFormPositionalFields(FlatFile schema)
        {
            try
            {
                FieldFlatFile fieldTemp;
                foreach (Field field in schema.RootField.arrayFieldsSons)
                {
                    if (field.GetType() == typeof(FieldFlatFile))
                    {
                        fieldTemp = field as FieldFlatFile;
                        // The struct is created once by InsertIFormPositional and overwritten on
                        // each pass before a new logic object is built from it.
                        CreateProg.FormIformFldStructSet.PropertyListModelVarColumn = 1;
                        CreateProg.FormIformFldStructSet.PropertyListDataColumn = fieldTemp.GenerateInfo.UniPaasFieldId;
                        CreateProg.FormIformFldStructSet.PropertyListWidthVal = fieldTemp.Length.ToString();
                        // From is one-based while the left offset is zero-based, so From 1 gives
                        // left 0.
                        CreateProg.FormIformFldStructSet.PropertyListLeftVal = (fieldTemp.From - 1).ToString();

                        // The >= lets a later field with an equal From replace the earlier field's
                        // length.
                        if (fieldTemp.From >= temp_Width_val_Positional_From)
                        {
                            temp_Width_val_Positional_From = fieldTemp.From;
                            temp_Width_val_Positional_Len = fieldTemp.Length;
                        }
                        CreateProg.FormIformFld = new FormIfromFldLogic(CreateProg.FormIformFldStructSet);
                        CreateProg.Form.AddFormIfromFld(CreateProg.FormIformFld);
                    }
                }
            }
            catch (Exception e)
            {
                General.lastError = "Error in FlatFile_DestinationBuilder:InsertIFormPositionalFields: " + e.Message;
            }
        }

        /// <summary>
        /// Adds an output write line to LogicUnitRS that points at the I/O device and form created
        /// most recently, so it must follow InsertIO and InsertForm.
        /// </summary>
        private static void InsertFormOutput(FlatFile schema)
        {
            try
            {
                CreateProg.LogicLineWriteStructSet = new LogicLineWriteStruct();
                CreateProg.LogicLineWriteStructSet.ItemField_OperationTypeVal = "O";
                CreateProg.LogicLineWriteStructSet.IODeviceInfoIoDeviceIndexVal = CreateProg.LastIo;
                CreateProg.LogicLineWriteStructSet.FormEntryInfoFormEntryIndexVal = CreateProg.LastForm;
                CreateProg.LogicLineWriteStructSet.ConditionVal = "Y";
                CreateProg.LogicLineWriteStructSet.CndisYes = true;
                CreateProg.LogicLineWrite = new LogicLineWriteLogic(CreateProg.LogicLineWriteStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineWrite);
            }
            catch (Exception e)
            {
                General.lastError = "Error in FlatFile_DestinationBuilder:InsertFormOutput: " + e.Message;
            }
        }

        private static void InsertCreateTitles(FlatFile schema)
        {
            try
            {
                //CreateTitles
                if (schema.Delimited_Positional == FlatFileType.Delimited)
                {
                    // Only delimited schemas with titles and a non-empty list get this block,
                    // added to LogicUnitTP rather than LogicUnitRS: a remark, a setparam with the
                    // titles, a write to the same device and form, a reset of the parameter to a
                    // single space, and a closing remark.
                    if (schema.CreateTitles && listCreateTitles != "")
                    {
                        //Begin Titles
                        CreateProg.LogicLineRemarkStructSet = new LogicLineRemarkStruct();
                        CreateProg.LogicLineRemarkStructSet.TextVal = " Begin Create Titles";
                        CreateProg.LogicLineRemark = new LogicLineRemarkLogic(CreateProg.LogicLineRemarkStructSet);
                        CreateProg.LogicUnitTP.AddLogicLinesLogicLine(CreateProg.LogicLineRemark);

                        //setparam
                        if (schema.Delimeter == "SPACE" || schema.Delimeter == "TAB")
                        {
                            // SPACE and TAB lists are already an expression and go in as they are;
                            // other lists are raw text and are wrapped in single quotes here.
                            AddExp.InsertExp("setparam('Dest_FF_" + schema.SchemaID + "'," + listCreateTitles + ")", "A", false);
                        }
                        else
                        {
                            AddExp.InsertExp("setparam('Dest_FF_" + schema.SchemaID + "','" + listCreateTitles + "')", "A", false);
                        }
                        CreateProg.LogicLineEvalStructSet = new LogicLineEvalStruct();
                        CreateProg.LogicLineEvalStructSet.ConditionVal = "Y";
                        CreateProg.LogicLineEvalStructSet.ExpressionVal = CreateProg.LastExp;
                        CreateProg.LogicLineEvalStructSet.CndisYes = true;
                        CreateProg.LogicLineEval = new LogicLineEvalLogic(CreateProg.LogicLineEvalStructSet);
                        CreateProg.LogicUnitTP.AddLogicLinesLogicLine(CreateProg.LogicLineEval);

                        //write
                        CreateProg.LogicLineWriteStructSet = new LogicLineWriteStruct();
                        CreateProg.LogicLineWriteStructSet.ItemField_OperationTypeVal = "O";
                        CreateProg.LogicLineWriteStructSet.IODeviceInfoIoDeviceIndexVal = CreateProg.LastIo;
                        CreateProg.LogicLineWriteStructSet.FormEntryInfoFormEntryIndexVal = CreateProg.LastForm;
                        CreateProg.LogicLineWriteStructSet.ConditionVal = "Y";
                        CreateProg.LogicLineWriteStructSet.CndisYes = true;
                        CreateProg.LogicLineWrite = new LogicLineWriteLogic(CreateProg.LogicLineWriteStructSet);
                        CreateProg.LogicUnitTP.AddLogicLinesLogicLine(CreateProg.LogicLineWrite);

                        //reset the parameter
                        AddExp.InsertExp("setparam('Dest_FF_" + schema.SchemaID + "',' ')", "A", false);
                        CreateProg.LogicLineEvalStructSet = new LogicLineEvalStruct();
                        CreateProg.LogicLineEvalStructSet.ConditionVal = "Y";
                        CreateProg.LogicLineEvalStructSet.ExpressionVal = CreateProg.LastExp;
                        CreateProg.LogicLineEvalStructSet.CndisYes = true;
                        CreateProg.LogicLineEval = new LogicLineEvalLogic(CreateProg.LogicLineEvalStructSet);
                        CreateProg.LogicUnitTP.AddLogicLinesLogicLine(CreateProg.LogicLineEval);

                        //End Titles
                        CreateProg.LogicLineRemarkStructSet = new LogicLineRemarkStruct();
                        CreateProg.LogicLineRemarkStructSet.TextVal = " End Create Titles";
                        CreateProg.LogicLineRemark = new LogicLineRemarkLogic(CreateProg.LogicLineRemarkStructSet);
                        CreateProg.LogicUnitTP.AddLogicLinesLogicLine(CreateProg.LogicLineRemark);

                    }
                }
            }
            catch (Exception e)
            {
                General.lastError = "Error in FlatFile_DestinationBuilder:InsertCreateTitles: " + e.Message;
            }
        }
    }
}
