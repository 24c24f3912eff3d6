/*
 * Builds one text-edit Control from a FormIfromObjStruct for FormLogic to add to a form. As in the
 * field variant, the constructor creates the nested objects, sets defaults, then copies the struct
 * values. That order is required because each step writes into objects made earlier. This variant
 * fixes id and PDOD to 1 and creates no Model object. Instead of a column binding, it carries a
 * Data expression, a Unicode format and an attribute.
 */
using System;

namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class FormIfromObjLogic
    {
        public XmlSerializationHowTo.Control ControlUniPaas;

        public FormIfromObjLogic(FormIfromObjStruct formIfromObjStructGet)
        {
            CreateClass();
            InitDefault();
            UpdateData(formIfromObjStructGet);
        }

        /// <summary>
        /// MultiLineEdit and _Orientation are allocated here but receive no values in this class.
        /// </summary>
        private void CreateClass()
        {
            this.ControlUniPaas = new XmlSerializationHowTo.Control();
            this.ControlUniPaas.PropertyList = new XmlSerializationHowTo.PropertyListType();
            this.ControlUniPaas.PropertyList.Left = new XmlSerializationHowTo.Left();
            this.ControlUniPaas.PropertyList.Width = new XmlSerializationHowTo.Width();
            this.ControlUniPaas.PropertyList.Height = new XmlSerializationHowTo.Height();
            this.ControlUniPaas.PropertyList.Data = new XmlSerializationHowTo.PropertyListTypeData();
            this.ControlUniPaas.PropertyList.MultiLineEdit = new XmlSerializationHowTo.PropertyListTypeMultiLineEdit();
            this.ControlUniPaas.PropertyList.Format = new XmlSerializationHowTo.Format();
            this.ControlUniPaas.PropertyList.Attribute = new XmlSerializationHowTo.Attribute();
            this.ControlUniPaas.PropertyList._Orientation = new XmlSerializationHowTo._Orientation();
        }

        private void InitDefault()
        {
            this.ControlUniPaas._test_id = 1;
            this.ControlUniPaas.id = 1;
            this.ControlUniPaas.PDOD = 1;
            this.ControlUniPaas.PropertyList.model = "CTRL_TEXT_EDIT";
            this.ControlUniPaas.PropertyList.Height.val = "1";
        }

        /// <summary>
        /// Left, Width and Format.valUnicode are copied as given. Data.Exp and Attribute.val are
        /// copied and flagged as specified only when nonzero. Example: an Exp of 0 leaves
        /// ExpSpecified false even though the Data object exists.
        /// </summary>
        private void UpdateData(FormIfromObjStruct formIfromObjStructGet)
        {
            this.ControlUniPaas.PropertyList.Left.val = formIfromObjStructGet.PropertyListLeftVal;
            this.ControlUniPaas.PropertyList.Width.val = formIfromObjStructGet.PropertyListWidthVal;
            if (0 != formIfromObjStructGet.PropertyListDataExp)
            {
                this.ControlUniPaas.PropertyList.Data.Exp = formIfromObjStructGet.PropertyListDataExp;
                this.ControlUniPaas.PropertyList.Data.ExpSpecified = true;
            }
            this.ControlUniPaas.PropertyList.Format.valUnicode = formIfromObjStructGet.PropertyListFormatValUnicode;
            if (0 != formIfromObjStructGet.PropertyListAttributeVal)
            {
                this.ControlUniPaas.PropertyList.Attribute.val = formIfromObjStructGet.PropertyListAttributeVal;
                this.ControlUniPaas.PropertyList.Attribute.valSpecified = true;
            }
        }
    }
}
