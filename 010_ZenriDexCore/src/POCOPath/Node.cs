/*
 * Abstract step of a property path that reads or writes one value on an object of Type.
 */
using System;

namespace ZenriDex.Core.POCOPath
{
	public abstract class Node
    {
		public Node(Type type)
		{
			Type = type;
		}

        public Type Type { get; }

        public abstract object GetValue(object obj);
        public abstract void SetValue(object obj, object value);
	}
}
