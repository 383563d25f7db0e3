/*
 * Adapts a Microsoft.Win32 RegistryKey to IRegistryKey by forwarding each member to the wrapped
 * key. Instances are made only through Wrap, which turns a null key into a null result, so a
 * missing subkey comes back as null rather than as a wrapper around nothing. Opened or created
 * subkeys are wrapped again.
 */
using Microsoft.Win32;

namespace Lleap.Common.Abstractions
{
    internal class RegistryKeyWrapper : IRegistryKey
    {
        private readonly RegistryKey _key;
        private RegistryKeyWrapper(RegistryKey key) => _key = key;

        public static RegistryKeyWrapper Wrap(RegistryKey key) => key == null ? null : new RegistryKeyWrapper(key);

        public string Name => _key.Name;

        public object GetValue(string name, object defaultValue = null) => _key.GetValue(name, defaultValue);

        public void SetValue(string name, object value) => _key.SetValue(name, value);

        public void SetValue(string name, object value, RegistryValueKind valueKind) => _key.SetValue(name, value, valueKind);

        public void DeleteValue(string name, bool throwOnMissingSubKey = false) => _key.DeleteValue(name, throwOnMissingSubKey);

        public string[] GetValueNames() => _key.GetValueNames();
        
        /// <summary>
        /// RegistryKey.OpenSubKey returns null for a missing subkey and Wrap passes that null on,
        /// so callers must check before use.
        /// </summary>
        public IRegistryKey OpenSubKey(string name, bool writable = false) => Wrap(_key.OpenSubKey(name, writable));

        public IRegistryKey OpenSubKey(string name, RegistryKeyPermissionCheck permissionCheck) => Wrap(_key.OpenSubKey(name, permissionCheck));

        public IRegistryKey CreateSubKey(string name, bool writable = false) => Wrap(_key.CreateSubKey(name, writable));

        public IRegistryKey CreateSubKey(string name, RegistryKeyPermissionCheck permissionCheck) => Wrap(_key.CreateSubKey(name, permissionCheck));

        public void DeleteSubKey(string name, bool throwOnMissingSubKey = false) => _key.DeleteSubKey(name, throwOnMissingSubKey);

        public void DeleteSubKeyTree(string subkey, bool throwOnMissingSubKey = false) => _key.DeleteSubKeyTree(subkey, throwOnMissingSubKey);

        public string[] GetSubKeyNames() => _key.GetSubKeyNames();

        /// <summary>
        /// Disposing the wrapper disposes the wrapped key, so later calls on this wrapper reach a
        /// disposed key.
        /// </summary>
        public void Dispose() => _key.Dispose();
    }
}
