/*
 * Builds a Path from a dotted property string: "A.B" gives a node for A on the given type, then a
 * node for B on A's property type, with names matched ignoring case.
 */
using System.Reflection;

namespace ZenriDex.Core.POCOPath
{
    public class POCOPath
    {
		public static Path For(System.Type type, string path)
		{
			var parts = path.Split('.');
			var result = new Path();
			foreach(var part in parts)
			{
				result.Add(new PropertyNode(type, part));
				type = type.GetProperty(part, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase | BindingFlags.GetProperty)?.PropertyType;
			}		
			return result;
		}

		public static Path For<T>(string path)
		{
			return For(typeof(T), path);
		}
	}
}
