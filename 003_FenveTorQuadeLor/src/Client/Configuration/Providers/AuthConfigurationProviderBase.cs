using System;
using System.Diagnostics;
using Microsoft.Win32;
using IdentityModel.Meridian.Constants;
using IdentityModel.Meridian.Routines;
using FenveTor.QuadeLor.Client.Configuration.Common;
using FenveTor.QuadeLor.Client.Configuration.Settings;

namespace FenveTor.QuadeLor.Client.Configuration.Providers
{
    /// <summary>
    /// Reads a provider's values from its subkey of the QuadeLor key: the user's (HKCU) value
    /// first, then the machine's (HKLM), else the default.
    /// </summary>
    public abstract class AuthConfigurationProviderBase : IAuthConfigurationProvider
    {
        private readonly IRegistryReader _registryReader;

        protected AuthConfigurationProviderBase(IRegistryReader registryReader)
        {
            _registryReader = registryReader;
        }

        protected abstract string ProviderSubKey { get; }

        public abstract AuthProviderType ProviderType { get; }

        public abstract IOidcSettings GetSettings();

        protected string ReadValue(string valueName, string defaultValue)
        {
            var subKey = QuadeLorRegistry.KeyPath + "\\" + ProviderSubKey;
            return _registryReader.ReadString(RegistryHive.CurrentUser, subKey, valueName)
                ?? _registryReader.ReadString(RegistryHive.LocalMachine, subKey, valueName)
                ?? defaultValue;
        }

        /// <summary>
        /// Secrets are stored protected for the user; a value that does not decrypt is traced and
        /// read as missing.
        /// </summary>
        protected static string Decrypt(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            try
            {
                return ProtectedValue.Unprotect(value);
            }
            catch (Exception ex)
            {
                Trace.WriteLine($"[AuthConfigurationProviderBase] Cannot decrypt value: {ex.Message}");
                return null;
            }
        }
    }
}
