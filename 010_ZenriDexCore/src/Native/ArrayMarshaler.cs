/*
 * Copies a managed T[] into one unmanaged block for platform calls, in the managed-to-native
 * direction only; the block is released when the runtime passes it back to CleanUpNativeData.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenriDex.Core.Native
{
	public class ArrayMarshaler<T> : ICustomMarshaler
	{
		public static ICustomMarshaler GetInstance(string cookie) => new ArrayMarshaler<T>();

		public object MarshalNativeToManaged(IntPtr pNativeData)
		{
			throw new NotSupportedException();
		}

		public IntPtr MarshalManagedToNative(object managedObject)
		{
			if (managedObject == null)
				return IntPtr.Zero;

			T[] items = (T[])managedObject;
			var itemSize = Marshal.SizeOf(typeof(T));
			// The block holds sizeof(int) bytes plus itemSize per element; for an 8-byte T and 3
			// items that is 4 + 24 = 28 bytes, with elements written back to back at offsets 0, 8
			// and 16.
			IntPtr ptr = Marshal.AllocHGlobal(sizeof(int) + (itemSize * items.Length));
			for (var i = 0; i < items.Length; i++)
			{
				var offset = itemSize * i;
				// False is passed because the freshly allocated memory holds no earlier structure
				// to free.
				Marshal.StructureToPtr(items[i], ptr + offset, false);
			}

			return ptr;
		}

		public void CleanUpNativeData(IntPtr pNativeData)
		{
			Marshal.FreeHGlobal(pNativeData);
		}

		public void CleanUpManagedData(object managedObj)
		{
		}

		public int GetNativeDataSize()
		{
			return sizeof(int) + Marshal.SizeOf(typeof(T));
		}
	}
}
