/*
 * Holds an ordered list of nodes and resolves it against an object by feeding each node's GetValue
 * result into the next node.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenriDex.Core.POCOPath
{
	public class Path
    {
		private List<Node> _nodes = new List<Node>();

		public void Add(Node node)
		{
			_nodes.Add(node);
		}

		public (Node node, object value, object parent) Apply(object obj)
		{
			object parent = null;
			foreach(var node in _nodes)
			{
				parent = obj;
				obj = node.GetValue(obj);
			}
			// For "A.B" on obj, parent ends as obj.A and value as obj.A.B; SetValue writes through
			// the last node onto that parent. An empty path makes Last() throw
			// InvalidOperationException.
			return (_nodes.Last(), obj, parent);
		}

		public object GetValue(object obj)
		{
			return Apply(obj).value;
		}

		public void SetValue(object obj, object value)
		{
			var (node, _, parent) = Apply(obj);
			node.SetValue(parent, value);
		}

		public override string ToString()
		{
			return string.Join(".", _nodes.Select(n => n.ToString()));
		}
	}
}
