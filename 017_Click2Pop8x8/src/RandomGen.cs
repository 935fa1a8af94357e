/*
 * Wraps one shared Random behind Synchronized static methods, which lock on the type so concurrent
 * callers never use the Random at the same moment.
 */
using System;
using System.Runtime.CompilerServices;

namespace Click2Pop8x8
{
	static class RandomGen
	{
		private static Random random = new Random();

		[MethodImpl(MethodImplOptions.Synchronized)]
		public static int Next()
		{
			return random.Next();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public static int Next(int minValue, int maxValue)
		{
			return random.Next(minValue, maxValue);
		}
	}
}
