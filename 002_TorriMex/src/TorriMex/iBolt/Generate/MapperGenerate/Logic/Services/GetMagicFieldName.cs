/*
 * Turns a positive counter into a short letter name. It works like base 26 with no zero digit: A
 * to Z stand for 1 to 26. The letters are appended lowest place first. Values outside 1..456976
 * (26^4) return an empty string, and so does any exception, which is first recorded in
 * General.lastError.
 */
using System;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Services
{
    public static class GetMagicFieldName
    {
        public static string GetMagicFieldNameString(int magicFieldNameInt)
        {
            try
            {
                string FieldName;
                char c;
                int remainder = 0;
                int d = 0;
                int e = 0;
                if (magicFieldNameInt > 0 && magicFieldNameInt <= (26 * 26 * 26 * 26))
                {
                    remainder = (magicFieldNameInt % 26);
                    // A zero remainder means the lowest letter is Z (26), not a zero digit. For
                    // example, 52 gives remainder 26, e = 0 and d = 26/26 = 1, so the name is
                    // "ZA".
                    if (remainder == 0) remainder = 26;
                    e = (magicFieldNameInt - remainder) / (26 * 26);
                    // Worked example: 28 gives remainder 2, e = 26/676 = 0 and d = 26/26 - 0 = 1.
                    // That builds "B", then appends "A", for "BA"; 27 likewise gives "AA".
                    d = ((magicFieldNameInt - remainder) / 26) - (e * 26);
                    c = (char)(remainder + 64);
                    FieldName = c.ToString();
                    if (d > 0)
                    {
                        c = (char)(d + 64);
                        FieldName += c.ToString();
                    }
                    if (e > 0)
                    {
                        c = (char)(e + 64);
                        FieldName += c.ToString();
                    }
                    return FieldName;
                }
                else
                {
                    return "";
                }
            }
            catch (Exception ex)
            {
                General.lastError = "Error in GetMagicFieldName:GetMagicFieldNameString: "+ex.Message;
                return "";
            }
        }

    }
}
