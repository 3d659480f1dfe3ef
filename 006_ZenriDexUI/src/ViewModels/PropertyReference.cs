/*
 * Reflection handle to a named property on an owner object. Writes also run a setter callback, and
 * the generic subclass adds a typed Value.
 */
using System;
using System.Reflection;

namespace ZenriDex.UI.ViewModels
{
    internal abstract class PropertyReference
    {
        protected PropertyReference(object owner, string property) : this(owner, property, _ => { })
        {
        }

        protected PropertyReference(object owner, string property, PropertyReferenceSetterDelegate setter)
        {
            Owner = owner;
            Setter = setter;
            // GetProperty returns null for an unknown name, so a wrong name only fails on first
            // access.
            Property = owner.GetType().GetProperty(property);
        }

        public object RawValue
        {
            get => Property.GetValue(Owner);
            set
            {
                Property.SetValue(Owner, value);
                // The callback runs after the write succeeds and receives the same untyped value.
                Setter(value);
            }
        }

        protected PropertyInfo Property { get; }

        protected object Owner { get; }

        protected PropertyReferenceSetterDelegate Setter { get; }

        /// <summary>
        /// Builds a typed reference over the underlying type of a nullable property, sharing the
        /// owner, name and callback. For example, an int? property gives a
        /// PropertyReference&lt;int&gt;. For a non-nullable property the underlying type is null
        /// and MakeGenericType throws.
        /// </summary>
        public PropertyReference AsNonNullable()
        {
            var originalTypeParameter = Nullable.GetUnderlyingType(Property.PropertyType);
            return (PropertyReference) typeof(PropertyReference<>).MakeGenericType(originalTypeParameter)
                .GetConstructor(new[] {typeof(object), typeof(string), typeof(PropertyReferenceSetterDelegate)})
                .Invoke(new[] { Owner, Property.Name, Setter});
        }
    }

    internal sealed class PropertyReference<T> : PropertyReference
    {
        public PropertyReference(object owner, string property) : base(owner, property, _ => { })
        {
        }

        public PropertyReference(object owner, string property, PropertyReferenceSetterDelegate setter) : base(owner,
            property, setter)
        {
        }

        public T Value
        {
            // A null raw value reads as default(T). For example, T = int gives 0.
            get => RawValue == null ? default : (T) RawValue;
            set => RawValue = value;
        }
    }

    internal delegate void PropertyReferenceSetterDelegate(object value);
}
