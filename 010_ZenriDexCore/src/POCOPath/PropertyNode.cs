using System;
using System.Reflection;

namespace ZenriDex.Core.POCOPath
{
	/// <summary>
	/// Path step backed by one public instance property, found ignoring case.
	/// </summary>
	public class PropertyNode : Node
    {
		public PropertyNode(Type type, string property) : base(type)
		{
			Property = type.GetProperty(property, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase | BindingFlags.GetProperty);
			if (Property == null)
			{
				throw new ArgumentException($"Property '{property}' on type {type.FullName} does not exist.");
			}
		}


        public PropertyInfo Property { get; }

        public override object GetValue(object obj)
		{
			return Property.GetValue(obj);
		}

		public override void SetValue(object obj, object value)
		{
			// Read-only properties are rejected before any conversion is attempted.
			if (!Property.CanWrite)
			{
				throw new InvalidOperationException("Property " + Property.Name + " is not writable.");
			}
			// A value that cannot be assigned as-is is converted with Convert.ChangeType, or parsed
			// by name for an enum. For example, the string "5" becomes 5 for an int property. A
			// failed conversion is reported as ArgumentException. Null is set as is.
			if (value != null && !Property.PropertyType.IsAssignableFrom(value.GetType()))
			{
				try
				{
					var type = Nullable.GetUnderlyingType(Property.PropertyType) ?? Property.PropertyType;
					value = type.IsEnum ? Enum.Parse(type, value.ToString(), true) : System.Convert.ChangeType(value, type);
				}
				catch
				{
					throw new ArgumentException($"Property {Property.Name} is of type {Property.PropertyType.FullName}, but you are trying to set it to {value.GetType()}");
				}
			}

			Property.SetValue(obj, value);
		}

		public override string ToString()
		{
			return Property.Name;
		}
	}
}
