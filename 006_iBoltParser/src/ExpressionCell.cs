/*
 * Holds one parsed expression element: its text, token type, own and parent IDs, nesting flag and
 * buffer span, all set by the constructor as public fields.
 */
using System;
using Microsoft.VisualStudio.Text;


namespace iBoltParser
{
    public class ExpressionCell
    {
        public int _parentID;
        public int _id;
        public string _value = string.Empty;
        public Globals.eTokenType _type;
        public bool _isNested;
        public Span _span;
        public ExpressionCell(int parentID, int ID, string value, Globals.eTokenType type, bool isNested, Span span)
        {
            _parentID = parentID;
            _id = ID;
            _value = value;
            _type = type;
            _isNested = isNested;
            _span = span;
        }
    }
}
