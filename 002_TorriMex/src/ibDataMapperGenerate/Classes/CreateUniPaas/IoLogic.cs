/*
 * Builds one IO element whose shape depends on IoStruct.IoType, handling the IO, XML and BLOB
 * values. CreateClass allocates only the sub-objects that type uses, and InitDefault writes
 * type-specific defaults. UpdateData copies the struct values last, so it can overwrite a default.
 * InitDefault and UpdateData repeat the type tests from CreateClass, because writing to an object
 * that was never allocated would throw a NullReferenceException. Any new branch must keep these
 * tests in step across all three methods.
 */
namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class IoLogic
    {
        public XmlSerializationHowTo.IO IoUniPaas;

        public IoLogic(IoStruct ioStructGet)
        {
            CreateClass(ioStructGet);
            InitDefault(ioStructGet);
            UpdateData(ioStructGet);
        }

        /// <summary>
        /// The print-related objects (IOExpression, OpenPrintDialog, PaperSize, Copies,
        /// Orientation, PrintPreview) exist only for IO and XML. CHARSET exists only for a Unicode
        /// BLOB, and IOTOUSE only for XML with IoToUse set.
        /// </summary>
        private void CreateClass(IoStruct ioStructGet)
        {
            this.IoUniPaas = new XmlSerializationHowTo.IO();
            this.IoUniPaas.Description = new XmlSerializationHowTo.VAL_STRING_TYPE();
            if ((IoTypes.IO == ioStructGet.IoType) || (IoTypes.XML == ioStructGet.IoType))
            {
                this.IoUniPaas.IOExpression = new XmlSerializationHowTo.VAL_EXP_TYPE();
                this.IoUniPaas.OpenPrintDialog = new XmlSerializationHowTo.VAL_EXP_TYPE();
                this.IoUniPaas.PaperSize = new XmlSerializationHowTo.VAL_INT_TYPE();
            }
            this.IoUniPaas.Format = new XmlSerializationHowTo.Format();
            this.IoUniPaas.Media = new XmlSerializationHowTo.Media();
            this.IoUniPaas.Access = new XmlSerializationHowTo.Access();
            if ((IoTypes.IO == ioStructGet.IoType) || (IoTypes.XML == ioStructGet.IoType))
            {
                this.IoUniPaas.Copies = new XmlSerializationHowTo.VAL_INT_TYPE();
                this.IoUniPaas.Orientation = new XmlSerializationHowTo.Orientation();
                this.IoUniPaas.PrintPreview = new XmlSerializationHowTo.VAL_EXP_TYPE();
            }
            if ((ioStructGet.IoIsUniCode) && (IoTypes.BLOB == ioStructGet.IoType))
            {
                this.IoUniPaas.CHARSET = new XmlSerializationHowTo.VAL_STRING_TYPE();
            }
            if ((ioStructGet.IoToUse) && (IoTypes.XML == ioStructGet.IoType))
            {
                this.IoUniPaas.IOTOUSE = new XmlSerializationHowTo.VAL_STRING_TYPE();
            }
            this.IoUniPaas.Vis2LogTranslation = new XmlSerializationHowTo.VAL_EXP_TYPE();
            this.IoUniPaas.FlipLines = new XmlSerializationHowTo.VAL_STRING_TYPE();
        }

        private void InitDefault(IoStruct ioStructGet)
        {
            if ((IoTypes.IO == ioStructGet.IoType) || (IoTypes.XML == ioStructGet.IoType))
            {
                this.IoUniPaas.OpenPrintDialog.val = "N";
                this.IoUniPaas.PaperSize.val = 68;
                this.IoUniPaas.PaperSize.valSpecified = true;
                this.IoUniPaas.Copies.val = 1;
                this.IoUniPaas.Copies.valSpecified = true;
                this.IoUniPaas.Orientation.val = XmlSerializationHowTo.OrientationVal.P;
                this.IoUniPaas.PrintPreview.val = "N";
            }
            // XML gets Format "N" here. UpdateData copies FormatVal only for IO and BLOB, so an
            // XML element keeps this value.
            if (IoTypes.XML == ioStructGet.IoType)
            {
                this.IoUniPaas.Format.val = "N";
            }
            // Media depends on the type: IO picks N for Unicode and S otherwise, BLOB gets V, and
            // XML gets D. Any other IoType leaves Media.val unassigned here.
            if (IoTypes.IO == ioStructGet.IoType)
            {
                if (ioStructGet.IoIsUniCode)
                {
                    this.IoUniPaas.Media.val = XmlSerializationHowTo.MediaVal.N;
                }
                else
                {
                    this.IoUniPaas.Media.val = XmlSerializationHowTo.MediaVal.S;
                }
            }
            if (IoTypes.BLOB == ioStructGet.IoType)
            {
                this.IoUniPaas.Media.val = XmlSerializationHowTo.MediaVal.V;
            }
            if (IoTypes.XML == ioStructGet.IoType)
            {
                this.IoUniPaas.Media.val = XmlSerializationHowTo.MediaVal.D;
            }
            if ((ioStructGet.IoIsUniCode) && (IoTypes.BLOB == ioStructGet.IoType))
            {
                this.IoUniPaas.CHARSET.val = "3";
            }
            this.IoUniPaas.Vis2LogTranslation.val = "N";
            this.IoUniPaas.FlipLines.val = "N";
        }

        /// <summary>
        /// id and IOExpression come from the struct only for IO and XML, and Column only for BLOB.
        /// Description and Access are copied for every type.
        /// </summary>
        private void UpdateData(IoStruct ioStructGet)
        {
            if ((IoTypes.IO == ioStructGet.IoType) || (IoTypes.XML == ioStructGet.IoType))
            {
                this.IoUniPaas.id = ioStructGet.Id;
                this.IoUniPaas.IOExpression.val = ioStructGet.IoExpressionVal.ToString();
            }
            if (IoTypes.BLOB == ioStructGet.IoType)
            {
                this.IoUniPaas.Column = ioStructGet.Column;
            }
            this.IoUniPaas.Description.val = ioStructGet.DescriptionVal;

            this.IoUniPaas.Access.val = ioStructGet.AccessVal;
            if ((IoTypes.IO == ioStructGet.IoType) || (IoTypes.BLOB == ioStructGet.IoType))
            {
                this.IoUniPaas.Format.val = ioStructGet.FormatVal;
            }
            // Example: an XML struct with IoToUse true ends with IOTOUSE set from IoToUseVal,
            // Media D and Format "N", and has no CHARSET object and no Column value.
            if ((ioStructGet.IoToUse) && (IoTypes.XML == ioStructGet.IoType))
            {
                this.IoUniPaas.IOTOUSE.val = ioStructGet.IoToUseVal;
            }
        }
    }
}
