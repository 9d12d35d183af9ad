/*
 * Holds ten int state slots marshalled inline as a 40-byte block.
 */
using System.Runtime.InteropServices;

namespace VelveVia
{
    public struct SuperSetting
   
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public int[] bState;
    }// SSuperSetting
}
