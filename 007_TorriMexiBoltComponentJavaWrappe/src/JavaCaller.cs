/*
 * Lets managed code create one Java object and call its methods through JNI on Linux. iniJvm must
 * run first: it loads libjvm.so, starts the process-wide JVM and keeps its handle in the static
 * jvm field. CreateJConstractor then builds an object and keeps a global reference to it in
 * instance, replacing any earlier one, and CallJMethod invokes methods on it. Both convert
 * arguments with ToJValues, which relies on ParseSignature. They check for Java exceptions after
 * each JNI step with CheckException and release every local reference they made in a finally
 * block.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace JavaClass
{
    /// <summary>
    /// JNI bridge: loads libjvm.so with dlopen (from JAVA_HOME, else the first loadable
    /// /usr/lib/jvm/*/lib/server/libjvm.so), starts one JVM per process and calls Java through
    /// the JNIEnv function table. A JVM cannot be created again in the same process, so the
    /// JVM lives until the process ends; CleanUp only releases the Java object.
    /// Java exceptions come back as InvalidOperationException with the Java exception's text.
    /// Object results other than strings are returned as JNI global references (IntPtr) that
    /// can be passed back as object arguments.
    /// </summary>
    public class JavaCaller
    {
        const int JNI_VERSION_1_8 = 0x00010008;
        /// <summary>
        /// RTLD_NOW resolves all symbols at load time, so a broken library fails inside dlopen.
        /// RTLD_GLOBAL makes its symbols visible to libraries loaded after it.
        /// </summary>
        const int RTLD_NOW = 2, RTLD_GLOBAL = 0x100;
        static readonly object jvmLock = new object();
        /// <summary>
        /// jvm is shared by every instance. It is written once under jvmLock and read without the
        /// lock by Env.
        /// </summary>
        static IntPtr jvm;
        IntPtr instance;

        [StructLayout(LayoutKind.Sequential)]
        struct JavaVMInitArgs
        {
            public int version;
            public int nOptions;
            public IntPtr options;
            public byte ignoreUnrecognized;
        }

        [DllImport("libdl.so.2")]
        static extern IntPtr dlopen(string file, int mode);
        [DllImport("libdl.so.2")]
        static extern IntPtr dlsym(IntPtr handle, string name);

        delegate int CreateJavaVM(out IntPtr vm, out IntPtr env, ref JavaVMInitArgs args);
        delegate int AttachThread(IntPtr vm, out IntPtr env, IntPtr args);
        delegate IntPtr FindClassFn(IntPtr env, string name);
        delegate IntPtr GetMethodIDFn(IntPtr env, IntPtr cls, string name, string sig);
        delegate IntPtr RefFn(IntPtr env, IntPtr obj);
        delegate void VoidRefFn(IntPtr env, IntPtr obj);
        delegate IntPtr EnvFn(IntPtr env);
        /// <summary>
        /// Every call delegate passes its arguments as a long[] because each JNI jvalue is an
        /// 8-byte union. ToJValues fills one slot per argument.
        /// </summary>
        delegate IntPtr NewObjectAFn(IntPtr env, IntPtr cls, IntPtr mid, long[] args);
        delegate IntPtr CallObject(IntPtr env, IntPtr obj, IntPtr mid, long[] args);
        delegate byte CallBoolean(IntPtr env, IntPtr obj, IntPtr mid, long[] args);
        delegate sbyte CallByte(IntPtr env, IntPtr obj, IntPtr mid, long[] args);
        delegate ushort CallChar(IntPtr env, IntPtr obj, IntPtr mid, long[] args);
        delegate short CallShort(IntPtr env, IntPtr obj, IntPtr mid, long[] args);
        delegate int CallInt(IntPtr env, IntPtr obj, IntPtr mid, long[] args);
        delegate long CallLong(IntPtr env, IntPtr obj, IntPtr mid, long[] args);
        delegate float CallFloat(IntPtr env, IntPtr obj, IntPtr mid, long[] args);
        delegate double CallDouble(IntPtr env, IntPtr obj, IntPtr mid, long[] args);
        delegate void CallVoid(IntPtr env, IntPtr obj, IntPtr mid, long[] args);
        /// <summary>
        /// NewString and GetStringRegion work on UTF-16 code units, so these two delegates marshal
        /// strings as Unicode, with len counted in chars.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        delegate IntPtr NewStringFn(IntPtr env, string chars, int len);
        delegate int GetStringLengthFn(IntPtr env, IntPtr str);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        delegate void GetStringRegionFn(IntPtr env, IntPtr str, int start, int len, [Out] char[] buf);

        public JavaCaller()
        {
        }

        /// <summary>Starts the JVM with the given class path; later calls reuse the running JVM.</summary>
        public static void iniJvm(string path)
        {
            lock (jvmLock)
            {
                // Once a JVM is running, a later call returns at once and its path is ignored, so
                // the class path cannot be changed.
                if (jvm != IntPtr.Zero)
                    return;
                IntPtr lib = LoadLibJvm();
                var create = Fn<CreateJavaVM>(dlsym(lib, "JNI_CreateJavaVM"));
                // -Xrs leaves SIGINT/SIGTERM/SIGHUP/SIGQUIT to the host process.
                string[] options = { "-Djava.class.path=" + path, "-Xrs" };
                // Each JavaVMOption is a char* option string followed by a void* extraInfo, hence
                // two pointers per entry. extraInfo is set to zero.
                int size = IntPtr.Size * 2;
                IntPtr opts = Marshal.AllocHGlobal(size * options.Length);
                for (int i = 0; i < options.Length; i++)
                {
                    Marshal.WriteIntPtr(opts, i * size, Marshal.StringToHGlobalAnsi(options[i]));
                    Marshal.WriteIntPtr(opts, i * size + IntPtr.Size, IntPtr.Zero);
                }
                var args = new JavaVMInitArgs { version = JNI_VERSION_1_8, nOptions = options.Length, options = opts };
                int rc = create(out IntPtr vm, out IntPtr env, ref args);
                // The option strings and the array are freed after the call whether or not it
                // succeeded, and before rc is checked, so a failed start leaks none of them.
                for (int i = 0; i < options.Length; i++)
                    Marshal.FreeHGlobal(Marshal.ReadIntPtr(opts, i * size));
                Marshal.FreeHGlobal(opts);
                if (rc != 0)
                    throw new InvalidOperationException("JNI_CreateJavaVM failed: " + rc);
                // jvm is set only on success, so after a failure the next iniJvm call runs the
                // whole start again.
                jvm = vm;
            }
        }

        static IntPtr LoadLibJvm()
        {
            var homes = new List<string>();
            string javaHome = Environment.GetEnvironmentVariable("JAVA_HOME");
            if (!string.IsNullOrEmpty(javaHome))
                homes.Add(javaHome);
            if (Directory.Exists("/usr/lib/jvm"))
                homes.AddRange(Directory.GetDirectories("/usr/lib/jvm").OrderBy(d => d, StringComparer.Ordinal));
            foreach (string home in homes)
            {
                string file = Path.Combine(home, "lib", "server", "libjvm.so");
                // a JDK of another architecture fails to load and is skipped
                IntPtr lib = File.Exists(file) ? dlopen(file, RTLD_NOW | RTLD_GLOBAL) : IntPtr.Zero;
                if (lib != IntPtr.Zero)
                    return lib;
            }
            throw new DllNotFoundException("libjvm.so not found (set JAVA_HOME)");
        }

        static T Fn<T>(IntPtr ptr) where T : class
        {
            return (T)(object)Marshal.GetDelegateForFunctionPointer(ptr, typeof(T));
        }

        static T Jni<T>(IntPtr env, int index) where T : class
        {
            // The JNIEnv pointer points at a table of function pointers. The entry at index *
            // IntPtr.Size is read and turned into a delegate of type T.
            return Fn<T>(Marshal.ReadIntPtr(Marshal.ReadIntPtr(env), index * IntPtr.Size));
        }

        /// <summary>JNIEnv of the calling thread; threads other than the JVM's creator are attached as daemons.</summary>
        static IntPtr Env()
        {
            if (jvm == IntPtr.Zero)
                throw new InvalidOperationException("The JVM is not started; call iniJvm first");
            // This entry of the JavaVM's own function table is the one the error message below
            // names. A thread that is already attached simply gets its existing JNIEnv back, which
            // is why this can run before every JNI use.
            var attach = Fn<AttachThread>(Marshal.ReadIntPtr(Marshal.ReadIntPtr(jvm), 7 * IntPtr.Size));
            if (attach(jvm, out IntPtr env, IntPtr.Zero) != 0)
                throw new InvalidOperationException("AttachCurrentThreadAsDaemon failed");
            return env;
        }

        static void DeleteLocal(IntPtr env, IntPtr obj)
        {
            if (obj != IntPtr.Zero)
                Jni<VoidRefFn>(env, 23)(env, obj);
        }

        /// <summary>Throws the pending Java exception, if any, as InvalidOperationException.</summary>
        static void CheckException(IntPtr env)
        {
            IntPtr ex = Jni<EnvFn>(env, 15)(env);
            if (ex == IntPtr.Zero)
                return;
            // The pending exception is cleared before toString is called, because JNI refuses most
            // calls while an exception is pending. The exception reference itself stays usable.
            Jni<EnvFn>(env, 17)(env);
            IntPtr cls = Jni<RefFn>(env, 31)(env, ex);
            IntPtr mid = Jni<GetMethodIDFn>(env, 33)(env, cls, "toString", "()Ljava/lang/String;");
            IntPtr text = Jni<CallObject>(env, 36)(env, ex, mid, new long[0]);
            string message = ToManagedString(env, text);
            DeleteLocal(env, text);
            DeleteLocal(env, cls);
            DeleteLocal(env, ex);
            throw new InvalidOperationException(message);
        }

        static string ToManagedString(IntPtr env, IntPtr str)
        {
            if (str == IntPtr.Zero)
                return null;
            int len = Jni<GetStringLengthFn>(env, 164)(env, str);
            // GetStringRegion copies len UTF-16 units into buf. A Java empty string yields an
            // empty managed string, and only a zero reference yields null.
            var buf = new char[len];
            Jni<GetStringRegionFn>(env, 220)(env, str, 0, len, buf);
            return new string(buf);
        }

        /// <summary>Splits a JNI method descriptor "(args)ret" into its argument types and return type.</summary>
        static List<string> ParseSignature(string sig, out string ret)
        {
            if (string.IsNullOrEmpty(sig) || sig[0] != '(' || sig.IndexOf(')') < 0)
                throw new ArgumentException("Not a JNI method descriptor: " + sig);
            var types = new List<string>();
            int i = 1;
            while (sig[i] != ')')
            {
                int start = i;
                while (sig[i] == '[')
                    i++;
                i = sig[i] == 'L' ? sig.IndexOf(';', i) + 1 : i + 1;
                // i <= start catches an L with no semicolon, where IndexOf gives -1 and i becomes
                // 0. i >= sig.Length catches a type running past the end, which also keeps sig[i]
                // in range on the next loop.
                if (i <= start || i >= sig.Length)
                    throw new ArgumentException("Not a JNI method descriptor: " + sig);
                types.Add(sig.Substring(start, i - start));
            }
            ret = sig.Substring(i + 1);
            return types;
        }

        /// <summary>Converts the arguments to jvalues per the descriptor; strings become local references listed in locals.</summary>
        static long[] ToJValues(IntPtr env, string sig, object[] args, List<IntPtr> locals, out string ret)
        {
            List<string> types = ParseSignature(sig, out ret);
            args = args ?? new object[0];
            if (args.Length != types.Count)
                throw new ArgumentException("The descriptor " + sig + " takes " + types.Count + " arguments, got " + args.Length);
            var values = new long[args.Length];
            var inv = CultureInfo.InvariantCulture;
            for (int i = 0; i < args.Length; i++)
            {
                object a = args[i];
                // Only the first character of each type is switched on, so array types ([...) and
                // class types (L...) both take the default branch.
                switch (types[i][0])
                {
                    case 'Z': values[i] = Convert.ToBoolean(a, inv) ? 1 : 0; break;
                    case 'B': values[i] = Convert.ToSByte(a, inv); break;
                    case 'C': values[i] = Convert.ToChar(a, inv); break;
                    case 'S': values[i] = Convert.ToInt16(a, inv); break;
                    case 'I': values[i] = Convert.ToInt32(a, inv); break;
                    case 'J': values[i] = Convert.ToInt64(a, inv); break;
                    // A float is passed as its 32-bit pattern in the low half of the slot, and the
                    // uint cast keeps the upper half zero. A double is stored as its full 64-bit
                    // pattern.
                    case 'F': values[i] = (uint)BitConverter.ToInt32(BitConverter.GetBytes(Convert.ToSingle(a, inv)), 0); break;
                    case 'D': values[i] = BitConverter.DoubleToInt64Bits(Convert.ToDouble(a, inv)); break;
                    default:
                        if (a is string s)
                        {
                            IntPtr str = Jni<NewStringFn>(env, 163)(env, s, s.Length);
                            CheckException(env);
                            locals.Add(str);
                            values[i] = str.ToInt64();
                        }
                        else
                            values[i] = a == null ? 0 : ((IntPtr)a).ToInt64();
                        break;
                }
            }
            return values;
        }

        /// <summary>Creates an object of classPath (dots or slashes) through the constructor with descriptor sig.</summary>
        public void CreateJConstractor(string classPath, string sig, object[] args)
        {
            IntPtr env = Env();
            var locals = new List<IntPtr>();
            try
            {
                // FindClass takes slash-separated names, so com.x.Y becomes com/x/Y. A lookup
                // failure comes back as the Java exception's text through CheckException.
                IntPtr cls = Jni<FindClassFn>(env, 6)(env, classPath.Replace('.', '/'));
                CheckException(env);
                locals.Add(cls);
                IntPtr mid = Jni<GetMethodIDFn>(env, 33)(env, cls, "<init>", sig);
                CheckException(env);
                long[] values = ToJValues(env, sig, args, locals, out string ret);
                IntPtr obj = Jni<NewObjectAFn>(env, 30)(env, cls, mid, values);
                CheckException(env);
                locals.Add(obj);
                // The old instance is released only after the new object is built, so a failed
                // construction leaves the previous object in place.
                CleanUp();
                // A global reference is taken so the object outlives this call. The local
                // reference obj is still deleted in finally.
                instance = Jni<RefFn>(env, 21)(env, obj);
            }
            finally
            {
                locals.ForEach(l => DeleteLocal(env, l));
            }
        }

        public void CreateJClassObject(string classPath, string sig)
        {
            CreateJConstractor(classPath, sig, new object[0]);
        }

        /// <summary>Calls an instance method of the object made by CreateJConstractor and converts its result per sig.</summary>
        public object CallJMethod(string name, string sig, object[] args)
        {
            if (instance == IntPtr.Zero)
                throw new InvalidOperationException("No Java object; call CreateJConstractor first");
            IntPtr env = Env();
            var locals = new List<IntPtr>();
            try
            {
                IntPtr cls = Jni<RefFn>(env, 31)(env, instance);
                locals.Add(cls);
                IntPtr mid = Jni<GetMethodIDFn>(env, 33)(env, cls, name, sig);
                CheckException(env);
                long[] v = ToJValues(env, sig, args, locals, out string ret);
                object result;
                // The first character of the return type selects the typed call. Primitive results
                // are boxed, so an int method yields a boxed Int32.
                switch (ret[0])
                {
                    case 'V': Jni<CallVoid>(env, 63)(env, instance, mid, v); result = null; break;
                    case 'Z': result = Jni<CallBoolean>(env, 39)(env, instance, mid, v) != 0; break;
                    case 'B': result = Jni<CallByte>(env, 42)(env, instance, mid, v); break;
                    case 'C': result = (char)Jni<CallChar>(env, 45)(env, instance, mid, v); break;
                    case 'S': result = Jni<CallShort>(env, 48)(env, instance, mid, v); break;
                    case 'I': result = Jni<CallInt>(env, 51)(env, instance, mid, v); break;
                    case 'J': result = Jni<CallLong>(env, 54)(env, instance, mid, v); break;
                    case 'F': result = Jni<CallFloat>(env, 57)(env, instance, mid, v); break;
                    case 'D': result = Jni<CallDouble>(env, 60)(env, instance, mid, v); break;
                    default:
                        IntPtr obj = Jni<CallObject>(env, 36)(env, instance, mid, v);
                        CheckException(env);
                        locals.Add(obj);
                        // A string result is copied out and its reference freed. Any other object
                        // result gets a new global reference, returned as IntPtr, which the caller
                        // owns because nothing here deletes it.
                        if (obj == IntPtr.Zero)
                            result = null;
                        else if (ret == "Ljava/lang/String;")
                            result = ToManagedString(env, obj);
                        else
                            result = Jni<RefFn>(env, 21)(env, obj);
                        break;
                }
                // Primitive and void calls are checked only here, so a Java exception they throw
                // surfaces before the result is returned.
                CheckException(env);
                return result;
            }
            finally
            {
                locals.ForEach(l => DeleteLocal(env, l));
            }
        }

        /// <summary>Releases the Java object; the JVM keeps running.</summary>
        public void CleanUp()
        {
            if (instance == IntPtr.Zero)
                return;
            IntPtr env = Env();
            // Deletes the global reference and zeroes instance, so a second CleanUp or a later
            // CallJMethod sees no object.
            Jni<VoidRefFn>(env, 22)(env, instance);
            instance = IntPtr.Zero;
        }
    }
}
