/*
 * Builds one XmlSerializationHowTo.DB object, kept in DbUniPaas, from a DeclareCtrl_D_Struct. The
 * constructor runs three steps in a fixed order: create the child objects, write fixed defaults,
 * then copy values from the struct. The later steps write into objects the first step creates, so
 * the order cannot change. Exp exists only when IsDbExpSource is set, and UpdateData writes it
 * under the same flag.
 */
namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class DeclareCtrl_D_Logic
    {
        public XmlSerializationHowTo.DB DbUniPaas = null;

        public DeclareCtrl_D_Logic(DeclareCtrl_D_Struct declareCtrl_D_StructGet)
        {
            CreateClass(declareCtrl_D_StructGet);
            InitDefault();
            UpdateData(declareCtrl_D_StructGet);
        }

        private void CreateClass(DeclareCtrl_D_Struct declareCtrl_D_StructGet)
        {
            DbUniPaas = new XmlSerializationHowTo.DB();
            // Without this flag Exp stays null, and UpdateData checks the same flag before writing
            // to it.
            if (declareCtrl_D_StructGet.IsDbExpSource)
            {
                DbUniPaas.Exp = new XmlSerializationHowTo.VAL_STRING_TYPE();
            }
            DbUniPaas.DataObject = new XmlSerializationHowTo.PUBLIC_OBJECT_TYPE();
            DbUniPaas.Access = new XmlSerializationHowTo.Access();
            DbUniPaas.Share = new XmlSerializationHowTo.Share();
            DbUniPaas.Open = new XmlSerializationHowTo.VAL_STRING_TYPE();
            DbUniPaas.Cache = new XmlSerializationHowTo.Y_N_EXP_TYPE();
            DbUniPaas.IdentifyRowModifications = new XmlSerializationHowTo.VAL_EXP_TYPE();

        }
        private void InitDefault()
        {
            DbUniPaas.Access.val = XmlSerializationHowTo.AccessVal.R;
            DbUniPaas.Share.val = XmlSerializationHowTo.ShareVal.W;
            DbUniPaas.Open.val = "N";
            DbUniPaas.Cache.val = "Y";
            DbUniPaas.IdentifyRowModifications.val = "84";
        }

        private void UpdateData(DeclareCtrl_D_Struct declareCtrl_D_StructGet)
        {
            if (declareCtrl_D_StructGet.isDbFldSource)
            {
                // A FieldId or Parent of 0 counts as unset: the value and its Specified flag are
                // written only when nonzero, so XmlSerializer leaves the element out instead of
                // writing 0.
                if (declareCtrl_D_StructGet.FieldId != 0)
                {
                    DbUniPaas.FieldID = declareCtrl_D_StructGet.FieldId;
                    DbUniPaas.FieldIDSpecified = true;
                }
                if (declareCtrl_D_StructGet.Parent != 0)
                {
                    DbUniPaas.Parent = declareCtrl_D_StructGet.Parent;
                    DbUniPaas.ParentSpecified = true;
                }
            }
            if (declareCtrl_D_StructGet.IsDbExpSource)
            {
                DbUniPaas.Exp.val = declareCtrl_D_StructGet.ExpVal;
            }
        }

    }
}
