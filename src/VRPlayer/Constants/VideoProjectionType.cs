/*
 * Projection kinds numbered 0 for _2D, 1 for _180 and 2 for _360.
 */
namespace VRPlayer.Constants
{
    public enum VideoProjectionType
    {
        _2D = 0,
        _180 = 1,
        _360 = 2
    }
}
