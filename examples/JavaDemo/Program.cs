/*
 * Loads Java classes from a class path in an in-process JVM, builds one Greeter object and prints
 * the results of two calls before tearing the JVM down.
 */
using System;
using System.IO;
using TorriMex.iBolt.Component.JavaWrapper;

namespace JavaDemo
{
    /// <summary>Starts a JVM inside this process, constructs Greeter and calls two of its methods.</summary>
    class Program
    {
        static void Main(string[] args)
        {
            // Defaults to a "java" folder beside the executable.
            string classPath = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "java");
            JavaWrapper wrapper = JavaWrapper.CreateInstance();
            wrapper.CreateJVM(classPath);
            // JNI descriptors: "(Ljava/lang/String;)V" is a constructor taking one String; "(II)I"
            // below takes two ints and returns an int.
            wrapper.CreateConstractor("Greeter", "(Ljava/lang/String;)V", new object[] { "JavaDemo" });
            Console.WriteLine(wrapper.CallJMethod("greet", "(Ljava/lang/String;)Ljava/lang/String;", "Mono"));
            Console.WriteLine("add(2, 3) = " + wrapper.CallJMethod("add", "(II)I", 2, 3));
            wrapper.CleanUp();
        }
    }
}
