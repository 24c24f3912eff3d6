/*
 * Builds the column object for one field from a FldStruct in three passes run by the constructor:
 * allocate the property objects the flags call for, fill fixed defaults, then copy the struct's
 * values. The flags IsNotBlob, IsNumeric, IsNullAllowed, IsType and IsVector decide which
 * sub-objects exist, and the later passes only touch objects created under the same flags, so the
 * three methods must test them alike. Most struct values of zero mean "not set": the matching
 * value and its Specified flag are then left at their defaults.
 */
namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class FldLogic
    {
        public XmlSerializationHowTo.ColumnType ColumnTypeUniPaas;

        /// <summary>
        /// Order matters: InitDefault and UpdateData write into objects that CreateClass allocates,
        /// so calling them first would dereference null members.
        /// </summary>
        public FldLogic(FldStruct fldStructGet)
        {
            CreateClass(fldStructGet);
            InitDefault(fldStructGet);
            UpdateData(fldStructGet);
        }

        private void CreateClass(FldStruct fldStructGet)
        {
            ColumnTypeUniPaas = new XmlSerializationHowTo.ColumnType();
            ColumnTypeUniPaas.PropertyList = new XmlSerializationHowTo.PropertyListType();
            ColumnTypeUniPaas.PropertyList.Model = new XmlSerializationHowTo.PropertyListTypeModel();
            ColumnTypeUniPaas.PropertyList.Size = new XmlSerializationHowTo.Size();
            ColumnTypeUniPaas.PropertyList.Definition = new XmlSerializationHowTo.PropertyListTypeDefinition();

            // Type is allocated only when IsType is set, and UpdateData writes Type.val under the
            // same check.
            if (fldStructGet.IsType)
            {
                ColumnTypeUniPaas.PropertyList.Type = new XmlSerializationHowTo.Type();
            }

            ColumnTypeUniPaas.PropertyList.StoredAs = new XmlSerializationHowTo.StoredAs();

            // A non-blob field gets Picture, plus NullAllowed and the three numeric parts when
            // flagged; a blob field gets Content instead, so a field has one of these two sets,
            // never both.
            if (fldStructGet.IsNotBlob)
            {
                ColumnTypeUniPaas.PropertyList.Picture = new XmlSerializationHowTo.Picture();

                if (fldStructGet.IsNullAllowed)
                {
                    ColumnTypeUniPaas.PropertyList.NullAllowed = new XmlSerializationHowTo.PropertyListTypeNullAllowed();
                }

                if (fldStructGet.IsNumeric)
                {
                    ColumnTypeUniPaas.PropertyList._Dec = new XmlSerializationHowTo.PropertyListType_Dec();
                    ColumnTypeUniPaas.PropertyList._Whole = new XmlSerializationHowTo.PropertyListType_Whole();
                    ColumnTypeUniPaas.PropertyList._Negative = new XmlSerializationHowTo.PropertyListType_Negative();
                }
            }
            else
            {
                ColumnTypeUniPaas.PropertyList.Content = new XmlSerializationHowTo.PropertyListTypeContent();
            }

            // Vector fields also get a cell model, which InitDefault fills in.
            if (fldStructGet.IsVector)
            {
                ColumnTypeUniPaas.PropertyList.CellModel = new XmlSerializationHowTo.PropertyListTypeCellModel();
            }

            ColumnTypeUniPaas.PropertyList._FieldStyle = new XmlSerializationHowTo._FieldStyle();
        }

        private void InitDefault(FldStruct fldStructGet)
        {
            ColumnTypeUniPaas.PropertyList.model = "FIELD";
            ColumnTypeUniPaas.PropertyList.Definition.val = "2";

            // NullAllowed exists only when both flags hold, so this test must match the one in
            // CreateClass; a blob field never gets NullAllowed even if IsNullAllowed is set.
            if (fldStructGet.IsNotBlob && fldStructGet.IsNullAllowed)
            {
                ColumnTypeUniPaas.PropertyList.NullAllowed.val = "Y";
            }

            // Vector fields get field style 4 and a FIELD_ALPHA cell model with fixed comp and obj
            // values; every other field gets style 1. Each value is set together with its
            // Specified flag.
            if (fldStructGet.IsVector)
            {
                ColumnTypeUniPaas.PropertyList._FieldStyle.val = 4;
                ColumnTypeUniPaas.PropertyList._FieldStyle.valSpecified = true;
                ColumnTypeUniPaas.PropertyList.CellModel.attr_obj = XmlSerializationHowTo.MODEL_TYPEAttr_obj.FIELD_ALPHA;
                ColumnTypeUniPaas.PropertyList.CellModel.comp = 1;
                ColumnTypeUniPaas.PropertyList.CellModel.compSpecified = true;
                ColumnTypeUniPaas.PropertyList.CellModel.obj = 3;
                ColumnTypeUniPaas.PropertyList.CellModel.objSpecified = true;
            }
            else
            {
                ColumnTypeUniPaas.PropertyList._FieldStyle.val = 1;
                ColumnTypeUniPaas.PropertyList._FieldStyle.valSpecified = true;
            }
        }

        private void UpdateData(FldStruct fldStructGet)
        {
            // An Id of 0 is treated as no id: id and idSpecified keep their defaults.
            if (fldStructGet.Id != 0)
            {
                ColumnTypeUniPaas.id = fldStructGet.Id;
                ColumnTypeUniPaas.idSpecified = true;
            }

            ColumnTypeUniPaas.name = fldStructGet.Name;
            // Model.attr_obj is always copied and marked specified, unlike the other numeric
            // values, which are skipped when zero.
            ColumnTypeUniPaas.PropertyList.Model.attr_obj = fldStructGet.PropertyList_ModelAttrObj;
            ColumnTypeUniPaas.PropertyList.Model.attr_objSpecified = true;

            // For example PropertyListSizeVal 30 sets Size.val to 30 and valSpecified to true,
            // while 0 leaves both untouched.
            if (fldStructGet.PropertyListSizeVal != 0)
            {
                ColumnTypeUniPaas.PropertyList.Size.val = fldStructGet.PropertyListSizeVal;
                ColumnTypeUniPaas.PropertyList.Size.valSpecified = true;
            }

            if (fldStructGet.IsType)
            {
                ColumnTypeUniPaas.PropertyList.Type.val = fldStructGet.PropertyListTypeVal;
            }

            // StoredAs is compared through its int value, so a value whose int form is 0 is never
            // written.
            if ((int)fldStructGet.PropertyListStoredAsVal != 0)
            {
                ColumnTypeUniPaas.PropertyList.StoredAs.val = (int)fldStructGet.PropertyListStoredAsVal;
                ColumnTypeUniPaas.PropertyList.StoredAs.valSpecified = true;
            }

            if (fldStructGet.IsNotBlob)
            {
                ColumnTypeUniPaas.PropertyList.Picture.valUnicode = fldStructGet.PropertyListPictureValUniCode;

                // For numeric fields Dec and Negative are always copied, while Whole is written,
                // with its Specified flag, only when non-zero.
                if (fldStructGet.IsNumeric)
                {
                    ColumnTypeUniPaas.PropertyList._Dec.val = fldStructGet.PropertyListDecVal;

                    if (fldStructGet.PropertyListWholeVal != 0)
                    {
                        ColumnTypeUniPaas.PropertyList._Whole.val = fldStructGet.PropertyListWholeVal;
                        ColumnTypeUniPaas.PropertyList._Whole.valSpecified = true;
                    }

                    ColumnTypeUniPaas.PropertyList._Negative.val = fldStructGet.PropertyListNegativeVal;
                }
            }
            else if ((int)fldStructGet.PropertyListContentVal != 0)
            {
                // Blob fields take the Content value only when its int form is non-zero.
                ColumnTypeUniPaas.PropertyList.Content.val = (int)fldStructGet.PropertyListContentVal;
                ColumnTypeUniPaas.PropertyList.Content.valSpecified = true;
            }
        }
    }
}
