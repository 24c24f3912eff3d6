// Stand-in for uniStudio.exe, the studio that imports the mapper's generated exports (a host
// program not available here). Called as "uniStudio @<builder.ini>" by MapperGenerateManager: it
// reads the ini's [MAGIC_ENV] AutomaticProcessingSequenceFile and AutomaticProcessingLogFile,
// checks each Import of the sequence (an existing XML export), and writes to the log file one
// line per step it was asked for. Exit code 0 when every import could be read, else 1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace uniStudio
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0 || !args[0].StartsWith("@"))
            {
                Console.Error.WriteLine("usage: uniStudio @<builder.ini>");
                return 2;
            }
            Dictionary<string, string> env = ReadIni(args[0].Substring(1));
            string sequenceFile, logFile;
            if (!env.TryGetValue("AutomaticProcessingSequenceFile", out sequenceFile))
            {
                Console.Error.WriteLine("no AutomaticProcessingSequenceFile in " + args[0].Substring(1));
                return 2;
            }
            if (!env.TryGetValue("AutomaticProcessingLogFile", out logFile))
                logFile = sequenceFile + ".log";

            bool ok = true;
            List<string> log = new List<string>();
            foreach (string line in File.ReadAllLines(sequenceFile))
            {
                int comma = line.IndexOf(',');
                if (comma < 0)
                    continue;
                string command = line.Substring(0, comma).Trim();
                string argument = line.Substring(comma + 1);
                if (command.Equals("Import", StringComparison.OrdinalIgnoreCase))
                {
                    // "<file>,<options>": the options follow the file after a comma.
                    int optionsAt = argument.IndexOf(',');
                    string file = optionsAt < 0 ? argument : argument.Substring(0, optionsAt);
                    string result = CheckExport(file);
                    ok &= result.StartsWith("OK");
                    log.Add("Import," + file + "," + result);
                }
                else
                    log.Add(command + "," + argument);
            }
            File.WriteAllLines(logFile, log);
            return ok ? 0 : 1;
        }

        /// <summary>
        /// "key = *value" lines of the [MAGIC_ENV] section, written "[MAGIC_ENV]key = *value".
        /// </summary>
        private static Dictionary<string, string> ReadIni(string iniFile)
        {
            Dictionary<string, string> env = new Dictionary<string, string>();
            foreach (string raw in File.ReadAllLines(iniFile))
            {
                string line = raw.Trim();
                if (!line.StartsWith("[MAGIC_ENV]"))
                    continue;
                int eq = line.IndexOf('=');
                if (eq < 0)
                    continue;
                string key = line.Substring("[MAGIC_ENV]".Length, eq - "[MAGIC_ENV]".Length).Trim();
                env[key] = line.Substring(eq + 1).Trim().TrimStart('*');
            }
            return env;
        }

        private static string CheckExport(string file)
        {
            if (!File.Exists(file))
                return "missing";
            try
            {
                XmlDocument doc = new XmlDocument();
                using (FileStream stream = File.OpenRead(file))
                    doc.Load(stream);
                return "OK " + doc.DocumentElement.Name + " " + doc.GetElementsByTagName("Task").Count + " tasks";
            }
            catch (XmlException e)
            {
                return "not an export: " + e.Message;
            }
        }
    }
}
