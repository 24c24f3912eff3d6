/*
 * Builds one column element of the XmlSerializationHowTo_D_S model from a
 * DataSource_Columns_Struct, exposed through the public ColumnTypeUniPaas field. The constructor
 * runs three steps in a fixed order. CreateClass allocates the property sub-objects, choosing
 * which ones from the struct's flags. InitDefault writes fixed defaults, and UpdateData copies the
 * struct's values. The later steps test the same flags as CreateClass, so they only write into
 * sub-objects it created; changing a condition in one step without the others leads to a null
 * reference.
 */
using System;
using Microsoft.Build.Utilities;
using Microsoft.Build.Framework;

namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
  public class DataSourceColumnsLogic
  {
    /// <summary>
    /// creates class
    /// </summary>
    /// <param name="DataSourceColumnsStructGet"></param>
    public DataSourceColumnsLogic(DataSource_Columns_Struct DataSourceColumnsStructGet)
    {
      // Must run first: InitDefault and UpdateData dereference the sub-objects created here.
      CreateClass(DataSourceColumnsStructGet);
      InitDefault(DataSourceColumnsStructGet);
      UpdateData(DataSourceColumnsStructGet);
    }

    private void CreateClass(DataSource_Columns_Struct DataSourceColumnsStructGet)
    {
      ColumnTypeUniPaas = new XmlSerializationHowTo_D_S.ColumnType();

      ColumnTypeUniPaas.PropertyList = new XmlSerializationHowTo_D_S.PropertyListType();
      ColumnTypeUniPaas.PropertyList.Model = new XmlSerializationHowTo_D_S.PropertyListTypeModel();
      ColumnTypeUniPaas.PropertyList.Size = new XmlSerializationHowTo_D_S.Size();
      ColumnTypeUniPaas.PropertyList.Definition = new XmlSerializationHowTo_D_S.PropertyListTypeDefinition();
      ColumnTypeUniPaas.PropertyList.DbColumnName = new XmlSerializationHowTo_D_S.PropertyListTypeDbColumnName();
      ColumnTypeUniPaas.PropertyList.StoredAs = new XmlSerializationHowTo_D_S.StoredAs();

      // Blob columns get Content instead of Picture and numeric parts. Picture is also skipped for
      // date models, and the numeric parts only exist when IsNumericFld is set.
      if (DataSourceColumnsStructGet.FldIsNotBlob)
      {
        if (DataSourceColumnsStructGet.ColumnTypeUniPaasPropertyListModelAttrObj != XmlSerializationHowTo_D_S.MODEL_TYPEAttr_obj.FIELD_DATE)
        {
          ColumnTypeUniPaas.PropertyList.Picture = new XmlSerializationHowTo_D_S.Picture();
        }

        if (DataSourceColumnsStructGet.IsNumericFld)
        {
          ColumnTypeUniPaas.PropertyList._Dec = new XmlSerializationHowTo_D_S.PropertyListType_Dec();
          ColumnTypeUniPaas.PropertyList._Whole = new XmlSerializationHowTo_D_S.PropertyListType_Whole();
          ColumnTypeUniPaas.PropertyList._Negative = new XmlSerializationHowTo_D_S.PropertyListType_Negative();
        }
      }
      else
      {
        ColumnTypeUniPaas.PropertyList.Content = new XmlSerializationHowTo_D_S.PropertyListTypeContent();
      }
      if (DataSourceColumnsStructGet.IsType)
      {
        ColumnTypeUniPaas.PropertyList.Type = new XmlSerializationHowTo_D_S.Type();
      }
      if (DataSourceColumnsStructGet.IsNullAllowed)
      {
        ColumnTypeUniPaas.PropertyList.NullAllowed = new XmlSerializationHowTo_D_S.PropertyListTypeNullAllowed();
      }

   
      // These three are created for every column, regardless of flags.
      ColumnTypeUniPaas.PropertyList._Flip = new XmlSerializationHowTo_D_S._Flip();

      ColumnTypeUniPaas.PropertyList._FieldPhysical = new XmlSerializationHowTo_D_S.PropertyListType_FieldPhysical();

      ColumnTypeUniPaas.PropertyList._FieldStyle = new XmlSerializationHowTo_D_S._FieldStyle();

    }

    private void InitDefault(DataSource_Columns_Struct DataSourceColumnsStructGet)
    {
      ColumnTypeUniPaas.PropertyList.model = "FIELD";

      ColumnTypeUniPaas.PropertyList.Definition.val = "2";

      // NullAllowed only exists when IsNullAllowed is set, so its value is written only then. The
      // physical allowed_null below is always written, as Y or N.
      if (DataSourceColumnsStructGet.IsNullAllowed)
      {
        ColumnTypeUniPaas.PropertyList.NullAllowed.val = "Y";
      }

      if (DataSourceColumnsStructGet.IsNullAllowed)
      {
        ColumnTypeUniPaas.PropertyList._FieldPhysical.allowed_null = "Y";
      }
      else
      {
        ColumnTypeUniPaas.PropertyList._FieldPhysical.allowed_null = "N";
      }

      ColumnTypeUniPaas.PropertyList._FieldPhysical.context_cookies = "Y";
      ColumnTypeUniPaas.PropertyList._FieldPhysical.database_definition = "2";
      ColumnTypeUniPaas.PropertyList._FieldPhysical.translate = "1";

      ColumnTypeUniPaas.PropertyList._FieldStyle.val = 1;
      // By the XmlSerializer convention, a member named with the Specified suffix decides whether
      // the matching value is written, so these flags are what make the values appear in the
      // output.
      ColumnTypeUniPaas.PropertyList._FieldStyle.valSpecified = true;

    }

    /// <summary>
    /// Copies the struct's values into the sub-objects. Each conditional block repeats the exact
    /// test that made CreateClass allocate the object it writes to.
    /// </summary>
    private void UpdateData(DataSource_Columns_Struct DataSourceColumnsStructGet)
    {
      ColumnTypeUniPaas.id = DataSourceColumnsStructGet.ColumnTypeUniPaasId;
      ColumnTypeUniPaas.idSpecified = true;
      ColumnTypeUniPaas.name = DataSourceColumnsStructGet.ColumnTypeUniPaasName;

      ColumnTypeUniPaas.PropertyList.Model.attr_obj = DataSourceColumnsStructGet.ColumnTypeUniPaasPropertyListModelAttrObj;
      // Without this flag set to true, the serializer would leave attr_obj out.
      ColumnTypeUniPaas.PropertyList.Model.attr_objSpecified = true;

      ColumnTypeUniPaas.PropertyList.Size.val =DataSourceColumnsStructGet.ColumnTypeUniPaasPropertyListSizeVal ;
      ColumnTypeUniPaas.PropertyList.Size.valSpecified = true;
      ColumnTypeUniPaas.PropertyList.DbColumnName.val = DataSourceColumnsStructGet.ColumnTypeUniPaasPropertyListDbColumnNameVal;
      ColumnTypeUniPaas.PropertyList.StoredAs.val=DataSourceColumnsStructGet.ColumnTypeUniPaasPropertyListStoredAsVal;
      ColumnTypeUniPaas.PropertyList.StoredAs.valSpecified = true;

      if (DataSourceColumnsStructGet.FldIsNotBlob)
      {
        // Same test as in CreateClass, because Picture is null for date models.
        if (DataSourceColumnsStructGet.ColumnTypeUniPaasPropertyListModelAttrObj != XmlSerializationHowTo_D_S.MODEL_TYPEAttr_obj.FIELD_DATE)
        {
          ColumnTypeUniPaas.PropertyList.Picture.valUnicode = DataSourceColumnsStructGet.ColumnType_uniPaas_PropertyList_Picture_valUniCode;
        }
        if (DataSourceColumnsStructGet.IsNumericFld)
        {
          ColumnTypeUniPaas.PropertyList._Dec.val = DataSourceColumnsStructGet.ColumnTypeUniPaasPropertyList_DecVal;
          ColumnTypeUniPaas.PropertyList._Whole.val = DataSourceColumnsStructGet.ColumnTypeUniPaasPropertyList_WholeVal;
          ColumnTypeUniPaas.PropertyList._Whole.valSpecified = true;
          ColumnTypeUniPaas.PropertyList._Negative.val = DataSourceColumnsStructGet.ColumnTypeUniPaasPropertyList_NegativeVal;
        }
      }            
      else
      {
        ColumnTypeUniPaas.PropertyList.Content.val = DataSourceColumnsStructGet.ColumnTypeUniPaasPropertyListContentVal;
        ColumnTypeUniPaas.PropertyList.Content.valSpecified=true;
      }
  
      if (DataSourceColumnsStructGet.IsType)
      {
        ColumnTypeUniPaas.PropertyList.Type.val = DataSourceColumnsStructGet.ColumnTypeUniPaasPropertyListTypeVal;
      }

      ColumnTypeUniPaas.PropertyList._FieldPhysical.Name = DataSourceColumnsStructGet.ColumnTypeUniPaasPropertyList_FieldPhysicalName;
      if (DataSourceColumnsStructGet.FldIsNotBlob)
      {
        // PIC_U is copied only for non-blob columns, while the other physical properties are
        // copied for every column.
        ColumnTypeUniPaas.PropertyList._FieldPhysical.PIC_U = DataSourceColumnsStructGet.ColumnTypeUniPaasPropertyList_FieldPhysical_PIC_U;
      }
      ColumnTypeUniPaas.PropertyList._FieldPhysical.Size = DataSourceColumnsStructGet.ColumnTypeUniPaasPropertyList_FieldPhysicalSize;
      ColumnTypeUniPaas.PropertyList._FieldPhysical.attribute = DataSourceColumnsStructGet.ColumnTypeUniPaasPropertyList_FieldPhysicalAttribute;
      ColumnTypeUniPaas.PropertyList._FieldPhysical.storage = DataSourceColumnsStructGet.ColumnTypeUniPaasPropertyList_FieldPhysicalStorage;

    }
    /// <summary>
    /// Holds the finished column once the constructor returns. It is a public field, so callers may
    /// change it afterwards.
    /// </summary>
    public XmlSerializationHowTo_D_S.ColumnType ColumnTypeUniPaas;
  }
}
