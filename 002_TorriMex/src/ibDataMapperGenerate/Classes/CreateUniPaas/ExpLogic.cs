/*
 * Builds an XmlSerializationHowTo.Expression from an ExpStruct and keeps it in ExpressionUniPaas.
 * It creates the child value objects, sets _ExeOnClient to a fixed 32 with its Specified flag,
 * then copies the syntax and attribute strings.
 */
namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class ExpLogic
    {
        public XmlSerializationHowTo.Expression ExpressionUniPaas = null;

        public ExpLogic(ExpStruct expStructGet)
        {
            CreateClass();
            InitDefault();
            UpdateData(expStructGet);
        }

        private void CreateClass()
        {
            ExpressionUniPaas = new XmlSerializationHowTo.Expression();
            ExpressionUniPaas.ExpSyntax = new XmlSerializationHowTo.VAL_STRING_TYPE();
            ExpressionUniPaas.ExpAttribute = new XmlSerializationHowTo.VAL_STRING_TYPE();
            ExpressionUniPaas._ExeOnClient = new XmlSerializationHowTo.VAL_INT_TYPE();
        }

        private void InitDefault()
        {
            ExpressionUniPaas._ExeOnClient.val = 32; //hard code, unknown const
            ExpressionUniPaas._ExeOnClient.valSpecified = true;
        }

        private void UpdateData(ExpStruct expStructGet)
        {
            // A Val of 0 leaves val unset and valSpecified false, so the value is left out rather
            // than written as 0.
            if (expStructGet.Val != 0)
            {
                ExpressionUniPaas.val = expStructGet.Val;
                ExpressionUniPaas.valSpecified = true;
            }
            ExpressionUniPaas.ExpSyntax.val = expStructGet.ExpSyntaxVal;
            ExpressionUniPaas.ExpAttribute.val = expStructGet.ExpAttributeVal;
        }
    }
}
