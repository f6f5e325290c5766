using System;
using Microsoft.Win32;

namespace BradeRo
{
    /// <summary>
    /// Reads and writes values of one key under HKEY_LOCAL_MACHINE. The program runs as
    /// administrator, so the key is the machine's, not the user's.
    /// </summary>
    class ModifyRegistry
    {
        private RegistryKey baseRegistryKey = Registry.LocalMachine;

        /// <summary>
        /// Path of the key under the base key, such as "Software\\BRIVERIA\\BRIVERIA Backtracker".
        /// </summary>
        public string SubKey { get; set; }

        /// <summary>
        /// The value as the registry returns it (an int written as 1 reads back as a boxed int),
        /// or null when the key or the value does not exist.
        /// </summary>
        public object Read(string KeyName)
        {
            using (RegistryKey sk = baseRegistryKey.OpenSubKey(SubKey))
            {
                if (sk == null)
                    return null;
                return sk.GetValue(KeyName);
            }
        }

        /// <summary>
        /// Creates the key when it is missing. False when the value could not be written.
        /// </summary>
        public bool Write(string KeyName, object Value)
        {
            try
            {
                using (RegistryKey sk = baseRegistryKey.CreateSubKey(SubKey))
                {
                    sk.SetValue(KeyName, Value);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
