using System;

namespace ObroVik.IE
{
	/// <summary>
	/// An exception that an add-on's own handler threw, handed to the module's error handler so
	/// that it is told apart from the framework's errors.
	/// </summary>
	[Serializable]
	public class ADXIEExternalException : Exception
	{
		public ADXIEExternalException(string message, Exception innerException) : base(message, innerException)
		{
		}

		protected ADXIEExternalException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// The exception as an ADXIEExternalException that keeps it as its inner exception; one that
		/// already is one is returned as it is.
		/// </summary>
		public static ADXIEExternalException Wrap(Exception ex)
		{
			ADXIEExternalException external = ex as ADXIEExternalException;
			return external != null ? external : new ADXIEExternalException(ex.Message, ex);
		}
	}
}
