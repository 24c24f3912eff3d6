/*
 * Joins continuation lines of an INI file. A line ending in '+' loses the '+' and is concatenated
 * with the following lines until one without a trailing '+'. The input is first moved to temp.ini
 * in the same directory and read from there. The result is written as magic.ini in that directory,
 * and temp.ini is deleted at the end.
 */
using System;
using System.IO;
using System.Text;

namespace TorriMex.iBolt.Build.ProjectPeripheral
{
    public class INIResolver
    {
        public static void Resolve(string iniFilePath)
        {
            if (!File.Exists(iniFilePath))
            {
                throw new FileNotFoundException();
            }

            string ibdPath = Path.GetDirectoryName(iniFilePath);
            string tempFilePath = Path.Combine(ibdPath, "temp.ini");

            TextReader reader = null;
            TextWriter writer = null;
            try
            {
                // File.Move throws if temp.ini already exists. When the input is not named
                // magic.ini, the original name disappears and only magic.ini remains.
                File.Move(iniFilePath, tempFilePath);

                reader = new StreamReader(tempFilePath);
                writer = new StreamWriter(Path.Combine(ibdPath, "magic.ini"));
                string currLine = string.Empty;
                while ((currLine = reader.ReadLine()) != null)
                {
                    if (currLine.EndsWith("+"))
                    {
                        // For the lines "Path=a+", "b+", "c" the output line is "Path=abc".
                        string appendTxt = currLine.Remove(currLine.Length - 1);
                        StringBuilder tempStr = new StringBuilder();
                        tempStr.Append(appendTxt);
                        bool isAppendCompared = true;
                        while (isAppendCompared)
                        {
                            string str = reader.ReadLine();
                            if (str != null && str.EndsWith("+"))
                            {
                                tempStr.Append(str.Remove(str.Length - 1));
                            }
                            else
                            {
                                // At end of file str is null, and appending null adds nothing, so
                                // a trailing continuation closes with the text gathered so far.
                                tempStr.Append(str);
                                isAppendCompared = false;
                            }

                        }
                        writer.WriteLine(tempStr.ToString());
                    }
                    else
                    {
                        writer.WriteLine(currLine);
                    }
                }

                // Both streams are closed before temp.ini is deleted, because an open reader keeps
                // that file in use.
                reader.Close();
                reader.Dispose();

                writer.Close();
                writer.Dispose();

                if (File.Exists(tempFilePath))
                {
                    File.Delete(tempFilePath);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
