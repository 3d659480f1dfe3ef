using System.Reflection;

namespace ZenriDex.Core.POCOPath
{
    public class POCOPath
    {
		/// <summary>
		/// Builds a path from dotted property names, matched ignoring case. Each part is resolved
		/// on the type of the property before it.
		/// </summary>
		public static Path For(System.Type t, string path)
		{
			var parts = path.Split('.');
			var bPath = new Path();
			foreach(var part in parts)
			{
				// Throws ArgumentException when a part is not a public instance property of the
				// current type.
				var aNode = new PropertyNode(t, part);
				bPath.Add(aNode);
				t = t.GetProperty(part, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase | BindingFlags.GetProperty)?.PropertyType;
			}		
			return bPath;
		}

		public static Path For<T>(string path)
		{
			return For(typeof(T), path);
		}
	}
}
