/*
 * Exposes a subset of registry key operations behind an interface so key access can be
 * substituted. Opening or creating a subkey returns the same interface, and disposing releases the
 * underlying key.
 */
using Microsoft.Win32;
using System;


namespace Lleap.Common.Abstractions
{
    public interface IRegistryKey : IDisposable
    {
        string Name { get; }

        object GetValue(string name, object defaultValue = null);

        void SetValue(string name, object value);

        void SetValue(string name, object value, RegistryValueKind valueKind);

        void DeleteValue(string name, bool throwOnMissingSubKey = false);

        string[] GetValueNames();

        /// <summary>
        /// Returns null when the subkey does not exist, because the wrapper passes a null key
        /// through as null.
        /// </summary>
        IRegistryKey OpenSubKey(string name, bool writable = false);

        IRegistryKey OpenSubKey(string name, RegistryKeyPermissionCheck permissionCheck);

        IRegistryKey CreateSubKey(string name, bool writable = false);

        IRegistryKey CreateSubKey(string name, RegistryKeyPermissionCheck permissionCheck);

        void DeleteSubKey(string name, bool throwOnMissingSubKey = false);

        void DeleteSubKeyTree(string subkey, bool throwOnMissingSubKey = false);

        string[] GetSubKeyNames();
    }
}
