using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Reflection;

/// <summary>
/// Calls private members of RegistryKey and SafeRegistryHandle by name, so it depends on the field
/// and method names of the .NET Framework 4.5 implementation and throws if those differ.
/// </summary>
public static class RegistryHelper
{
    [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
    static extern int RegCreateKeyEx(Microsoft.Win32.SafeHandles.SafeHandleZeroOrMinusOneIsInvalid hKey,
        string lpSubKey, int Reserved, string lpClass,
        int dwOptions, int samDesired, IntPtr lpSecurityAttributes,
        out IntPtr hkResult, out int lpdwDisposition);

    /// <summary>
    /// Opens or creates a volatile subkey that is not persisted to the registry
    /// </summary>
    public static Microsoft.Win32.RegistryKey CreateVolatileSubKey(Microsoft.Win32.RegistryKey rk, string subkey,
        Microsoft.Win32.RegistryKeyPermissionCheck permissionCheck)
    {
        Type rkType = rk.GetType();
        System.Reflection.BindingFlags staticPrivMethodFlags =
          System.Reflection.BindingFlags.NonPublic |
          System.Reflection.BindingFlags.Static;
        System.Reflection.BindingFlags instancePrivFieldFlags =
          System.Reflection.BindingFlags.NonPublic |
          System.Reflection.BindingFlags.Instance;

        // Paramater validation
        rkType.GetMethod("ValidateKeyName", staticPrivMethodFlags).Invoke(null, new object[] { subkey });
        // Runs the same argument checks RegistryKey.CreateSubKey would, so invalid names or modes
        // fail before any native call.
        rkType.GetMethod("ValidateKeyMode", staticPrivMethodFlags).Invoke(null, new object[] { permissionCheck });

        // Ensure the current key is still valid and _not_ read-only [private method].

        rkType.GetMethod("EnsureWriteable", instancePrivFieldFlags).Invoke(rk, null);

        // Fixup the path to account for the machine key        [private static method]

        subkey = (string)rkType.GetMethod("FixupName", staticPrivMethodFlags).Invoke(null, new object[] { subkey });

        // For a remote key the existence test is skipped and the code goes straight to creation.
        if (!((bool)rkType.GetField("remoteKey", instancePrivFieldFlags).GetValue(rk)))
        {
            // Check if the subkey exists - [private method]

            Microsoft.Win32.RegistryKey subkeyTest = (Microsoft.Win32.RegistryKey)rkType.GetMethod("InternalOpenSubKey",
                instancePrivFieldFlags,
                null,
                new Type[] { typeof(string), typeof(bool) },
                null)
              .Invoke(rk, new object[] { subkey, (permissionCheck != Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree) });

            // An existing key is returned as is, even if it was created non-volatile; volatility
            // applies only to keys created here.
            if (subkeyTest != null)
            {
                // The subkey exists - return a RegistryKey
                // Before returning, check that we have the correct permissions

                rkType.GetMethod("CheckSubKeyWritePermission", instancePrivFieldFlags).Invoke(rk, new object[] { subkey });
                // Permission checks run before checkMode is set, so a failing check leaves the
                // opened key unreturned.
                rkType.GetMethod("CheckSubTreePermission", instancePrivFieldFlags).Invoke(rk, new object[] { subkey, permissionCheck });

                // cleanup permissions if no exceptions thus far
                rkType.GetField("checkMode", instancePrivFieldFlags).SetValue(subkeyTest, permissionCheck);

                // Return the opened key
                return subkeyTest;
            }
        }
        // Fall-thru - create the key

        // Check access permissions        [private method]
        rkType.GetMethod("CheckSubKeyCreatePermission", instancePrivFieldFlags).Invoke(rk, new object[] { subkey });

        // I don't like using 'hacks' to get around protection, but this is one of the few cases where there aren't
        // other ways of doing it. All types in the call to the Win32 registration function are public, but the function
        // is private so we cannot call it directly - the developers need to make this protected or internal.

        int intDisposition = 0;                                                     // to store if it was created or not

        // Left unset if the native call fails; only read after retval is checked.
        IntPtr hkResult;                                                            // pointer to the newly created key (if sucessful)

        // Type.GetType with a bare name resolves only within the calling assembly and mscorlib;
        // the handle type lives in mscorlib.
        Type shrType = Type.GetType("Microsoft.Win32.SafeHandles.SafeRegistryHandle");          // get the type to create (this is internal)

        // The handle is passed as the SafeHandle itself so the marshaller keeps it alive during
        // the native call.
        object objhKey = rkType.GetField("hkey", instancePrivFieldFlags).GetValue(rk);           // hkey is the SafeRegistryHandle we need to pass
        // so we need an instance from RegistryKey
        Microsoft.Win32.SafeHandles.SafeHandleZeroOrMinusOneIsInvalid hKey = (Microsoft.Win32.SafeHandles.SafeHandleZeroOrMinusOneIsInvalid)objhKey;

        // Reuses RegistryKey's own mapping from writability to an access mask, so the new key gets
        // the same rights as a normal CreateSubKey.
        int access = (int)rkType.GetMethod("GetRegistryKeyAccess", staticPrivMethodFlags, null, new Type[] { typeof(bool) }, null)
          .Invoke(null, new object[] { (permissionCheck != Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree) });

        // Option 1 makes the key volatile; RegCreateKeyEx also opens an existing key, in which
        // case intDisposition reports that it was opened rather than created.
        int retval = RegCreateKeyEx(
          hKey,						//  A handle to an open registry key. This handle must have been opened with the KEY_CREATE_SUB_KEY access right.
          subkey,                     //  The name of a subkey that this function opens or creates. The subkey specified must be a subkey of the key identified by the hKey parameter.
          0,							//  Reserved; must be zero.
          null,						//  The user-defined class type of this key.
          1,						    //  REG_OPTION_VOLATILE: the key is not preserved when the system is restarted.
          access,                     //  A mask that specifies the access rights for the key to be created.
          IntPtr.Zero,				//  A pointer to a SECURITY_ATTRIBUTES structure that determines whether the returned handle can be inherited by child processes.
          out hkResult,			    //  A pointer to a variable that receives a handle to the opened or created key. 
          out intDisposition);	    //  A pointer to a variable that receives the disposition value.

        // retrieve private frield vlaues that will be used in the subkey

        string keyName = (string)rkType.GetField("keyName", instancePrivFieldFlags).GetValue(rk);

        // A zero return is success; the handle is also required to be positive before wrapping it.
        if (retval == 0 && hkResult.ToInt32() > 0)
        {
            bool remoteKey = (bool)rkType.GetField("remoteKey", instancePrivFieldFlags).GetValue(rk);

            // Passing true makes the SafeRegistryHandle own hkResult and close it when disposed.
            object newhKey =
                shrType
                .GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(IntPtr), typeof(bool) }, null)
                .Invoke(new object[] { hkResult, true }); // my constructor

            // Wrapping in a RegistryKey lets the handle be closed through the usual Close path.
            Microsoft.Win32.RegistryKey newSubKey =
                (Microsoft.Win32.RegistryKey)typeof(Microsoft.Win32.RegistryKey)
                .GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { newhKey.GetType(), typeof(bool), typeof(bool), typeof(bool), typeof(bool), typeof(Microsoft.Win32.RegistryView) }, null)
                .Invoke(new object[] {	newhKey,                                                    // handle for registry Key
										 (permissionCheck != Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree),	// _isWritable
										 false,                                                      // _systemKey
										 remoteKey,                                                        // _remoteKey
										 false,                                                      // _isPerfData
										 rk.View});                                                  // _regView

