// Stand-in for the Camera Shake plugin as the project extended it: named shake modes that stand
// for a number of shakes.
public enum CAMERASHAKEMODE
{
    SHOCKMODE2 = 2
}
