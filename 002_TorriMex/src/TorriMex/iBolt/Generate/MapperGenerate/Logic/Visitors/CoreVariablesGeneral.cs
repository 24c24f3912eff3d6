/*
 * Creates one program variable for each simple top-level field of a schema and records the letter
 * name given to it. For each field, CreateVariablesFld fills the shared CreateProg.FldStructSet
 * with an id, a name, and a type, size and storage chosen from the field type and schema type,
 * then adds it to CreateProg.Task. CreateVariablesFld_R_M then adds a matching logic line to
 * CreateProg.LogicUnitRM and reads the counter the first call advanced, so the two calls must stay
 * in that order. Each method catches its own exceptions and writes General.lastError, so a failing
 * helper leaves the struct partly set while generation goes on.
 */
using System;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;
using ibDataMapperGenerate.Classes.CreateUniPaas;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.MapperNS.Schemas.TemplateNS;
using TorriMex.iBolt.MapperNS.Schemas.FlatFileNS;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.MapperNS;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors
{
    public static class CoreVariablesGeneral
    {
        public static void InsertVariablesGeneral(Schema schema)
        {
            try
            {
                // Only the root's direct children are visited; complex nodes are skipped and their
                // children are not searched.
                foreach (var item in schema.RootField.arrayFieldsSons)
                {
                    if (item.nodeType != NodeType.ComplexType)
                    {
                        // The cast expects every non-complex node to be a SimpleField. Any other
                        // type throws, and because the catch sits outside the loop, the remaining
                        // fields are not processed.
                        var tmpSimpleType = (SimpleField)item;
                        CreateVariablesFld(schema, tmpSimpleType);
                        CreateVariablesFld_R_M(tmpSimpleType);

                    }
                }
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CoreVariablesGeneral:InsertVariablesGeneral: " + ex.Message;
            }
        }

        private static void CreateVariablesFld(Schema schema, SimpleField simpleField)
        {
            try
            {
                // Stays 1 except for database schemas, where it becomes 0. It reaches the numeric,
                // date and time helpers as DataBaseMagicSizeInt, so database fields of those types
                // get size 0.
                int isDataBase = 1;
                // Replaced for database schemas by GetDataBaseMagicStoredSize, which returns
                // Undefined. Non-database schemas never read this value in any helper.
                StorageType DataBaseMagicStored = StorageType.AlphaLString;
                CreateProg.FldStructSet = new FldStruct();
                // Each variable gets the next task field id. CreateVariablesFld_R_M later reads
                // this same counter value as its column.
                CreateProg.FldStructSet.Id = ++CreateProg.LastFldTask;
                // Example: source schema 3 with field Amount gives "S_3_Amount"; a destination
                // schema gives "D_3_Amount".
                CreateProg.FldStructSet.Name = (schema.SchemaLocation == SchemaLocation.Source ? "S_" : "D_") + schema.SchemaID.ToString()+"_"+ simpleField.FieldName;

                if (schema._schemaType == SchemaTypes.DataBase)
                {
                    isDataBase = 0;
                    DataBaseMagicStored = GetDataBaseMagicStoredSize();
                }

                // Storage starts Undefined and each type helper overrides it where it chooses one.
                // Logical fields and the default branch keep Undefined.
                CreateProg.FldStructSet.PropertyListStoredAsVal = StorageType.Undefined;
                // The picture is copied before the switch because the numeric helper reads it and
                // may default it, and the logical helper overwrites it.
                CreateProg.FldStructSet.PropertyListPictureValUniCode = simpleField.MagicPicture;
                switch (simpleField.MagicFieldType)
                {
                    case MagicType.Alpha:
                        CreateVariablesFldAlpha(schema, simpleField, DataBaseMagicStored);
                        break;
                    case MagicType.BLOB:
                        CreateVariablesFldBlob(schema, simpleField, DataBaseMagicStored);
                        break;
                    case MagicType.Numeric:
                        CreateVariablesFldNumeric(schema, simpleField, DataBaseMagicStored, isDataBase);
                        break;
                    case MagicType.Logical:
                        CreateVariablesFldLogical(schema, simpleField, DataBaseMagicStored, isDataBase);
                        break;
                    case MagicType.Date:
                        CreateVariablesFldDate(schema, simpleField, DataBaseMagicStored, isDataBase);
                        break;
                    case MagicType.Time:
                        CreateVariablesFldTime(schema, simpleField, DataBaseMagicStored, isDataBase);
                        break;
                    default:
                        CreateProg.FldStructSet.PropertyList_ModelAttrObj = XmlSerializationHowTo.MODEL_TYPEAttr_obj.FIELD_ALPHA;
                        // Any other field type is treated as alpha. Its picture gives the size when
                        // it is an integer; otherwise, as for a structure variable, it has none.
                        int size;
                        Int32.TryParse(simpleField.MagicPicture, out size);
                        CreateProg.FldStructSet.PropertyListSizeVal = size;
                        break;

                }

                // The variable is added to CreateProg.Task even if a type helper logged an error.
                // In that case it carries whatever that helper had set before failing.
                CreateProg.FldStructSet.IsType = true;
                CreateProg.Fld = new FldLogic(CreateProg.FldStructSet);
                CreateProg.Task.AddFld(CreateProg.Fld);
                
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CoreVariablesGeneral:CreateVariablesFld: " + ex.Message;
            }
        }

        /// <summary>
        /// Sets the model type, size and storage for an alpha field. Very large XSD/IFC pictures
        /// become a BLOB, Unicode schemas get a doubled size, and the rest keep the picture as
        /// their size.
        /// </summary>
        private static void CreateVariablesFldAlpha(Schema schema, SimpleField simpleField, StorageType DataBaseMagicStored)
        {
            try
            {
                if (schema._schemaType == SchemaTypes.XSD || schema._schemaType == SchemaTypes.IFC)
                {

                    // The picture must be a whole number. If it is not, int.Parse throws, the
                    // error is logged, and this helper sets no type, size or storage.
                    if (int.Parse(simpleField.MagicPicture) > 32000)
                    {
                        // Over 32000 the field becomes an ANSI BLOB with the fixed size 28, the
                        // same size the BLOB helper uses, and skips the alpha settings.
                        CreateProg.FldStructSet.PropertyList_ModelAttrObj = XmlSerializationHowTo.MODEL_TYPEAttr_obj.FIELD_BLOB;
                        CreateProg.FldStructSet.PropertyListStoredAsVal = StorageType.BlobAnsi;
                        CreateProg.FldStructSet.PropertyListSizeVal = 28;
                        return;
                    }
                }

                // Database schemas count as Unicode here, along with most other types, so they
                // take the doubled-size branch.
                bool isUnicode = SchemaIsUnicodeForGenerate(schema);


                if (isUnicode)
                {
                    CreateProg.FldStructSet.PropertyList_ModelAttrObj = XmlSerializationHowTo.MODEL_TYPEAttr_obj.FIELD_UNICODE;
                    // Example: picture "50" gives size 100 stored as UnicodeZString.
                    CreateProg.FldStructSet.PropertyListSizeVal = Int32.Parse(simpleField.MagicPicture) * 2;
                    CreateProg.FldStructSet.PropertyListStoredAsVal = StorageType.UnicodeZString;
                }
                else
                {
                    CreateProg.FldStructSet.PropertyList_ModelAttrObj = XmlSerializationHowTo.MODEL_TYPEAttr_obj.FIELD_ALPHA;
                    CreateProg.FldStructSet.PropertyListSizeVal = Int32.Parse(simpleField.MagicPicture);
                    if (schema._schemaType == SchemaTypes.DataBase)
                    {
                        CreateProg.FldStructSet.PropertyListStoredAsVal = DataBaseMagicStored;
                    }
                    else
                    {
                        CreateProg.FldStructSet.PropertyListStoredAsVal = StorageType.AlphaString;
                    }
                }


            }
            catch (Exception ex)
            {
                General.lastError = "Error in CoreVariablesGeneral:CreateVariablesFldAlpha: " + ex.Message;
            }


        }

        /// <summary>
        /// Sets a BLOB field to size 28 and picks its storage from the schema type, its location
        /// and the picture text.
        /// </summary>
        private static void CreateVariablesFldBlob(Schema schema, SimpleField simpleField, StorageType DataBaseMagicStored)
        {
            try
            {
                CreateProg.FldStructSet.PropertyList_ModelAttrObj = XmlSerializationHowTo.MODEL_TYPEAttr_obj.FIELD_BLOB;
                CreateProg.FldStructSet.PropertyListSizeVal = 28;

                // For database BLOBs only the picture decides storage: "UNICOD" gives BlobUnicode,
                // "ANSII" gives BlobAnsi, and anything else keeps Undefined.
                if (schema._schemaType == SchemaTypes.DataBase)
                {
                    if (simpleField.MagicPicture == "UNICOD")
                    {
                        CreateProg.FldStructSet.PropertyListStoredAsVal = StorageType.BlobUnicode;
                    }
                    else if (simpleField.MagicPicture == "ANSII")
                    {
                        CreateProg.FldStructSet.PropertyListStoredAsVal = StorageType.BlobAnsi;
                    }
                    return;
                }

                if (schema._schemaType == SchemaTypes.XSD || schema._schemaType == SchemaTypes.IFC)
                {
                    // Destination XSD/IFC BLOBs are always ANSI; source ones fall through to the
                    // picture check.
                    if (schema.SchemaLocation == SchemaLocation.Destination)
                    {
                        CreateProg.FldStructSet.PropertyListStoredAsVal = StorageType.BlobAnsi;
                        return;
                    }
                }

                CreateProg.FldStructSet.PropertyListStoredAsVal = simpleField.Unicode ? StorageType.BlobUnicode : StorageType.BlobBinary;

                // Every remaining case ends with BlobAnsi when the picture is exactly "A0" and
                // BlobBinary otherwise.
                if (simpleField.MagicPicture == "A0")
                {
                    CreateProg.FldStructSet.PropertyListStoredAsVal = StorageType.BlobAnsi;
                }
                else
                {
                    CreateProg.FldStructSet.PropertyListStoredAsVal = StorageType.BlobBinary;
                }
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CoreVariablesGeneral:CreateVariablesFldBlob: " + ex.Message;
            }
        }

        /// <summary>
        /// Sets a numeric field's size and storage, then derives its whole digits, decimal digits
        /// and negative flag from the picture text.
        /// </summary>
        private static void CreateVariablesFldNumeric(Schema schema, SimpleField simpleField, StorageType DataBaseMagicStored, int DataBaseMagicSizeInt)
        {
            try
            {
                CreateProg.FldStructSet.PropertyList_ModelAttrObj = XmlSerializationHowTo.MODEL_TYPEAttr_obj.FIELD_NUMERIC;


                // Database numerics take the passed size (0) and the database storage (Undefined).
                // All others are size 8 stored as NumericFloat.
                if (schema._schemaType == SchemaTypes.DataBase)
                {
                    CreateProg.FldStructSet.PropertyListSizeVal = DataBaseMagicSizeInt;
                    CreateProg.FldStructSet.PropertyListStoredAsVal = DataBaseMagicStored;
                }
                else
                {
                    CreateProg.FldStructSet.PropertyListSizeVal = 8;
                    CreateProg.FldStructSet.PropertyListStoredAsVal = StorageType.NumericFloat;
                }

                if (schema._schemaType != SchemaTypes.DataBase)
                {
                    // Only non-database fields get the "N12.4" default. A database field with a
                    // null picture throws at IndexOf, and one with an empty picture throws at
                    // Int32.Parse; both are logged.
                    if (simpleField.MagicPicture == "" || simpleField.MagicPicture == null)
                    {
                        CreateProg.FldStructSet.PropertyListPictureValUniCode = "N12.4";
                    }
                }

                // A dot after the first character marks the decimal part. For example, "N12.4"
                // gives DecVal "4", and a picture with no dot gives "0".
                if (CreateProg.FldStructSet.PropertyListPictureValUniCode.IndexOf('.') > 0)
                {
                    CreateProg.FldStructSet.PropertyListDecVal = CreateProg.FldStructSet.PropertyListPictureValUniCode.Split('.')[1];
                }
                else
                {
                    CreateProg.FldStructSet.PropertyListDecVal = "0";
                }


                // The part before the dot, less a leading 'N' (as in the default "N12.4"), is the
                // whole-digit count.
                CreateProg.FldStructSet.PropertyListWholeVal = Int32.Parse(CreateProg.FldStructSet.PropertyListPictureValUniCode.Split('.')[0].TrimStart('N'));
                // NegativeVal is "1" only when an 'N' appears after the first character. With
                // "N12.4" the N is at index 0, so the result is "0".
                if (CreateProg.FldStructSet.PropertyListPictureValUniCode.IndexOf('N') > 0)
                {
                    CreateProg.FldStructSet.PropertyListNegativeVal = "1";
                }
                else
                {
                    CreateProg.FldStructSet.PropertyListNegativeVal = "0";
                }

            }
            catch (Exception ex)
            {
                General.lastError = "Error in CoreVariablesGeneral:CreateVariablesFldNumeric: " + ex.Message;
            }
        }

        /// <summary>
        /// Sets a date field: database schemas take the passed size (0) and storage, and others get
        /// size 8 with DateString.
        /// </summary>
        private static void CreateVariablesFldDate(Schema schema, SimpleField simpleField, StorageType DataBaseMagicStored, int DataBaseMagicSizeInt)
        {
            try
            {
                CreateProg.FldStructSet.PropertyList_ModelAttrObj = XmlSerializationHowTo.MODEL_TYPEAttr_obj.FIELD_DATE;

                if (schema._schemaType == SchemaTypes.DataBase)
                {
                    CreateProg.FldStructSet.PropertyListSizeVal = DataBaseMagicSizeInt;
                    CreateProg.FldStructSet.PropertyListStoredAsVal = DataBaseMagicStored;
                }
                else
                {
                    CreateProg.FldStructSet.PropertyListSizeVal = 8;
                    CreateProg.FldStructSet.PropertyListStoredAsVal = StorageType.DateString;
                }
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CoreVariablesGeneral:CreateVariablesFldDate: " + ex.Message;
            }
        }

        /// <summary>
        /// Sets a time field: database schemas take the passed size (0) and storage, and others get
        /// size 6 with TimeString.
        /// </summary>
        private static void CreateVariablesFldTime(Schema schema, SimpleField simpleField, StorageType DataBaseMagicStored, int DataBaseMagicSizeInt)
        {
            try
            {
                CreateProg.FldStructSet.PropertyList_ModelAttrObj = XmlSerializationHowTo.MODEL_TYPEAttr_obj.FIELD_TIME;

                if (schema._schemaType == SchemaTypes.DataBase)
                {
                    CreateProg.FldStructSet.PropertyListSizeVal = DataBaseMagicSizeInt;
                    CreateProg.FldStructSet.PropertyListStoredAsVal = DataBaseMagicStored;
                }
                else
                {
                    CreateProg.FldStructSet.PropertyListSizeVal = 6;
                    CreateProg.FldStructSet.PropertyListStoredAsVal = StorageType.TimeString;
                }
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CoreVariablesGeneral:CreateVariablesFldTime: " + ex.Message;
            }

        }

        /// <summary>
        /// Sets a logical field to size 1 for databases and 5 otherwise. The picture is forced to
        /// "5" in both cases, and storage is left Undefined.
        /// </summary>
        private static void CreateVariablesFldLogical(Schema schema, SimpleField simpleField, StorageType DataBaseMagicStored, int DataBaseMagicSizeInt)
        {
            try
            {
                CreateProg.FldStructSet.PropertyList_ModelAttrObj = XmlSerializationHowTo.MODEL_TYPEAttr_obj.FIELD_LOGICAL;


                if (schema._schemaType == SchemaTypes.DataBase)
                {
                    CreateProg.FldStructSet.PropertyListSizeVal = 1;
                }
                else
                {
                    CreateProg.FldStructSet.PropertyListSizeVal = 5;
                }
                CreateProg.FldStructSet.PropertyListPictureValUniCode = "5";
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CoreVariablesGeneral:CreateVariablesFldLogical: " + ex.Message;
            }
        }

        /// <summary>
        /// Must run right after CreateVariablesFld for the same field. ColumnVal reads
        /// CreateProg.LastFldTask, which that call just advanced, and this is what ties the logic
        /// line to the new variable.
        /// </summary>
        private static void CreateVariablesFld_R_M(SimpleField simpleField)
        {
            try
            {
                CreateProg.LogicLineFld_R_M_StructSet = new LogicLineFld_RM_Struct();
                CreateProg.LogicLineFld_R_M_StructSet.ColumnVal = CreateProg.LastFldTask;
                CreateProg.LogicLineFld_R_M_StructSet.TypeVal = "V";
                // Uses a separate counter, pre-incremented and turned into letters. For example, a
                // counter reaching 27 names the line "AA".
                CreateProg.LogicLineFld_R_M_StructSet.Name = GetMagicFieldName.GetMagicFieldNameString(++CreateProg.LastFld_General);

                CreateProg.FieldGenerateInfo = new FieldGnerateInfo();
                CreateProg.FieldGenerateInfo.UniPaasFieldId = CreateProg.LogicLineFld_R_M_StructSet.Name;
                // The letter name is stored on the schema field itself through a new
                // FieldGnerateInfo, which links the field to its generated variable.
                simpleField.GenerateInfo = CreateProg.FieldGenerateInfo;



                CreateProg.LogicLineFld_R_M = new LogicLineFld_RM_Logic(CreateProg.LogicLineFld_R_M_StructSet);
                CreateProg.LogicUnitRM.AddLogicLinesLogicLine(CreateProg.LogicLineFld_R_M);
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CoreVariablesGeneral:CreateVariablesFldTime: " + ex.Message;
            }
        }


        /// <summary>
        /// Decides whether alpha fields of this schema are sized as Unicode. XSD, IFC, Variable,
        /// ODS, CallFlow, UDS and DataBase always count as Unicode. FlatFile and Template follow
        /// their isUnicode flag, and any other type does not.
        /// </summary>
        private static bool SchemaIsUnicodeForGenerate(Schema schema)
        {
            try
            {
                if (schema._schemaType == SchemaTypes.XSD || schema._schemaType == SchemaTypes.IFC || schema._schemaType == SchemaTypes.Variable ||
                    schema._schemaType == SchemaTypes.ODS || schema._schemaType == SchemaTypes.CallFlow || schema._schemaType == SchemaTypes.UDS)
                {
                    //XSD IS ALWAYS UNICODE
                    return true;
                }
                if (schema._schemaType == SchemaTypes.DataBase)
                {
                    //DataBase IS ALWAYS UNICODE, because I take the string size and not the bytes size
                    return true;
                }
                else if (schema._schemaType == SchemaTypes.FlatFile)
                {
                    // The cast needs an object of the FlatFile class. If the schema type says
                    // FlatFile but the object is something else, the exception is caught and false
                    // is returned.
                    FlatFile tmpSchema = (FlatFile)schema;
                    if (tmpSchema.isUnicode)
                    {
                        return true;
                    }
                    return false;
                }
                else if (schema._schemaType == SchemaTypes.Template)
                {
                    Template tmpSchema = (Template)schema;
                    if (tmpSchema.isUnicode)
                    {
                        return true;
                    }
                    return false;
                }

                return false;
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CoreVariablesGeneral:CreateVariablesFldTime: " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns Undefined in every case, so database storage ends up Undefined for every type
        /// helper that uses it.
        /// </summary>
        private static StorageType GetDataBaseMagicStoredSize()
        {
            try
            {
                return StorageType.Undefined;
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CoreVariablesGeneral:CreateVariablesFldTime: " + ex.Message;
                return StorageType.Undefined;
            }
        }


    }
}
