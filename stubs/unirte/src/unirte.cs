// Stand-in for the runtime engine unirte.exe (outside code, not in the tree), written from its caller
// 003 CreateIBPTask: takes /@"<ini>", reads the ini's [MAGIC_LOGICAL_NAMES] and [MAGIC_ENV] entries,
// expands %name% logical names, and records what it was asked to run in unirte.record next to the ini
// (also printed). It does not run the application itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace unirte
{
    public class Program
    {
        static int Main(string[] args)
        {
            string ini = null;
            foreach (string arg in args)
                if (arg.StartsWith("/@"))
                    ini = arg.Substring(2).Trim('"');
            if (ini == null || !File.Exists(ini))
            {
                Console.Error.WriteLine("unirte: cannot open ini file '{0}'", ini);
                return 1;
            }

            var names = new List<KeyValuePair<string, string>>();
            var env = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in File.ReadAllLines(ini))
            {
                Match m = Regex.Match(line, @"^\[(MAGIC_LOGICAL_NAMES|MAGIC_ENV)\]\s*([^=]+?)\s*=\s*(.*)$");
                if (!m.Success)
                    continue;
                string value = m.Groups[3].Value.TrimStart('*');
                if (m.Groups[1].Value == "MAGIC_ENV")
                    env[m.Groups[2].Value] = value;
                else
                    names.Add(new KeyValuePair<string, string>(m.Groups[2].Value, Expand(value, names)));
            }

            string app;
            if (!env.TryGetValue("StartApplication", out app) || app == "")
            {
                Console.Error.WriteLine("unirte: no StartApplication in '{0}'", ini);
                return 1;
            }

            var record = new List<string> { "StartApplication=" + app };
            foreach (var pair in env)
                if (pair.Key != "StartApplication")
                    record.Add(pair.Key + "=" + pair.Value);
            foreach (var pair in names)
                record.Add("LogicalName " + pair.Key + "=" + pair.Value);
            File.WriteAllLines(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(ini)), "unirte.record"), record);
            foreach (string line in record)
                Console.WriteLine(line);
            return 0;
        }

        // %name% is replaced by the value of an earlier logical name
        static string Expand(string value, List<KeyValuePair<string, string>> names)
        {
            foreach (var pair in names)
                value = value.Replace("%" + pair.Key + "%", pair.Value);
            return value;
        }
    }
}
