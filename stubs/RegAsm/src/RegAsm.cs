// Stand-in for the .NET Framework's RegAsm.exe (Windows only). It loads the given assembly and
// reports the classes RegAsm would register for COM: public, non-abstract, COM-visible classes
// with a public default constructor. It writes nothing to the registry. /u and /unregister switch
// the report to un-registration; other switches (/codebase, /tlb, ...) are accepted and ignored.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace RegAsm
{
    public static class RegAsm
    {
        static int Main(string[] args)
        {
            // On Linux an absolute path starts with '/', so an existing file is taken as the assembly first.
            String path = args.FirstOrDefault(a => File.Exists(a) || !(a.StartsWith("/") || a.StartsWith("-")));
            bool unregister = args.Any(a => new[] { "/u", "-u", "/unregister", "-unregister" }.Contains(a.ToLowerInvariant()));
            if (path == null)
                return Fail("No input file has been specified");
            Type[] types;
            try
            {
                Assembly assembly = Assembly.LoadFrom(path);
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            }
            catch (Exception e)
            {
                return Fail("Unable to locate input assembly '" + path + "' or one of its dependencies. " + e.Message);
            }
            Type[] registrable = types.Where(t => t.IsClass && t.IsPublic && !t.IsAbstract && !t.ContainsGenericParameters
                && t.GetConstructor(Type.EmptyTypes) != null && IsComVisible(t)).ToArray();
            Console.WriteLine("Assembly: " + Path.GetFullPath(path));
            foreach (Type t in registrable)
                Console.WriteLine("  " + t.FullName);
            if (registrable.Length == 0)
                Console.WriteLine("RegAsm : warning RA0000 : No registrable types were found in the target assembly.");
            else
                Console.WriteLine(unregister ? "Types un-registered successfully" : "Types registered successfully");
            return 0;
        }

        // [ComVisible] on the type wins, then on the assembly; without either a public type is visible.
        static bool IsComVisible(Type t)
        {
            ComVisibleAttribute attr = (ComVisibleAttribute)Attribute.GetCustomAttribute(t, typeof(ComVisibleAttribute), false)
                ?? (ComVisibleAttribute)Attribute.GetCustomAttribute(t.Assembly, typeof(ComVisibleAttribute));
            return attr == null || attr.Value;
        }

        static int Fail(String message)
        {
            Console.Error.WriteLine("RegAsm : error RA0000 : " + message);
            return 100;
        }
    }
}
