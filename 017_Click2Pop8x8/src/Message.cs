/*
 * Plain holder wrapping a single message string, with no logic of its own.
 */
using System.Net.Sockets;

namespace Click2Pop8x8
{
	class Message
	{
		public string message;
	}
}
