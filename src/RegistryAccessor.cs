/*
 * Static entry point for registry access whose calls go through replaceable delegate fields and
 * root-key properties. Each public method invokes its matching internal delegate, which starts out
 * pointing at a Default_ method that calls Microsoft.Win32 directly. Code inside the assembly can
 * reassign the delegates or the root-key properties, and Reset restores all of them. The root keys
 * are wrapped once at type initialization and again on each Reset.
 */
using Microsoft.Win32;

namespace Lleap.Common.Abstractions
{
    public static class RegistryAccessor
    {
        public delegate IRegistryKey OpenBaseKeyDelegate(RegistryHive hive, RegistryView view);

        public delegate object GetValueDelegate(string keyName, string valueName = null, object defaultValue = null);

        public delegate void SetValueDelegate(string keyName, string valueName, object value);

        public delegate void SetValueWithKindDelegate(string keyName, string valueName, object value, RegistryValueKind valueKind);

        public static IRegistryKey OpenBaseKey(RegistryHive hive, RegistryView view) => OpenBaseKeyInternal.Invoke(hive, view);

        /// <summary>
        /// The view argument picks the 32-bit or 64-bit registry view, and the opened key is
        /// wrapped so callers only see IRegistryKey.
        /// </summary>
        internal static IRegistryKey Default_OpenBaseKey(RegistryHive hive, RegistryView view) => RegistryKeyWrapper.Wrap(RegistryKey.OpenBaseKey(hive, view));

        /// <summary>
        /// keyName is a full path beginning with a root name such as HKEY_CURRENT_USER; by default
        /// this returns null when the key is missing and defaultValue when only the value is
        /// missing.
        /// </summary>
        public static object GetValue(string keyName, string valueName = null, object defaultValue = null) => GetValueInternal.Invoke(keyName, valueName, defaultValue);

        internal static object Default_GetValue(string keyName, string valueName, object defaultValue) => Microsoft.Win32.Registry.GetValue(keyName, valueName, defaultValue);

        public static void SetValue(string keyName, string valueName, object value) => SetValueInternal.Invoke(keyName, valueName, value);

        internal static void Default_SetValue(string keyName, string valueName, object value) => Microsoft.Win32.Registry.SetValue(keyName, valueName, value);

        public static void SetValue(string keyName, string valueName, object value, RegistryValueKind valueKind) => SetValueWithKindInternal.Invoke(keyName, valueName, value, valueKind);

        internal static void Default_SetValue(string keyName, string valueName, object value, RegistryValueKind valueKind) => Microsoft.Win32.Registry.SetValue(keyName, valueName, value, valueKind);

        public static IRegistryKey ClassesRoot { get; internal set; } = RegistryKeyWrapper.Wrap(Microsoft.Win32.Registry.ClassesRoot);
        public static IRegistryKey CurrentConfig { get; internal set; } = RegistryKeyWrapper.Wrap(Microsoft.Win32.Registry.CurrentConfig);
        public static IRegistryKey CurrentUser { get; internal set; } = RegistryKeyWrapper.Wrap(Microsoft.Win32.Registry.CurrentUser);
        public static IRegistryKey LocalMachine { get; internal set; } = RegistryKeyWrapper.Wrap(Microsoft.Win32.Registry.LocalMachine);
        public static IRegistryKey PerformanceData { get; internal set; } = RegistryKeyWrapper.Wrap(Microsoft.Win32.Registry.PerformanceData);
        public static IRegistryKey Users { get; internal set; } = RegistryKeyWrapper.Wrap(Microsoft.Win32.Registry.Users);

        /// <summary>
        /// These start at the Default_ methods through method-group conversion, and reassigning one
        /// changes the behaviour for every caller in the process.
        /// </summary>
        internal static OpenBaseKeyDelegate OpenBaseKeyInternal = Default_OpenBaseKey;
        internal static GetValueDelegate GetValueInternal = Default_GetValue;
        internal static SetValueDelegate SetValueInternal = Default_SetValue;
        /// <summary>
        /// Both SetValue defaults share one name; the delegate's signature picks the overload that
        /// takes a value kind.
        /// </summary>
        internal static SetValueWithKindDelegate SetValueWithKindInternal = Default_SetValue;

        /// <summary>
        /// Assigns new wrappers instead of reusing the old ones, so code still holding a replaced
        /// key keeps it, and the replaced wrappers are not disposed here.
        /// </summary>
        internal static void Reset()
        {
            ClassesRoot = RegistryKeyWrapper.Wrap(Microsoft.Win32.Registry.ClassesRoot);
            CurrentConfig = RegistryKeyWrapper.Wrap(Microsoft.Win32.Registry.CurrentConfig);
            CurrentUser = RegistryKeyWrapper.Wrap(Microsoft.Win32.Registry.CurrentUser);
            LocalMachine = RegistryKeyWrapper.Wrap(Microsoft.Win32.Registry.LocalMachine);
            PerformanceData = RegistryKeyWrapper.Wrap(Microsoft.Win32.Registry.PerformanceData);
            Users = RegistryKeyWrapper.Wrap(Microsoft.Win32.Registry.Users);

            OpenBaseKeyInternal = Default_OpenBaseKey;
            GetValueInternal = Default_GetValue;
            SetValueInternal = Default_SetValue;
            SetValueWithKindInternal = Default_SetValue;
        }
    }
}
