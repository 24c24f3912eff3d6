/*
 * Drives a Java Account object through JavaWrapper: NewAccount starts or reuses the JVM and
 * constructs the object, then each test calls methods by name and JNI type descriptor and checks
 * results or the exceptions raised. Each wrapper that was built is released with CleanUp.
 */
using System;
using System.IO;
using Xunit;

namespace JavaWrapper.Tests
{
    // One JVM per process: every test starts it with the same class path (later starts reuse it).
    public class JavaWrapperTests
    {
        static TorriMex.iBolt.Component.JavaWrapper.JavaWrapper NewAccount(string owner, long opening)
        {
            // The class path is the java folder beside the test binaries; the descriptor
            // (Ljava/lang/String;J)V passes the owner as a String and the opening balance as a
            // long.
            var wrapper = TorriMex.iBolt.Component.JavaWrapper.JavaWrapper.CreateInstance();
            wrapper.CreateJVM(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "java"));
            wrapper.CreateConstractor("Account", "(Ljava/lang/String;J)V", new object[] { owner, opening });
            return wrapper;
        }

        [Fact]
        public void ConstructsJavaObjectAndCallsItsMethods()
        {
            var account = NewAccount("ann", 100);
            Assert.Equal(215L, account.CallJMethod("deposit", "(IDZ)J", 100, 0.15, true));
            Assert.Equal("€ 215", account.CallJMethod("statement", "(C)Ljava/lang/String;", '€'));
            // A void method (descriptor ending in V) gives null.
            Assert.Null(account.CallJMethod("withdraw", "(J)V", 15L));
            // The returned balance follows on from the earlier calls: 215, less the 15 withdrawn,
            // plus 10 is 210.
            Assert.Equal(210L, account.CallJMethod("deposit", "(IDZ)J", 10, 0.5, false));
            account.CleanUp();
        }

        [Fact]
        public void JavaExceptionsSurfaceWithTheirText()
        {
            var account = NewAccount("bob", 5);
            // Java exceptions come back as InvalidOperationException whose message is the
            // exception class name and its text.
            var ex = Assert.Throws<InvalidOperationException>(() => account.CallJMethod("withdraw", "(J)V", 6L));
            Assert.Equal("java.lang.IllegalStateException: insufficient funds: 5", ex.Message);
            ex = Assert.Throws<InvalidOperationException>(() => account.CallJMethod("close", "()V"));
            Assert.Contains("NoSuchMethodError", ex.Message);
            account.CleanUp();
            ex = Assert.Throws<InvalidOperationException>(() => NewAccount("", 1));
            Assert.Equal("java.lang.IllegalArgumentException: owner required", ex.Message);
        }

        [Fact]
        public void ArgumentsMustMatchTheDescriptor()
        {
            var account = NewAccount("cy", 0);
            // Two values for a three-parameter descriptor fail on the .NET side with
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => account.CallJMethod("deposit", "(IDZ)J", 1, 0.1));
            account.CleanUp();
        }
    }
}
