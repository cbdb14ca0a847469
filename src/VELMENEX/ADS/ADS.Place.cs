/*
 * Where a banner goes: the int sent to Java. A horizontal value has bit 1, a vertical one bit 16;
 * a side with its marker bit alone is centred.
 */
namespace VELMENEX.ADS
{
    public enum Place
    {
        LEFT = 3,
        RIGHT = 5,
        CENTER = 17,
        TOP = 48,
        BOTTOM = 80,
        bottom = 81,//centred bottom banner
        bt_ey = 84,//lower banner
    }
}
