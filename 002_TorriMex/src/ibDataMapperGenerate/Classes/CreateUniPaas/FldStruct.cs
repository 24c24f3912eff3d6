/*
 * Carries one field's settings as public data, plus three read-only values derived from two
 * settable properties: the blob content kind comes from PropertyListStoredAsVal, and the blob and
 * numeric tests come from PropertyList_ModelAttrObj. The derived values are computed on each read
 * and never stored, so they always follow the current settings. As a struct it is copied on
 * assignment, so changing a copy leaves the original as it was.
 */
using TorriMex.iBolt.MapperNS;

namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public struct FldStruct
    {
        public int Id;
        public string Name;
        public int PropertyListSizeVal;
        public string PropertyListTypeVal;
        public bool IsType;
        public string PropertyListPictureValUniCode;
        public bool IsNullAllowed;
        public bool IsVector;
        public string PropertyListDecVal;
        public int PropertyListWholeVal;
        public string PropertyListNegativeVal;
        public XmlSerializationHowTo.MODEL_TYPEAttr_obj PropertyList_ModelAttrObj
        {
            get;
            set;
        }
        public ContentVal PropertyListContentVal
        {
            get
            {
               // Recomputed from PropertyListStoredAsVal on every read; for example, BlobUnicode
               // gives ContentVal.Unicode, and any non-blob storage type gives Undefined.
               return GetBlobContentVal(PropertyListStoredAsVal);
            }
        }
        public StorageType PropertyListStoredAsVal
        {
            get;
            set;
        }
        public bool IsNotBlob
        {
            get
            {
                // Recomputed from PropertyList_ModelAttrObj on every read, and false only for
                // FIELD_BLOB.
                return GetIsNotBlob(PropertyList_ModelAttrObj);
            }
        }
        public bool IsNumeric
        {
            get
            {
                // True only for FIELD_NUMERIC, read fresh from PropertyList_ModelAttrObj.
                return GetIsNumeric(PropertyList_ModelAttrObj);
            }
        }
        private static ContentVal GetBlobContentVal(StorageType storageType)
        {
            ContentVal contentValGetted = ContentVal.Undefined;
             switch (storageType )
             {
                 case StorageType.BlobAnsi:
                     contentValGetted = ContentVal.Ansi;
                     break;
                 case StorageType.BlobBinary:
                     contentValGetted = ContentVal.Binary;
                     break;
                 case StorageType.BlobUnicode:
                     contentValGetted = ContentVal.Unicode;
                     break;
                 // Every storage type other than the three blob kinds lands here.
                 default:
                     contentValGetted = ContentVal.Undefined;
                     break;
             }
             return contentValGetted;
        }
        private static bool GetIsNotBlob(XmlSerializationHowTo.MODEL_TYPEAttr_obj PropertyList_ModelAttrObj)
        {
            if (PropertyList_ModelAttrObj == XmlSerializationHowTo.MODEL_TYPEAttr_obj.FIELD_BLOB)
            {
                return false;
            }
            else
            {
                return true; //all types except MODEL_TYPEAttr_obj.FIELD_BLOB are true
            }
        }

        private static bool GetIsNumeric(XmlSerializationHowTo.MODEL_TYPEAttr_obj PropertyList_ModelAttrObj)
        {
            if (PropertyList_ModelAttrObj == XmlSerializationHowTo.MODEL_TYPEAttr_obj.FIELD_NUMERIC)
            {
                return true;
            }
            else
            {
                return false; //all types except MODEL_TYPEAttr_obj.FIELD_NUMERIC are false
            }
        }
    }
}
