/*
 * Exercises RegistryAccessor against the real current-user hive. Values round-trip through full
 * key names, and keys are created, listed, opened and deleted through a base-key handle.
 * Substituted members take effect until Reset restores the defaults. Each test writes under the
 * same test key, and Dispose removes the whole tree so no test sees another's leftovers.
 */
using System;
using System.Linq;
using Microsoft.Win32;
using Xunit;

namespace Lleap.Common.Abstractions.Tests
{
    /// <summary>
    /// Works under a key of its own below HKEY_CURRENT_USER\Software and deletes it after each test.
    /// </summary>
    public class RegistryAccessorTests : IDisposable
    {
        private const string SubKey = @"Software\Lleap.Common.Abstractions.Tests";
        private const string KeyName = @"HKEY_CURRENT_USER\" + SubKey;

        public void Dispose() => RegistryAccessor.CurrentUser.DeleteSubKeyTree(SubKey);

        [Fact]
        public void Values_ByFullKeyName_RoundTrip()
        {
            RegistryAccessor.SetValue(KeyName, "Text", "hello");
            // The int 5 stored as QWord comes back as the long 5L, which is why the assertion
            // compares with 5L.
            RegistryAccessor.SetValue(KeyName, "Big", 5, RegistryValueKind.QWord);

            Assert.Equal("hello", RegistryAccessor.GetValue(KeyName, "Text"));
            Assert.Equal(5L, RegistryAccessor.GetValue(KeyName, "Big"));
            // A value that does not exist yields the supplied default, here "none".
            Assert.Equal("none", RegistryAccessor.GetValue(KeyName, "Absent", "none"));
        }

        [Fact]
        public void Keys_FromBaseKey_CreateOpenListAndDelete()
        {
            using (var root = RegistryAccessor.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Default))
            using (var key = root.CreateSubKey(SubKey, true))
            {
                key.SetValue("Name", "value");
                key.SetValue("Count", 3, RegistryValueKind.DWord);
                key.CreateSubKey("Child").Dispose();
                using (var tree = key.CreateSubKey("Tree", RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    tree.CreateSubKey("Leaf").Dispose();
                }

                Assert.Equal(new[] { "Count", "Name" }, key.GetValueNames().OrderBy(name => name));
                // Names are lowercased before comparing so the assertion holds whatever casing the
                // registry returns.
                Assert.Equal(new[] { "child", "tree" }, key.GetSubKeyNames().Select(name => name.ToLowerInvariant()).OrderBy(name => name));
                // Opening a missing subkey returns null instead of throwing.
                Assert.Null(key.OpenSubKey("Missing"));
                using (var child = key.OpenSubKey("Child", true))
                using (var tree = key.OpenSubKey("Tree", RegistryKeyPermissionCheck.ReadSubTree))
                {
                    Assert.Empty(child.GetValueNames());
                    Assert.Equal("leaf", tree.GetSubKeyNames().Single().ToLowerInvariant());
                }

                key.DeleteValue("Name");
                // Deleting the already deleted value a second time is silent; only the overload
                // given true throws ArgumentException.
                key.DeleteValue("Name");
                Assert.Throws<ArgumentException>(() => key.DeleteValue("Name", true));
                key.DeleteSubKey("Child");
                key.DeleteSubKeyTree("Tree");

                Assert.Equal(new[] { "Count" }, key.GetValueNames());
                Assert.Empty(key.GetSubKeyNames());
            }

            // Writing through the full key name reaches the same key created above through the
            // base-key handle.
            RegistryAccessor.SetValue(KeyName, "Full", "seen");
            using (var key = RegistryAccessor.CurrentUser.OpenSubKey(SubKey))
            {
                Assert.Equal("seen", key.GetValue("Full"));
            }
        }

        [Fact]
        public void Substitutes_AreUsedUntilReset()
        {
            try
            {
                AbstractionsProvider.CommandLine = new AbstractionsProviderTests.RecordingCommandLine();
                RegistryAccessor.GetValueInternal = (keyName, valueName, defaultValue) => "double";
                // CurrentUser is set to null so the later assertion shows that Reset restores a
                // usable handle.
                RegistryAccessor.CurrentUser = null;

                Assert.Equal("recorded", AbstractionsProvider.CommandLine.Run("/c echo real"));
                Assert.Equal("double", RegistryAccessor.GetValue(KeyName, "Text"));
            }
            finally
            {
                // Resetting in finally keeps the substitutes from leaking into later tests, which
                // share these static members.
                AbstractionsProvider.Reset();
                RegistryAccessor.Reset();
            }

            // After Reset the real registry is read again, rather than the stub answering
            // "double".
            RegistryAccessor.SetValue(KeyName, "Text", "real");
            Assert.Equal("real", RegistryAccessor.GetValue(KeyName, "Text"));
            Assert.IsType<DefaultCommandLine>(AbstractionsProvider.CommandLine);
            Assert.NotNull(RegistryAccessor.CurrentUser);
        }
    }
}
