namespace TorriMex.iBolt.MapperNS
{
    // FldLogic writes the numbers into the export (StoredAs, Content); 0 means not set.
    public enum StorageType { Undefined, AlphaString, AlphaLString, UnicodeZString, NumericFloat, DateString, TimeString, BlobAnsi, BlobBinary, BlobUnicode }

    public enum ContentVal { Undefined, Ansi, Binary, Unicode }
}
