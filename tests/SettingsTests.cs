// The settings (GameSettings): their defaults on a fresh install.
using Xunit;

namespace Tests
{
    /// <summary>
    /// Installs the game on a fresh data folder, then checks the first settings reads: music, sound
    /// and vibration on, sensitivity 2, god mode off.
    /// </summary>
    public class SettingsTests
    {
        [Fact]
        public void AFreshInstallReadsTheDefaultsOnTheFirstRead()
        {
            IntroTests.Installed();
            Assert.True(GameSettings.GetMusic());
            Assert.True(GameSettings.GetSound());
            Assert.True(GameSettings.GetVibrate());
            Assert.Equal(2, GameSettings.GetSensitivity());
            Assert.False(GameSettings.GetGodMode());
        }
    }
}
