/*
 * Holds a device-mode block as a managed byte array and converts it to and from a Win32 global
 * memory handle. Setting Handle copies the block out of the given handle and then frees that
 * handle. Reading Handle allocates a new movable, zero-filled global block that holds a copy of
 * the bytes, and the caller then owns it.
 */
using System;
using System.Runtime.InteropServices;

namespace garvadex
{
	internal class Devmode
	{
		public Devmode()
		{
		
			m_devmodeBuf = null;
		}

		public IntPtr Handle {
    			get {
					// Every read makes a new handle, so two reads return two separate blocks. The
					// buffer must be set before reading, because its length sizes the allocation.
					IntPtr handle = GlobalAlloc(gmem.gmem_ghnd, (uint)m_devmodeBuf.Length);

					IntPtr ptr = GlobalLock(handle);
					Marshal.Copy(m_devmodeBuf, 0, ptr, m_devmodeBuf.Length);
					GlobalUnlock(handle);
					
					return handle;
					}
 
    			set {
					int size = GlobalSize(value);

					m_devmodeBuf = new byte[size];	// UInt8
					IntPtr ptr = GlobalLock(value);
					Marshal.Copy(ptr, m_devmodeBuf, 0, size);
					GlobalUnlock(value);
					
					// The incoming handle is freed once it has been copied, so the caller must not
					// use it after assigning it here.
					GlobalFree(value);					
					}
				}

		public byte[] Bytes {
    			get {return m_devmodeBuf;}
    			set {m_devmodeBuf = value;}
				}
				
		[DllImport("KERNEL32.DLL", CallingConvention=CallingConvention.StdCall, ExactSpelling=true)]
		private static extern IntPtr GlobalAlloc(gmem flags, uint size);

		[DllImport("KERNEL32.DLL", CallingConvention=CallingConvention.StdCall, ExactSpelling=true)]
		private static extern IntPtr GlobalFree(IntPtr hMem);
		
		[DllImport("KERNEL32.DLL", CallingConvention=CallingConvention.StdCall, ExactSpelling=true)]
		private static extern int GlobalSize(IntPtr hMem);
		
		[DllImport("KERNEL32.DLL", CallingConvention=CallingConvention.StdCall, ExactSpelling=true)]
		private static extern IntPtr GlobalLock(IntPtr hMem);

		[DllImport("KERNEL32.DLL", CallingConvention=CallingConvention.StdCall, ExactSpelling=true)]
		private static extern bool GlobalUnlock(IntPtr hMem);


		
		
		private byte[]	m_devmodeBuf;
		
		private enum gmem : uint {
			gmem_fixed          = 0x0000,
			gmem_moveable       = 0x0002,
			gmem_zeroinit       = 0x0040,
			gmem_ghnd           = gmem_moveable | gmem_zeroinit,
			gmem_gptr           = gmem_fixed    | gmem_zeroinit
		}		
	}
}
