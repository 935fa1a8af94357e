using System;
using ObroVik.IE;

/// <summary>
/// Opens the shared memory named by the first argument, prints value 0 and writes 42L into value 1.
/// </summary>
internal static class Program
{
    private static void Main(string[] args)
    {
        using (ADXIESharedMemory memory = new ADXIESharedMemory(args[0], 256, 4))
        {
            Console.WriteLine(memory[0]);
            memory[1] = 42L;
        }
    }
}
