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

        /// <summary>
        /// The name of an enum's value (given as that enum or as a number) from the string resources
        /// named after the enum, or else the member's own name.
        /// </summary>
        public static string GetLocalizedEnumName(this Type type, object value)
        {
            var name = Enum.ToObject(type, value).ToString();
            return type.GetStringResource(name, false) ?? name;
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
