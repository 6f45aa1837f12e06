/*
 * midero.exe: finds the staves in the image file named by the first argument and writes
 * stave.dat into the working folder.
 */
using System.Runtime.InteropServices;

namespace garsalio
{
    static unsafe class Program
    {
        static void Main(string[] args)
        {
            new ImageLineDetector().RunFromFile((sbyte*)Marshal.StringToHGlobalAnsi(args[0]));
        }
    }
}
