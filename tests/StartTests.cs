using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void LaunchOpensTheStartScreenWithCoinsAndEnergy()
        {
            Launch.Game(() => PlayerPrefs.SetInt("CoinNum", 120));
            string screen = Launch.Screen();
            Assert.Contains("StartView", screen);
            Assert.Contains("30/30", screen);
            Assert.Contains("120", screen);
        }
    }
}
