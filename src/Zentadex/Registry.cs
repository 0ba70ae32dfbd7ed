/*
 * Reads and writes application settings in the Windows registry, with policy keys taking
 * precedence. Reads look under the policies key in HKLM, then in HKCU, then under the plain
 * settings key in HKCU and then HKLM. The first value found is returned, and readOnly is true only
 * when it came from a policy key. Writes go only to the HKCU settings key. The class also builds a
 * Windows version string. It declares P/Invoke imports and reflection helpers that convert between
 * RegistryKey objects and raw handles.
 */
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Zentadex
{

    class Registry
    {
        /// <summary>
        /// Settings key below HKCU or HKLM. The policies key on the next line is read before it.
        /// </summary>
        private const string regString = "Software\\Busylight";
        private const string regStringPolicy = "Software\\Policies\\Busylight";
        private const string regLyncString = "Software\\IM Providers\\Communicator";
        private const string regLyncString2 = "Software\\IM Providers\\Lync";

        /// <summary>
        /// Raw advapi32 import. hKey is the parent handle, phkResult receives the opened key, and a
        /// return of zero means success.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
        public static extern int RegOpenKeyEx(IntPtr hKey,
            string subKey, int ulOptions, int samDesired, out int phkResult);

        /// <summary>
        /// lpdwDisposition reports whether the key was newly created or already existed, expressed
        /// as a RegResult.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
        public static extern int RegCreateKeyEx(
            IntPtr hKey,
            string lpSubKey,
            int Reserved,
            string lpClass,
            RegOption dwOptions,
            RegSAM samDesired,
            IntPtr lpSecurityAttributes,
            out IntPtr phkResult,
            out RegResult lpdwDisposition);

        [System.Flags]
        public enum RegOption : int
        {
            NonVolatile = 0x0000,
            Volatile = 0x0001,
            CreateLink = 0x0002,
            BackupRestore = 0x0004,
            OpenLink = 0x0008,
        }

        public enum RegResult : int
        {
            CreatedNewKey = 0x00000001,
            OpenedExistingKey = 0x00000002
        }

        /// <summary>
        /// Access-mask bits for samDesired. Read and Write combine the 0x00020000 bit with
        /// key-specific bits; for example, Read = 0x20000 | 0x1 | 0x8 | 0x10 = 0x20019.
        /// </summary>
        [System.Flags]
        public enum RegSAM : int
        {
            QueryValue = 0x00000001,
            SetValue = 0x00000002,
            CreateSubKey = 0x00000004,
            EnumerateSubKeys = 0x00000008,
            Notify = 0x00000010,
            CreateLink = 0x00000020,
            WOW64_32Key = 0x00000200,
            WOW64_64Key = 0x00000100,
            WOW64_Res = 0x00000300,
            Read = 0x00020000 | QueryValue | EnumerateSubKeys | Notify,
            Write = 0x00020000 | SetValue | CreateSubKey,
            Execute = Read,
            AllAccess = 0x000f0000 | Read | Write | Execute | CreateLink | WOW64_32Key | WOW64_64Key | WOW64_Res
        }

        /// <summary>
        /// Stops at the first non-null value among HKLM policy, HKCU policy, HKCU settings and HKLM
        /// settings, all opened in the 64-bit view. readOnly is set only by the two policy hits, so
        /// a value placed in the HKCU policy key also counts as locked. If nothing is found,
        /// defaultvalue is returned as is, which may be null.
        /// </summary>
        private static object GetValue(string name, object defaultvalue, out Boolean readOnly)
        {
            object v = null;
            readOnly = false;
            var key = _openSubKey(Microsoft.Win32.Registry.LocalMachine, regStringPolicy, false, RegWow64Options.KEY_WOW64_64KEY);
            if (key != null)
            {
                v = key.GetValue(name);
                if (v != null)
                {
                    readOnly = true;
                    Logger.WriteLine("HKLM Policy regkey: " + name + " = " + v?.ToString());
                }
            }

            if (v == null)
            {
                key = _openSubKey(Microsoft.Win32.Registry.CurrentUser, regStringPolicy, false, RegWow64Options.KEY_WOW64_64KEY);
                if (key != null)
                {
                    v = key.GetValue(name);
                    if (v != null)
                    {
                        readOnly = true;
                        Logger.WriteLine("HKCU Policy regkey: " + name + " = " + v?.ToString());
                    }
                }
            }

            if (v == null)
            {
                key = _openSubKey(Microsoft.Win32.Registry.CurrentUser, regString, false, RegWow64Options.KEY_WOW64_64KEY);
                if (key != null)
                {
                    v = key.GetValue(name);
                }
            }
            if (v == null)
            {
                key = _openSubKey(Microsoft.Win32.Registry.LocalMachine, regString, false, RegWow64Options.KEY_WOW64_64KEY);
                if (key != null)
                {
                    v = key.GetValue(name);
                }
            }
            if (v == null)
            {
                v = defaultvalue;
            }
            return v;
        }

        /// <summary>
        /// Follows the same order as the overload above, but under a named subkey of each root. The
        /// policy part uses the 64-bit view, and the settings part uses the process default view.
        /// Each part sits in its own try block, so a registry exception is logged and the lookup
        /// falls through to the later sources or the default.
        /// </summary>
        private static object GetValue(string subkey, string name, object defaultvalue, out Boolean readOnly)
        {
            object v = null;
            readOnly = false;
            try
            {
                var key = _openSubKey(Microsoft.Win32.Registry.LocalMachine, regStringPolicy + "\\" + subkey, false, RegWow64Options.KEY_WOW64_64KEY);
                if (key != null)
                {
                    v = key.GetValue(name);
                    if (v != null)
                    {
                        readOnly = true;
                        Logger.WriteLine("HKLM Policy regkey: " + name + "." + subkey + " = " + v?.ToString());
                    }
                }
 
                if (v == null)
                {

                    key = _openSubKey(Microsoft.Win32.Registry.CurrentUser, regStringPolicy + "\\" + subkey, false, RegWow64Options.KEY_WOW64_64KEY);
                    if (key != null)
                    {
                        v = key.GetValue(name);
                        if (v != null)
                        {
                            readOnly = true;
                            Logger.WriteLine("HKCU Policy regkey: " + name + "." + subkey + " = " + v?.ToString());
                        }
                    }
                }
            }
            catch
            {
                Logger.WriteLine("Exception accessing Policy registry ");
            }


            try
            {
                if (v == null)
                {
                    // CreateSubKey creates the HKCU settings subkey if it is missing, so this read
                    // can leave a new empty key behind. If the key exists, it is simply opened.
                    RegistryKey? key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regString + "\\" + subkey);
                    if (key != null)
                    {
                        v = key.GetValue(name);
                    }
                }
                if (v == null)
                {
                    // HKLM is only opened here, not created, and OpenSubKey returns null when the
                    // key is absent.
                    RegistryKey? key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(regString + "\\" + subkey);
                    if (key != null)
                    {
                        v = key.GetValue(name);
                    }
                }
            }
            catch
            {
                Logger.WriteLine("Exception accessing registry ");
            }
            if (v == null)
            {
                v = defaultvalue;
            }
            return v;
        }

        /// <summary>
        /// Tests whether a value name exists, using the same four locations and order as GetValue.
        /// Any hit returns true, whatever data the value holds. The HKCU settings check goes
        /// through CreateSubKey, so it also creates that key when it is missing.
        /// </summary>
        public static bool ValueExists(string valuename)
        {
            bool exists = false;
            RegistryKey? key = null;
            try
            {
                key = _openSubKey(Microsoft.Win32.Registry.LocalMachine, regStringPolicy, false, RegWow64Options.KEY_WOW64_64KEY);
            }
            catch
            {
                Logger.WriteLine("Registry.ValueExists (HKLM\\" + valuename + "): Exception accessing registry ");
            }
            if (key != null)
            { 
                exists = key.GetValueNames().Contains(valuename);
            }
            if (!exists)
            {
                RegistryKey? key1 = _openSubKey(Microsoft.Win32.Registry.CurrentUser, regStringPolicy, false, RegWow64Options.KEY_WOW64_64KEY);
                if (key1 != null)
                {
                    exists = key1.GetValueNames().Contains(valuename);
                }
            }
            if (!exists)
            {
                RegistryKey? key2 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regString);
                if (key2 != null)
                {
                    exists = key2.GetValueNames().Contains(valuename);
                }
            }
            if (!exists)
            {
                key = _openSubKey(Microsoft.Win32.Registry.LocalMachine, regString, false, RegWow64Options.KEY_WOW64_64KEY);
                if (key != null)
                {
                    exists = key.GetValueNames().Contains(valuename);
                }
            }
            return exists;
        }

        /// <summary>
        /// Reads one value from HKLM in the default view, outside the policy chain. Returns null
        /// when the key or the value is missing.
        /// </summary>
        internal static object GetHKLMValue(string regkey, string key)
        {
            object v = null;
            RegistryKey? rkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(regkey);

            if (rkey != null)
            {
                v = rkey.GetValue(key);
            }
            return v;
        }

        /// <summary>
        /// The string overloads cast the result with (string). A missing value yields the default,
        /// here the empty string, while a stored DWORD makes the cast throw InvalidCastException.
        /// </summary>
        public static string GetStringValue(string name)
        {
            Boolean readOnly;
            return (string)GetValue(name, "", out readOnly);
        }

        public static string GetStringValue(string name, string defaultvalue)
        {
            Boolean readOnly;
            return (string)GetValue(name, defaultvalue, out readOnly);
        }

        public static string GetStringValue(string name, string defaultvalue, out Boolean readOnly)
        {
            return (string)GetValue(name, defaultvalue, out readOnly);
        }

        /// <summary>
        /// The DWORD overloads unbox the result to int. The stored value must therefore be a DWORD
        /// and the default an int, or the cast throws.
        /// </summary>
        public static int GetDwordValue(string name)
        {
            Boolean readOnly;
            return (int)GetValue(name, 0, out readOnly);
        }

        public static int GetDwordValue(string name, int defaultValue)
        {
            Boolean readOnly;
            return (int)GetValue(name, defaultValue, out readOnly);
        }

        public static int GetDwordValue(string name, out Boolean readOnly)
        {
            return (int)GetValue(name, 0, out readOnly);
        }

        public static int GetDwordValue(string name, int defaultValue, out Boolean readOnly)
        {
            return (int)GetValue(name, defaultValue, out readOnly);
        }

        /// <summary>
        /// defaultValue is typed object but is still unboxed as int when nothing is found. Passing
        /// 5L, for instance, would throw instead of returning 5.
        /// </summary>
        public static int GetDwordValue(string subkey, string name, object defaultValue)
        {
            Boolean readOnly;
            return (int)GetValue(subkey, name, defaultValue, out readOnly);
        }

        public static int GetDwordValue(string subkey, string name, object defaultValue, out Boolean readOnly)
        {
            return (int)GetValue(subkey, name, defaultValue, out readOnly);
        }


        /// <summary>
        /// Expects a multi-string value, which reads back as string[]. Because the default passed
        /// is null, a missing value gives an empty list rather than null.
        /// </summary>
        public static List<string> GetStringList(string name, out Boolean readOnly)
        {
            List<string> ret = new List<string>();
            object? v = GetValue(name, null, out readOnly);
            if (v != null)
            {
                var tmp = (string[])v;
                for (int i = 0; i < tmp.Length; i++)
                {
                    ret.Add(tmp[i]);
                }
            }

            return ret;
        }

        /// <summary>
        /// Writes target only the HKCU settings key, creating it if needed. A policy value for the
        /// same name still wins on the next read, because GetValue checks the policy keys first.
        /// </summary>
        public static void SetStringValue(string name, string value)
        {
            RegistryKey? key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regString);
            key?.SetValue(name, value, RegistryValueKind.String);
        }

        public static void SetDwordValue(string name, int value)
        {
            RegistryKey? key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regString);
            key?.SetValue(name, value, RegistryValueKind.DWord);
        }
        // new for Busylight HTTP
        public static void SetDwordValue(string subkey, string name, int value)
        {
            RegistryKey? key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regString + "\\" + subkey);
            key?.SetValue(name, value, RegistryValueKind.DWord);
        }
        // new for Busylight HTTP
        public static void DeleteValue(string subkey, string name)
        {
            RegistryKey? key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regString + "\\" + subkey);
            key?.DeleteValue(name);
        }

        public static void SetStringListValue(string name, string[] value)
        {
            RegistryKey? key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regString);
            key?.SetValue(name, value, RegistryValueKind.MultiString);
        }


        /// <summary>
        /// Picks the hive by the parent key's name, treating anything other than HKLM as HKCU. It
        /// then reopens that hive with OpenBaseKey in the view chosen by options, so the 64-bit or
        /// 32-bit registry is read whatever the process bitness. Returns null when the subkey is
        /// missing.
        /// </summary>
        private static RegistryKey _openSubKey(RegistryKey parentKey, string subKeyName, Boolean writable, RegWow64Options options)
        {
            RegistryHive hive = RegistryHive.CurrentUser;
            if (parentKey.Name == "HKEY_LOCAL_MACHINE")
            {
                hive = RegistryHive.LocalMachine;
            }
            else if (parentKey.Name == "HKEY_CURRENT_USER")
            {
                hive = RegistryHive.CurrentUser;
            }
            else
            {
                hive = RegistryHive.CurrentUser; // should never happen 
            }

            RegistryView view = RegistryView.Registry64;
            // None maps to RegistryView.Default, which follows the process bitness. An options
            // value with no matching case keeps Registry64.
            switch (options)
            {
                case RegWow64Options.KEY_WOW64_32KEY:
                    view = RegistryView.Registry32;
                    break;
                case RegWow64Options.KEY_WOW64_64KEY:
                    view = RegistryView.Registry64;
                    break;
                case RegWow64Options.None:
                    view = RegistryView.Default;
                    break;

            }

            var root = RegistryKey.OpenBaseKey(hive, view);
            return root.OpenSubKey(subKeyName, writable);
        }

        /// <summary>
        /// Reads the non-public hkey field of RegistryKey by reflection and returns its raw handle.
        /// That handle stays valid only while registryKey is open.
        /// </summary>
        private static IntPtr _getRegistryKeyHandle(RegistryKey registryKey)
        {
            Type registryKeyType = typeof(RegistryKey);
            var fieldInfo = registryKeyType.GetField("hkey", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            var safeHandle = (SafeHandle?)fieldInfo?.GetValue(registryKey);
            var handle = safeHandle!.DangerousGetHandle();
            return handle;
        }

        /// <summary>
        /// Wraps a raw handle by invoking the non-public SafeRegistryHandle(IntPtr, bool)
        /// constructor and then the non-public RegistryKey(SafeRegistryHandle, bool) constructor
        /// through reflection. ownsHandle decides whether disposing the returned key also closes
        /// hKey.
        /// </summary>
        private static RegistryKey _pointerToRegistryKey(IntPtr hKey, bool writable, bool ownsHandle)
        {
            // Create a SafeHandles.SafeRegistryHandle from this pointer - this is a private class.
            BindingFlags privateConstructors = BindingFlags.Instance | BindingFlags.NonPublic;
            Type safeRegistryHandleType = typeof(Microsoft.Win32.SafeHandles.SafeHandleZeroOrMinusOneIsInvalid).Assembly.GetType("Microsoft.Win32.SafeHandles.SafeRegistryHandle");

            Type[] safeRegistryHandleConstructorTypes = new Type[] { typeof(System.IntPtr), typeof(System.Boolean) };
            ConstructorInfo? safeRegistryHandleConstructor = safeRegistryHandleType.GetConstructor(privateConstructors, null, safeRegistryHandleConstructorTypes, null);
            object? safeHandle = safeRegistryHandleConstructor?.Invoke(new object[] { hKey, ownsHandle });

            // Create a new Registry key using the private constructor using the SafeRegistryHandle from above - this is a private class.
            Type registryKeyType = typeof(RegistryKey);
            Type[] registryKeyConstructorTypes = new Type[] { safeRegistryHandleType, typeof(bool) };
            ConstructorInfo? registryKeyConstructor = registryKeyType.GetConstructor(privateConstructors, null, registryKeyConstructorTypes, null);
            var rKey = (RegistryKey?)registryKeyConstructor?.Invoke(new object?[] { safeHandle, writable });

            return rKey!;
        }

        /// <summary>
        /// Maps the two combined masks of RegSAM to named rights.
        /// </summary>
        private enum RegistryRights
        {
            ReadKey = (int)RegSAM.Read,
            WriteKey = (int)RegSAM.Write
        }

        /// <summary>
        /// Uses the same bit values as the WOW64 entries in RegSAM, but here they serve only to
        /// select a RegistryView in _openSubKey.
        /// </summary>
        private enum RegWow64Options
        {
            None = 0,
            KEY_WOW64_64KEY = 0x0100,
            KEY_WOW64_32KEY = 0x0200,
        }


        /// <summary>
        /// Reads one value from the Windows NT CurrentVersion key. A missing key or a non-string
        /// value throws, and the error is logged, leaving the empty-string result. A missing value
        /// does not throw: GetValue returns null, so the method returns null.
        /// </summary>
        public static string GetVersionInfo(string key)
        {
            string version = "";
            try
            {
                var rkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion");
                version = (string)rkey!.GetValue(key);
            }
            catch (Exception exc)
            {
                System.Diagnostics.Debug.WriteLine("FonComfort QuickLink Registry: GetVersionInfo: Exception: " + exc);
            }
            return version;
        }
        /// <summary>
        /// Builds a display string from the version values. For example, ProductName "Windows Pro"
        /// on a 64-bit system gives "Microsoft Windows Pro 64 Bit", followed by the release id and
        /// "Build" with the build value.
        /// </summary>
        public static string WindowsVersion()
        {
            string os = "";
            var ProductName = GetVersionInfo("ProductName");
            var CSDVersion = GetVersionInfo("CSDVersion");

            if (!string.IsNullOrEmpty(ProductName))
            {
                // A missing CSDVersion reads as null, which is not equal to "". A single space is
                // therefore appended, and Trim removes it again.
                os = ((ProductName.StartsWith("Microsoft") ? "" : "Microsoft ")
                    + ProductName
                    + (CSDVersion != "" ? " " + CSDVersion : "")) // Service Pack info
                    .Trim() // delete whitespaces from both ends
                    ;
            }

            if (Win32Helper.Is64BitOperatingSystem())
            { os += " 64 Bit"; }
            else { os += " 32 Bit"; }

            // ReleaseId and CurrentBuild are appended without checks, so a missing ReleaseId
            // leaves two spaces before "Build".
            os += " " + GetVersionInfo("ReleaseId");
            os += " Build " + GetVersionInfo("CurrentBuild");

            return os;
        }

    }
}
