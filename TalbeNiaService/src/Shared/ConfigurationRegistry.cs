/*
 * Reads one value from a subkey of the program's key under the current user's registry hive.
 */
using Microsoft.Win32;

namespace TalbeNia.Shared
{
    /// <summary>
    /// Reads the program's values under HKEY_CURRENT_USER.
    /// </summary>
    public static class ConfigurationRegistry
    {
        private const string KEY_NAME = @"Software\S-NET pro2\";

        public static object GetData(string subKeyName, string valueName)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KEY_NAME + subKeyName))
            {
                // Returns null when the subkey is missing, and GetValue also returns null when the
                // value is missing.
                return key == null ? null : key.GetValue(valueName);
            }
        }
    }
}
