// Stand-in for the Spine runtime: the posed skeleton of a Spine component (no bones: the
// skeleton data is art that is not part of the scripts).
namespace Spine
{
    public class Skeleton
    {
    }
}
