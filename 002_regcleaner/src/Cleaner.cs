using System;
using System.Windows.Forms;
using Microsoft.Win32;


namespace reg_cleaner
{
    class Cleaner
    {
        public static void UnregisterFunction(string guid)
        {
            try
            {
                // Deletes the key and its whole subtree; any exception, including a missing key or
                // denied access, is swallowed.
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Classes\CLSID\{" + guid + "}");    
            }
            catch (Exception e)
            {
                
            }
        }
        [STAThread]
        static void Main(string[] args)
        {
            // Each failure is isolated, so one entry never stops the rest.
            for (int i = 0; i < ConstantGuid.guids.Length; i++)
            {
                UnregisterFunction(ConstantGuid.guids[i]);
            }
            
        }
    }

}
