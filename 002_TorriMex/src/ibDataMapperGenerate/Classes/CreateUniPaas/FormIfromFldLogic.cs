/*
 * Builds one text-edit Control from a FormIfromFldStruct, ready for FormLogic.AddFormIfromFld to
 * add to a form. The constructor runs three steps in a fixed order. CreateClass allocates the
 * nested property objects, InitDefault writes fixed values into them, and UpdateData copies the
 * struct's values last. Each step writes into objects made by the step before, so reordering them
 * would throw a NullReferenceException.
 */
namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class FormIfromFldLogic
    {
        /// <summary>
        /// The built control; FormLogic.AddFormIfromFld reads this field and appends it to the
        /// form's control array.
        /// </summary>
        public XmlSerializationHowTo.Control ControlUniPaas;

        public FormIfromFldLogic(FormIfromFldStruct formIfromFldStructGet)
        {
            CreateClass();
            InitDefault();
            UpdateData(formIfromFldStructGet);
        }

        /// <summary>
        /// Allocates every nested object that InitDefault and UpdateData write to. Model.Var in
        /// particular must exist before UpdateData sets Column or Parent on it.
        /// </summary>
        private void CreateClass()
        {
            this.ControlUniPaas = new XmlSerializationHowTo.Control();
            this.ControlUniPaas.PropertyList = new XmlSerializationHowTo.PropertyListType();
            this.ControlUniPaas.PropertyList.Model = new XmlSerializationHowTo.PropertyListTypeModel();
            this.ControlUniPaas.PropertyList.Model.Var = new XmlSerializationHowTo.MODEL_TYPEVar();
            this.ControlUniPaas.PropertyList.Left = new XmlSerializationHowTo.Left();
            this.ControlUniPaas.PropertyList.Width = new XmlSerializationHowTo.Width();
            this.ControlUniPaas.PropertyList.Height = new XmlSerializationHowTo.Height();
            this.ControlUniPaas.PropertyList.Data = new XmlSerializationHowTo.PropertyListTypeData();
            this.ControlUniPaas.PropertyList._Orientation = new XmlSerializationHowTo._Orientation();
        }

        private void InitDefault()
        {
            this.ControlUniPaas._test_id = 1;
            this.ControlUniPaas.PropertyList.model = "CTRL_TEXT_EDIT";
            this.ControlUniPaas.PropertyList.Model.ID = "MODEL_TEXTBASE";
            this.ControlUniPaas.PropertyList.Height.val = "1";
        }

        /// <summary>
        /// Id, Model.Var.Column and Model.Var.Parent are copied only when nonzero, and only then is
        /// the matching Specified flag set, so a zero input leaves the value marked as absent.
        /// Left, Width and Data.Column are copied unconditionally. Example: Id 0 and column 4 leave
        /// idSpecified false and set Column 4 with ColumnSpecified true.
        /// </summary>
        private void UpdateData(FormIfromFldStruct formIfromFldStructGet)
        {
            if (0 != formIfromFldStructGet.Id)
            {
                this.ControlUniPaas.id = formIfromFldStructGet.Id;
                this.ControlUniPaas.idSpecified = true;
            }
            if (0 != formIfromFldStructGet.PropertyListModelVarColumn)
            {
                this.ControlUniPaas.PropertyList.Model.Var.Column = formIfromFldStructGet.PropertyListModelVarColumn;
                this.ControlUniPaas.PropertyList.Model.Var.ColumnSpecified = true;
            }
            if (0 != formIfromFldStructGet.PropertyListModelVarParent)
            {
                this.ControlUniPaas.PropertyList.Model.Var.Parent = formIfromFldStructGet.PropertyListModelVarParent;
                this.ControlUniPaas.PropertyList.Model.Var.ParentSpecified = true;
            }
            this.ControlUniPaas.PropertyList.Left.val = formIfromFldStructGet.PropertyListLeftVal;
            this.ControlUniPaas.PropertyList.Width.val = formIfromFldStructGet.PropertyListWidthVal;
            this.ControlUniPaas.PropertyList.Data.Column = formIfromFldStructGet.PropertyListDataColumn;
        }
    }
}
