/*
 * The garsalio staff finder (midero.exe's ImageLineDetector) under the name Form1 gives it.
 */
namespace FindStaffDll
{
    public class FindStaffDll : garsalio.ImageLineDetector
    {
    }
}
