/*
 * Definition levels numbered from 1 for LD up to 5 for _4K.
 */
namespace VRPlayer.Constants
{
    public enum VideoDefinitionType
    {
        LD = 1,
        SD = 2,
        HD = 3,
        FHD = 4,
        _4K = 5
    }
}
