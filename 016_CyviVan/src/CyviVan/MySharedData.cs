using System.Runtime.InteropServices;
using CyviVan;

namespace CyviVan
{
	[ComVisible(false)]
	public class MySharedData : ObroVik.IE.ADXIESharedMemory
	{
		public MySharedData(string pageName) : base(pageName) 
		{ 
		}
		
		public MySharedData(string pageName, uint sizeInBytes) : base(pageName, sizeInBytes) 
		{ 
		}
		
		public MySharedData(string pageName, uint maxValueSizeInBytes, uint valueCount) : base(pageName, maxValueSizeInBytes, valueCount) 
		{ 
		}
	}
}
