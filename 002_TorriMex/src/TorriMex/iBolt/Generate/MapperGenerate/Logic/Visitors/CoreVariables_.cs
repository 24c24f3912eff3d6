/*
 * A visitor that creates variables for flat-file schemas only. For each top-level FieldFlatFile it
 * builds a program variable and a matching logic line, using the same shared CreateProg state and
 * counters as CoreVariablesGeneral but with fixed sizes per type. The other Build overloads do
 * nothing. There is no try/catch here, so a non-numeric picture on an alpha or default field
 * throws out of Build and skips the remaining fields.
 */
using System;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;
using ibDataMapperGenerate.Classes.CreateUniPaas;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.MapperNS.Schemas.TemplateNS;
using TorriMex.iBolt.MapperNS.Schemas.FlatFileNS;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.MapperNS.Schemas.XsdNS;
using TorriMex.iBolt.MapperNS.Schemas.DataBaseNS;
using TorriMex.iBolt.MapperNS.Schemas.ODSNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.UDSNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.VariableNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.CallFlowNS;
using TorriMex.iBolt.MapperNS;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors
{
    class CoreVariables_ : Visitor
    {
        public override void Build(FlatFile schema)
        {
            foreach (var item in schema.RootField.arrayFieldsSons)
            {
                // Requires the exact type, so subclasses of FieldFlatFile and other node kinds are
                // skipped.
                if (item.GetType() == typeof(FieldFlatFile))
                {
                    FieldFlatFile flatFileField = (FieldFlatFile)item;
                    CreateProg.FldStructSet = new FldStruct();
                    CreateProg.FldStructSet.Id = ++CreateProg.LastFldTask;
                    CreateProg.FldStructSet.Name = (schema.SchemaLocation == SchemaLocation.Source ? "S_" : "D_") + schema.SchemaID.ToString() + "_" + flatFileField.FieldName;
                    // Only BLOB fields are given a storage; all other types keep Undefined.
                    CreateProg.FldStructSet.PropertyListStoredAsVal = StorageType.Undefined;
                    switch (flatFileField.MagicFieldType)
                    {
                        case MagicType.Alpha:
                            if (schema.isUnicode)
                            {
                                CreateProg.FldStructSet.PropertyList_ModelAttrObj = XmlSerializationHowTo.MODEL_TYPEAttr_obj.FIELD_UNICODE;
                                // Example: picture "20" in a Unicode file gives size 40; a
                                // non-Unicode file gives 20.
                                CreateProg.FldStructSet.PropertyListSizeVal = Int32.Parse(flatFileField.MagicPicture) * 2;
                            }
                            else
                            {
                                CreateProg.FldStructSet.PropertyList_ModelAttrObj = XmlSerializationHowTo.MODEL_TYPEAttr_obj.FIELD_ALPHA;
                                CreateProg.FldStructSet.PropertyListSizeVal = Int32.Parse(flatFileField.MagicPicture);
                            }
                            break;
                        case MagicType.BLOB:
                            CreateProg.FldStructSet.PropertyList_ModelAttrObj = XmlSerializationHowTo.MODEL_TYPEAttr_obj.FIELD_BLOB;
                            CreateProg.FldStructSet.PropertyListSizeVal = 28;
                            // BLOB storage follows the file's Unicode flag, not the picture text.
                            CreateProg.FldStructSet.PropertyListStoredAsVal = schema.isUnicode ? StorageType.BlobUnicode : StorageType.BlobBinary;
                            break;
                        case MagicType.Date:
                            CreateProg.FldStructSet.PropertyList_ModelAttrObj = XmlSerializationHowTo.MODEL_TYPEAttr_obj.FIELD_DATE;
                            // Dates here are size 10 and times size 8, unlike
                            // CoreVariablesGeneral, which uses 8 and 6 for non-database schemas.
                            CreateProg.FldStructSet.PropertyListSizeVal = 10;
                            break;
                        case MagicType.Logical:
                            CreateProg.FldStructSet.PropertyList_ModelAttrObj = XmlSerializationHowTo.MODEL_TYPEAttr_obj.FIELD_LOGICAL;
                            CreateProg.FldStructSet.PropertyListSizeVal = 5;
                            break;
                        case MagicType.Numeric:
                            CreateProg.FldStructSet.PropertyList_ModelAttrObj = XmlSerializationHowTo.MODEL_TYPEAttr_obj.FIELD_NUMERIC;
                            CreateProg.FldStructSet.PropertyListSizeVal = 8;
                            break;
                        case MagicType.Time:
                            CreateProg.FldStructSet.PropertyList_ModelAttrObj = XmlSerializationHowTo.MODEL_TYPEAttr_obj.FIELD_TIME;
                            CreateProg.FldStructSet.PropertyListSizeVal = 8;
                            break;
                        default:
                            CreateProg.FldStructSet.PropertyList_ModelAttrObj = XmlSerializationHowTo.MODEL_TYPEAttr_obj.FIELD_ALPHA;
                            CreateProg.FldStructSet.PropertyListSizeVal = Int32.Parse(flatFileField.MagicPicture);
                            break;

                    }
                    // The picture is copied unchanged for every type after the switch. Numeric
                    // fields get no whole, decimal or negative values in this visitor.
                    CreateProg.FldStructSet.PropertyListPictureValUniCode = flatFileField.MagicPicture;
                    CreateProg.FldStructSet.IsType = true;
                    CreateProg.Fld = new FldLogic(CreateProg.FldStructSet);
                    CreateProg.Task.AddFld(CreateProg.Fld);
                    CreateProg.LogicLineFld_R_M_StructSet = new LogicLineFld_RM_Struct();
                    // Reuses the LastFldTask value just advanced above as the column.
                    // LastFld_General is the same counter CoreVariablesGeneral uses, so letter
                    // names continue across both.
                    CreateProg.LogicLineFld_R_M_StructSet.ColumnVal = CreateProg.LastFldTask;
                    CreateProg.LogicLineFld_R_M_StructSet.TypeVal = "V";
                    CreateProg.LogicLineFld_R_M_StructSet.Name = GetMagicFieldName.GetMagicFieldNameString(++CreateProg.LastFld_General);

                    CreateProg.FieldGenerateInfo = new FieldGnerateInfo();
                    CreateProg.FieldGenerateInfo.UniPaasFieldId = CreateProg.LogicLineFld_R_M_StructSet.Name;
                    flatFileField.GenerateInfo = CreateProg.FieldGenerateInfo;


                    CreateProg.LogicLineFld_R_M = new LogicLineFld_RM_Logic(CreateProg.LogicLineFld_R_M_StructSet);
                    CreateProg.LogicUnitRM.AddLogicLinesLogicLine(CreateProg.LogicLineFld_R_M);

                }
            }
        }

        /// <summary>
        /// XSD and every remaining schema type produce no variables in this visitor.
        /// </summary>
        public override void Build(XSD schema)
        {
        }

        public override void Build(DataBase schema)
        {

        }

        public override void Build(ODS schema)
        {

        }

        public override void Build(Template schema)
        {

        }

        public override void Build(UDS schema)
        {

        }

        public override void Build(Variable schema)
        {

        }

        public override void Build(CallFlow schema)
        {

        }

    }
}
