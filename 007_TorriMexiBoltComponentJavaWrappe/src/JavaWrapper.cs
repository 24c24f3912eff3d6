using System;
using JavaClass;
using System.Runtime.InteropServices;

namespace TorriMex.iBolt.Component.JavaWrapper
{
    public class JavaWrapper
    {
        /// <summary>
        /// Null until CreateJVM runs; every other member dereferences it.
        /// </summary>
        JavaCaller JavaBridge;
        public static JavaWrapper CreateInstance()
        {
            return new JavaWrapper();
        }

        public void CleanUp()
        {
            JavaBridge.CleanUp();
        }

        /// <summary>
        /// Native faults are passed on to the caller.
        /// </summary>
        public void CreateConstractor(string ClassPath, string methodSignature, object[] variableArgs)             
        { 
            try
            {
                JavaBridge.CreateJConstractor(ClassPath, methodSignature, variableArgs);
            }
            catch (SEHException)
            {
                throw;
            }   
        
        }

        private void CreateJClassObject(string ClassPath, string methodSignature)
        {
            try
            {
                JavaBridge.CreateJClassObject(ClassPath, methodSignature);
            }
            catch (SEHException)
            {
            }
        }

        public void CreateJVM(string path)
        {
            try
            {
                // The bridge is assigned before the JVM starts, so it exists even when iniJvm
                // fails; any failure here is passed on to the caller.
                JavaBridge = new JavaCaller();
                JavaCaller.iniJvm(path);
            }
            catch (SEHException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Returns null possibly for a Java void or null result; a native fault is passed on
        /// to the caller.
        /// </summary>
        public object CallJMethod(string methodName, string methodSignature, params object[] variableArgs)
        {
            try
            {
                return JavaBridge.CallJMethod(methodName, methodSignature, variableArgs);
            }
            catch (SEHException)
            {
                throw;
            }
        }
    }
}
