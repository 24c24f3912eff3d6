/*
 * Turns a FormMergeTagStruct into one MERGE_PARM entry for FormMergeLogic.AddMergeParm. The
 * constructor creates the entry and copies the struct into it; InitDefault sets nothing.
 */
namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class FormMergeTagLogic
    {
        public XmlSerializationHowTo.MERGE_PARM Tag;
        
        public FormMergeTagLogic(FormMergeTagStruct formMergeTagStructGet)
        {
            CreateClass();
            InitDefault();
            UpdateData(formMergeTagStructGet);
        }

        private void CreateClass()
        {
            Tag = new XmlSerializationHowTo.MERGE_PARM();
        }

        private void InitDefault()
        {
        }

        /// <summary>
        /// TagIsFld chooses the source, setting Column for a field and Exp otherwise, never both.
        /// Parent is taken only for a field with a nonzero parent. TEXP needs both
        /// IfIsMergeTag_PicExp and a nonzero value. Example: a field tag with column 3 and parent 0
        /// gets Column 3, no Exp, and ParentSpecified false.
        /// </summary>
        private void UpdateData(FormMergeTagStruct formMergeTagStructGet)
        {
            if (formMergeTagStructGet.TagIsFld)
            {
                Tag.Column = formMergeTagStructGet.TagColumn;
            }
            else
            {
                Tag.Exp = formMergeTagStructGet.TagExp;
            }
            Tag.PIC_U = formMergeTagStructGet.TagPicU;
            if (formMergeTagStructGet.TagIsFld && (0 != formMergeTagStructGet.TagParent))
            {
                Tag.Parent = formMergeTagStructGet.TagParent;
                Tag.ParentSpecified = true;
            }
            if (formMergeTagStructGet.IfIsMergeTag_PicExp && (0 != formMergeTagStructGet.TagTexp))
            {
                Tag.TEXP = formMergeTagStructGet.TagTexp;
                Tag.TEXPSpecified = true;
            }
            Tag.TXT_U = formMergeTagStructGet.TagTxtU;
            if (0 != formMergeTagStructGet.TagId)
            {
                Tag.id = formMergeTagStructGet.TagId;
                Tag.idSpecified = true;
            }
        }
    }
}
