/*
 * Binds entry points of the native FacBackup library. Two of them, PreCheck and MainProcess, stay
 * private and are wrapped in methods that turn the native return code into a bool. The other
 * imports are public and are called directly, as ConfirmPage does with DeleteRestore.
 */
using System.Windows;
using System.Runtime.InteropServices;

namespace BradeRo
{
    class CallDLL
    {

        [DllImport("\\x86\\FacBackup.dll", EntryPoint = "PreCheck")]
        private static extern int PreCheck();

        [DllImport("\\x86\\FacBackup.dll", EntryPoint = "GetPercentage")]
        public static extern int GetPercentage();

        [DllImport("\\x86\\FacBackup.dll", EntryPoint = "GetStage")]
        public static extern int GetStage();

        [DllImport("\\x86\\FacBackup.dll", EntryPoint = "MainProcess")]
        private static extern int MainProcess(string szTargetDrive);

        [DllImport("\\x86\\FacBackup.dll", EntryPoint = "IsNeedDelRestore")]
        public static extern int IsNeedDelRestore();

        [DllImport("\\x86\\FacBackup.dll", EntryPoint = "DeleteRestore")]
        public static extern int DeleteRestore();

        [DllImport("\\x86\\FacBackup.dll", EntryPoint = "CloseLetter")]
        public static extern int CloseLetter();

        [DllImport("\\x86\\FacBackup.dll", EntryPoint = "CalSizeRequire")]
        public static extern int CalSizeRequire();

        /// <summary>
        /// Only a return code of 0 counts as passing, and 1, 3 and every other value fall through
        /// to default and give false. Any exception from the call, including failure to load the
        /// library or find the entry point, shows a message box and also returns false.
        /// </summary>
        public static bool CallPreCheck() 
        {
            try {
                int nResult = PreCheck();

                switch (nResult)
                {
                    case 0:
                        return true;

                    case 1:
                    case 3:
                    default:
                        return false;
                }
            } catch {
                MessageBox.Show("PreCheck() Load FacBackup.dll error");
                return false;
            }
            
        }

        /// <summary>
        /// Passes szTargetDrive to MainProcess and maps 0 to true and anything else to false.
        /// Exceptions are handled as in CallPreCheck, with the drive included in the message.
        /// </summary>
        public static bool RunRecovery(string szTargetDrive) 
        {
            try {
                int nResult = MainProcess(szTargetDrive);

                switch (nResult)
                {
                    case 0:
                        return true;

                    default:
                        return false;
                }
            } catch {
                MessageBox.Show("MainProcess(" + szTargetDrive + ") Load FacBackup.dll error");
                return false;
            }
        }
    }
}
