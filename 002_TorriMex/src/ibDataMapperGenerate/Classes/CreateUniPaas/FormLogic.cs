/*
 * Assembles one form entry as a TaskForms object and collects into it the controls built by
 * FormIfromFldLogic and FormIfromObjLogic. Both constructors allocate the entry and its property
 * objects and set _last_test_id to 1. The struct overload also fills the entry, while the
 * parameterless one leaves that to a later UpdateObj call. Controls are kept in a list in the
 * order added, and after each add the entry's Control array is rebuilt from the whole list.
 */
using System.Collections.Generic;
using System.Linq;

namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class FormLogic
    {
        public XmlSerializationHowTo.TaskForms FormsUniPaas;
        /// <summary>
        /// Backing list for FormEntry.Control; it keeps every control added, duplicates included,
        /// in call order.
        /// </summary>
        public List<XmlSerializationHowTo.Control> FormIfromUniCollection = new List<XmlSerializationHowTo.Control>();

        public FormLogic()
        {
            CreateClass();
            InitDefault();
        }

        public FormLogic(FormStruct formStructGet)
        {
            CreateClass();
            InitDefault();
            this.UpdateData(formStructGet);
        }

        public void AddFormIfromFld(FormIfromFldLogic formIfromFld)
        {
            this.FormIfromUniCollection.Add(formIfromFld.ControlUniPaas);
            // ToArray makes a new array on each call, so the entry always reflects the full list.
            // Example: after two adds, Control holds two elements in the order they were added.
            this.FormsUniPaas.FormEntry.Control = this.FormIfromUniCollection.ToArray();
        }

        /// <summary>
        /// Works like AddFormIfromFld but for object-bound controls. Both kinds share one list, so
        /// their order in the form follows the order of the calls.
        /// </summary>
        public void SddFormIfromObj(FormIfromObjLogic formIfromObj)
        {
            this.FormIfromUniCollection.Add(formIfromObj.ControlUniPaas);
            this.FormsUniPaas.FormEntry.Control = this.FormIfromUniCollection.ToArray();
        }

        public void UpdateObj(FormStruct formStructGet)
        {
            this.UpdateData(formStructGet);
        }

        private void CreateClass()
        {
            this.FormsUniPaas = new XmlSerializationHowTo.TaskForms();
            this.FormsUniPaas.FormEntry = new XmlSerializationHowTo.FormEntry();
            this.FormsUniPaas.FormEntry.PropertyList = new XmlSerializationHowTo.PropertyListType();
            this.FormsUniPaas.FormEntry.PropertyList.Width = new XmlSerializationHowTo.Width();
            this.FormsUniPaas.FormEntry.PropertyList.Height = new XmlSerializationHowTo.Height();
            this.FormsUniPaas.FormEntry.PropertyList._Comment = new XmlSerializationHowTo._Comment();
            this.FormsUniPaas.FormEntry.PropertyList.FormName = new XmlSerializationHowTo.FormName();
        }

        private void InitDefault()
        {
            this.FormsUniPaas.FormEntry._last_test_id = 1;
            this.FormsUniPaas.FormEntry._last_test_idSpecified = true;
        }

        /// <summary>
        /// model, Width, Height and FormName are copied as given. CLSS and id are copied only when
        /// nonzero, which also sets their Specified flags.
        /// </summary>
        private void UpdateData(FormStruct formStructGet)
        {
            this.FormsUniPaas.FormEntry.PropertyList.model = formStructGet.FormEntryPropertyListModel;
            if (0 != formStructGet.FormEntryClss)
            {
                this.FormsUniPaas.FormEntry.CLSS = formStructGet.FormEntryClss;
                this.FormsUniPaas.FormEntry.CLSSSpecified = true;
            }
            if (0 != formStructGet.FormEntryId)
            {
                this.FormsUniPaas.FormEntry.id = formStructGet.FormEntryId;
                this.FormsUniPaas.FormEntry.idSpecified = true;
            }
            this.FormsUniPaas.FormEntry.PropertyList.Width.val = formStructGet.FormEntryPropertyListWidthVal;
            this.FormsUniPaas.FormEntry.PropertyList.Height.val = formStructGet.FormEntryPropertyListHeightVal;
            this.FormsUniPaas.FormEntry.PropertyList.FormName.valUnicode = formStructGet.FormEntryPropertyListFormNameValUniCode;
        }
    }
}
