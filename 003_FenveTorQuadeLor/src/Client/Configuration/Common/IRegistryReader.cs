/*
 * Wraps Windows registry reads by hive, subkey and value name, so callers can check that a key or
 * value exists before reading a string.
 */
using Microsoft.Win32;

namespace FenveTor.QuadeLor.Client.Configuration.Common
{
    public interface IRegistryReader
    {
        string ReadString(RegistryHive hive, string subKey, string valueName);
        bool ValueExists(RegistryHive hive, string subKey, string valueName);
        bool KeyExists(RegistryHive hive, string subKey);
    }
}
