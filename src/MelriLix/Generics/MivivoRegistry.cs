/*
 * Finds the application's registry location under HKEY_CURRENT_USER and reads or opens keys there.
 * Each lookup first checks a storage-root setting. When that setting names the memory-stick
 * marker, all keys live under a separate root, and any subkey created there is volatile, so it is
 * gone after a restart.
 */
using System;
using System.Linq;

namespace MelriLix.Generics
{
    public class MivivoRegistry
    {
        private bool IsMemstick
        {
            get
            {
                // This value is read again on every access. The "" default makes a missing value
                // count as not a memory stick, and ToUpper makes the marker match regardless of
                // case.
                object res = Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\Software\\MelriLix", "MelriLixUserStorageRoot", "");
                if (res != null && res.ToString().ToUpper().Contains("MELRILIXONU3"))
                {
                    return true;
                }
                return false;
            }
        }


        public string GetMIVIVORegistryValue(string keyName, string valueName, string defaultValue)
        {
            // keyName is appended directly to the root, so callers pass their own leading
            // backslash, e.g. "\Settings\" gives "...\MelriLix\Settings\".
            object val = Microsoft.Win32.Registry.GetValue(string.Format(@"HKEY_CURRENT_USER\{0}{1}", RegistryKeyMIVIVO, keyName), valueName, defaultValue);

            // Registry.GetValue returns null when the key itself is absent, and that case falls
            // back to the default here.
            if (val != null)
            {
                return val.ToString();
            }

            return defaultValue;
        }

        /// <summary>
        /// DatapathRoot value of the Settings subkey under the current user's application key
        /// </summary>
        public String ExepathRoot
        {
            get
            {
                // Collapses doubled backslashes, so "C:\\Data" becomes "C:\Data".
                return GetMIVIVORegistryValue("\\Settings\\", "DatapathRoot", "C:\\Program Files\\MelriLix\\").Replace("\\\\", "\\");
            }
        }

        private string RegistryKeyMIVIVO
        {
            get
            {
                if (IsMemstick)
                {
                    return @"Software\WADMEMSTICK\MelriLix";
                }
                return @"Software\WAD\MelriLix";
            }
        }

        public Microsoft.Win32.RegistryKey GetRegistryKey(string keyName)
        {
            // The key is opened writable. OpenSubKey yields null when the key is absent, so the
            // next step creates it under the same root.
            Microsoft.Win32.RegistryKey keyValue = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegistryKeyMIVIVO + keyName, true);
            if (keyValue == null)
            {
                keyValue = CreateSubKey(Microsoft.Win32.Registry.CurrentUser, RegistryKeyMIVIVO + keyName, IsMemstick);
            }

            return keyValue;
        }

        /// <summary>
        /// Creates a subkey. On a memory stick does not persist changes to registry
        /// </summary>
        private Microsoft.Win32.RegistryKey CreateSubKey(Microsoft.Win32.RegistryKey rk, string subkey, bool isVolatile)
        {
            if (!isVolatile)
            {
                return rk.CreateSubKey(subkey);
            }

            return RegistryHelper.CreateVolatileSubKey(rk, subkey, Microsoft.Win32.RegistryKeyPermissionCheck.Default);
        }

    }
}
