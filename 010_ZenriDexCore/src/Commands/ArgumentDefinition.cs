namespace ZenriDex.Core.Commands
{
    using System;
    using System.Reflection;
    using Caliburn.Micro;
    using Newtonsoft.Json;

    /// <summary>
    /// Describes one argument of a command request or trigger: the property it sets and the texts
    /// shown for it. The subclass tells which kind of value it takes; this base is free text.
    /// Only the description is written as JSON, not what an argument suggests from the desktop
    /// or the configuration at the time.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ArgumentDefinition : NoticeProducerBase
    {
        public ArgumentDefinition(PropertyInfo property, string title, string description, string defaultDescription)
        {
            Property = property;
            Title = title;
            Description = description;
            DefaultDescription = defaultDescription;
        }

        public PropertyInfo Property { get; }

        [JsonProperty]
        public string Name => Property.Name;

        [JsonProperty]
        public string Title { get; }

        [JsonProperty]
        public string Description { get; }

        /// <summary>
        /// Tells what happens when the argument is left out.
        /// </summary>
        [JsonProperty]
        public string DefaultDescription { get; }

        [JsonProperty]
        public bool IsNullable => Nullable.GetUnderlyingType(Property.PropertyType) != null;

        [JsonProperty]
        public Type DataType => Nullable.GetUnderlyingType(Property.PropertyType) ?? Property.PropertyType;

        /// <summary>
        /// The definition for a property, with its texts from the string resources named after the
        /// type ("{Property}Title", "{Property}Description", "{Property}DefaultDescription").
        /// </summary>
        public static ArgumentDefinition Create(PropertyInfo property, Type type, SimpleContainer container)
        {
            return Create(property, key => type.GetStringResource(key, false), container);
        }

        internal static ArgumentDefinition Create(PropertyInfo property, Func<string, string> getString, SimpleContainer container)
        {
            var dataType = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            var definitionType = property.GetCustomAttribute<ParameterAttribute>()?.DefinitionType
                                 ?? (dataType == typeof(bool) ? typeof(BoolArgumentDefinition)
                                     : dataType == typeof(int) ? typeof(IntArgumentDefinition)
                                     : dataType.IsEnum ? typeof(EnumArgumentDefinition<>).MakeGenericType(dataType)
                                     : typeof(ArgumentDefinition));

            var definition = (ArgumentDefinition)Activator.CreateInstance(
                definitionType,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null,
                new object[]
                {
                    property,
                    getString(property.Name + "Title") ?? property.Name,
                    getString(property.Name + "Description"),
                    getString(property.Name + "DefaultDescription"),
                },
                null);

            // Definitions such as the preset ones get their services as properties.
            container.BuildUp(definition);
            return definition;
        }
    }
}
