/*
 * Holds one incoming call's id, phone number, name and creation time, and lets exactly one caller
 * claim the call through answer.
 */
using System;
using System.Runtime.CompilerServices;

namespace Click2Pop8x8
{
	class InboundCall
	{
		public readonly DateTime createTime = DateTime.Now;
		public readonly string id;
		public readonly string phone;
		public readonly string name;
		private bool answered;

		public InboundCall(string id, string phone, string name)
		{
			this.id = id;
			this.phone = phone;
			this.name = name;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public bool answer()
		{
			if(!answered)
			{
				answered = true;
				return true;
			}
			return false;
		}
	}
}
