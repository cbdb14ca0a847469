/*
 * The red-packet system's online config; null until the system sets it.
 */
namespace VELMENEX.SDK.redsystem
{
    public class Config
    {
        //seconds after start before promo ads may show
        public string promoStartTime;
    }

    public class Manager
    {
        public static Config config;
    }
}
