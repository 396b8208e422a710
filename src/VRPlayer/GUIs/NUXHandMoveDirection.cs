/*
 * Two axis values, X and Y, numbered 0 and 1 by default.
 */
namespace VRPlayer.GUIs
{
    public enum NUXHandMoveDirection
    {
        X, Y
    }
}
