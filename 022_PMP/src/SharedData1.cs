namespace PMP
{
	/// <summary>
	/// The options page's values, shared by every IE process of the user: slot 0 host, 1 port,
	/// 4 authentication token, 5 organisation, 7 user id, 8 user name, 9 organisation list,
	/// 10 clipboard and 11 session timeout, 13 role, 14 build number, 15 whether organisations show.
	/// </summary>
	public class SharedData1 : ObroVik.IE.ADXIESharedMemory
	{
		public SharedData1(string pageName) : base(pageName)
		{
		}

		public SharedData1(string pageName, uint sizeInBytes) : base(pageName, sizeInBytes)
		{
		}

		public SharedData1(string pageName, uint maxValueSizeInBytes, uint valueCount) : base(pageName, maxValueSizeInBytes, valueCount)
		{
		}
	}
}
