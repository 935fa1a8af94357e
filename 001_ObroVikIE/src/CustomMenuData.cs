/*
 * Groups a menu item's text and description pointers, icon handle, three sizes and a type value
 * for interop.
 */
using System;
using System.Runtime.InteropServices;

namespace ObroVik.IE
{
	/// <summary>
	/// Sequential layout keeps the declared field order when the struct is marshaled to unmanaged
	/// memory.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct CustomMenuData
	{
		public IntPtr lpszText;
		public IntPtr lpszDescription;
		public IntPtr hIcon;
		public SIZE checkSize;
		public SIZE separatorSize;
		public SIZE textSize;
		public uint fType;
	}
}
