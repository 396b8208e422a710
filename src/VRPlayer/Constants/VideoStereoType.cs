/*
 * Stereo layouts numbered 0 for Normal, 1 for UpDown and 2 for LeftRight.
 */
namespace VRPlayer.Constants
{
    public enum VideoStereoType
    {
        Normal = 0,
        UpDown = 1,
        LeftRight = 2
    }
}
