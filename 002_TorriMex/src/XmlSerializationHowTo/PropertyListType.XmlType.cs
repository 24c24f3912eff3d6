namespace XmlSerializationHowTo {

    // XmlSerializationHowTo_D_S declares a PropertyListType of its own and both reach one serializer
    // through Application.DataSourceRepository, so this one takes another XML type name.
    [System.Xml.Serialization.XmlTypeAttribute("X_PropertyListType")]
    public partial class PropertyListType {
    }
}
