using System;
using System.Reflection;
using System.Resources;

namespace ZenriDex.Core
{
    public static class TypeExtensions
    {
        public static T GetAttribute<T>(this Type type) where T : Attribute
        {
            return type.GetCustomAttribute<T>();
        }

        /// <summary>
        /// Reads a string from the resources named after the type ("{FullName}Strings"), as the
        /// Designer-backed *Strings classes beside their users are named.
        /// </summary>
        public static string GetStringResource(this Type type, string key, bool required = true)
        {
            return GetStringResource(type.Assembly, type.FullName.Replace('+', '.') + "Strings", key, required);
        }

        internal static string GetStringResource(Assembly assembly, string baseName, string key, bool required = true)
        {
            string value = null;
            try
            {
                value = new ResourceManager(baseName, assembly).GetString(key);
            }
            catch (MissingManifestResourceException) when (!required)
            {
            }

            if (value == null && required)
            {
                throw new MissingManifestResourceException($"The string resource '{key}' is missing from '{baseName}'.");
            }

            return value;
        }
    }
}
