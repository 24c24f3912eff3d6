/*
 * Builds a form entry whose model is fixed to FORM_MERGE and which carries a file name expression
 * and a table of merge parameters. The constructor allocates the entry and its property objects,
 * sets the model, then copies CLSS, id, FileName.Exp and FormName from the struct. Parameters
 * built by FormMergeTagLogic are appended through AddMergeParm, which rebuilds the TagsTable array
 * from the full list after each call.
 */
using System.Collections.Generic;
using System.Linq;

namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class FormMergeLogic
    {
        public XmlSerializationHowTo.TaskForms FormsUniPaas;
        /// <summary>
        /// Holds every merge parameter in add order. The TagsTable array is regenerated from this
        /// list only inside AddMergeParm, so items added to the list directly do not appear there
        /// until the next AddMergeParm call.
        /// </summary>
        public List<XmlSerializationHowTo.MERGE_PARM> MergeParmCollection = new List<XmlSerializationHowTo.MERGE_PARM>();
        
        public FormMergeLogic(FormMergeStruct formMergeStructGet)
        {
            CreateClass();
            InitDefault();
            UpdateData(formMergeStructGet);
        }

        public void AddMergeParm(FormMergeTagLogic mergeParm)
        {
            this.MergeParmCollection.Add(mergeParm.Tag);
            this.FormsUniPaas.FormEntry.PropertyList.TagsTable.MERGE_PARM = this.MergeParmCollection.ToArray();
        }

        private void CreateClass()
        {
            this.FormsUniPaas = new XmlSerializationHowTo.TaskForms();
            this.FormsUniPaas.FormEntry = new XmlSerializationHowTo.FormEntry();
            this.FormsUniPaas.FormEntry.PropertyList = new XmlSerializationHowTo.PropertyListType();
            this.FormsUniPaas.FormEntry.PropertyList.FileName = new XmlSerializationHowTo.PropertyListTypeFileName();
            this.FormsUniPaas.FormEntry.PropertyList.TagsTable = new XmlSerializationHowTo.PropertyListTypeTagsTable();
            this.FormsUniPaas.FormEntry.PropertyList._Comment = new XmlSerializationHowTo._Comment();
            this.FormsUniPaas.FormEntry.PropertyList.FormName = new XmlSerializationHowTo.FormName();
        }

        private void InitDefault()
        {
            this.FormsUniPaas.FormEntry.PropertyList.model = "FORM_MERGE";
        }

        /// <summary>
        /// CLSS and id are copied, and marked specified, only when nonzero. FileName.Exp and
        /// FormName.valUnicode are copied as given.
        /// </summary>
        private void UpdateData(FormMergeStruct formMergeStructGet)
        {
            if (0 != formMergeStructGet.FormEntryClss)
            {
                this.FormsUniPaas.FormEntry.CLSS = formMergeStructGet.FormEntryClss;
                this.FormsUniPaas.FormEntry.CLSSSpecified = true;
            }
            if (0 != formMergeStructGet.FormEntryId)
            {
                this.FormsUniPaas.FormEntry.id = formMergeStructGet.FormEntryId;
                this.FormsUniPaas.FormEntry.idSpecified = true;
            }
            this.FormsUniPaas.FormEntry.PropertyList.FileName.Exp = formMergeStructGet.FormEntryPropertyListFileNameExp;
            this.FormsUniPaas.FormEntry.PropertyList.FormName.valUnicode = formMergeStructGet.FormEntryPropertyListFormNameValUniCode;
        }
    }
}
