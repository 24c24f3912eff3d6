/*
 * Builds a simple field from one flat-file line, keeping the line's type, picture, GUID, name and
 * its From and Length position.
 */
using System;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;

namespace TorriMex.iBolt.MapperNS.Schemas.FieldNS
{

    public class FieldFlatFile : SimpleField
    {
        public int From { get; set; }
        public int Length { get; set; }

        public FieldFlatFile()
        { }


        public FieldFlatFile(FlatFileNS.FlatFileLine FF_Line, FlatFileNS.FlatFile FF)
        {
            this.MagicFieldType = FF_Line.Type;
            this.MagicPicture = FF_Line.Picture;
            // Unicode comes from the file-level setting, so every line field of one file shares
            // it.
            this.Unicode = FF.FlatFileData.isUnicode;
            this.nodeType = NodeType.Simple;
            this.Identifier = FF_Line.GUID;
            this.FieldName = FF_Line.LineName;
            this.From = FF_Line.From;
            this.Length = FF_Line.Length;
            this.SchemaParent = FF;
        }
    }
}
