/*
 * Empty class that has only a parameterless constructor and holds no data.
 */
namespace Tools
{
    public class HardwareInfo
    {
        public HardwareInfo() { }
    }
}
