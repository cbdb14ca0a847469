// Stand-in for Unity's Application, RuntimePlatform, Screen, Resolution and SystemInfo
// (this project's engine stand-in; see README).
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16
    }

    public static class Application
    {
        static string dataPath = Path.Combine(AppContext.BaseDirectory, "persistent");

        // This machine: neither Android, iPhone nor the Windows editor (tests may set another).
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static string identifier => "com.example.game";

        // The host may point it elsewhere (stand-in only); PlayerPrefs then load from there.
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(dataPath).FullName; }
            set
            {
                dataPath = value;
                PlayerPrefs.Reload();
            }
        }

        public static void OpenURL(string url) => EngineHost.OpenedUrls.Add(url);
        public static void Quit() => EngineHost.QuitRequested = true;
    }

    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;
    }

    // A portrait phone screen; SetResolution records the new size in width and height.
    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        public static Resolution currentResolution => new Resolution { width = 1080, height = 1920, refreshRate = 60 };

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class SystemInfo
    {
        // Fixed for this machine and program folder.
        public static string deviceUniqueIdentifier =>
            Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "|" + AppContext.BaseDirectory))).ToLowerInvariant();
    }
}
