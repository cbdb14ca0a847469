/*
 * Fresh id strings for the kit (callback keys, native ad ids).
 */
namespace VELMENEX.DevKit
{
    public static class Guid
    {
        public static string New()
        {
            return System.Guid.NewGuid().ToString();
        }
    }
}