            // Check permission for the particular subtree - we should really do this as part of the creation process
            rkType.GetMethod("CheckSubTreePermission", instancePrivFieldFlags).Invoke(rk, new object[] { subkey, permissionCheck });

            // cleanup permissions if no exceptions thus far
            rkType.GetField("checkMode", instancePrivFieldFlags).SetValue(newSubKey, permissionCheck);

            // set the key name (careful - this is a private field)

            if (subkey.Length == 0)
            {
                // An empty subkey refers to rk itself, so the name is inherited without a trailing
                // separator.
                rkType.GetField("keyName", instancePrivFieldFlags).SetValue(newSubKey, keyName);
            }
            else
            {
                // Example: keyName "HKEY_CURRENT_USER" and subkey "Software\X" give
                // "HKEY_CURRENT_USER\Software\X".
                rkType.GetField("keyName", instancePrivFieldFlags).SetValue(newSubKey, keyName + "\\" + subkey);
            }

            // Close the temporary subkey
            newSubKey.Close();

            // open the persistance one

            return rk.OpenSubKey(subkey, true);
        }
        else if (retval != 0)
        {
            // Win32Error raises the managed exception for the error code, so the null below is
            // reached only when retval is zero with an invalid handle.
            rkType.GetMethod("Win32Error", instancePrivFieldFlags).Invoke(rk, new object[] { retval, keyName + "\\" + subkey });
        }

        return null;
    }
}
