/*
 * Plain holder for one call's id, direction and state strings, with no logic of its own.
 */
namespace Click2Pop8x8
{
	class ListAllCallStatus
	{
		public string callId;
		public string direction;
		public string callState;
	}
}
