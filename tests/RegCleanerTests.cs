using Microsoft.Win32;
using Xunit;

namespace DorlaZa.Tests
{
    public class RegCleanerTests
    {
        [Fact]
        public void MainDeletesEachClassKeyWithItsSubtreeAndSkipsMissingOnes()
        {
            // The first two class keys are planted and the third is removed, so one run covers a
            // subtree, a bare key and a missing key.
            string[] guids = reg_cleaner.ConstantGuid.guids;
            string withSubkey = @"SOFTWARE\Classes\CLSID\{" + guids[0] + "}";
            string plain = @"SOFTWARE\Classes\CLSID\{" + guids[1] + "}";
            Registry.LocalMachine.CreateSubKey(withSubkey + @"\Implemented Categories\{7DD95801-9882-11CF-9FA9-00AA006C42C4}").Close();
            Registry.LocalMachine.CreateSubKey(plain).Close();
            // The missing key must be skipped without throwing; otherwise the run stops before the
            // asserts.
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Classes\CLSID\{" + guids[2] + "}", false);

            typeof(reg_cleaner.ConstantGuid).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });

            Assert.Null(Registry.LocalMachine.OpenSubKey(withSubkey));
            Assert.Null(Registry.LocalMachine.OpenSubKey(plain));
        }
    }
}
