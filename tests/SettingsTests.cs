// The settings (GameSettings): their defaults on a fresh install, and a change read back after a restart.
using Player;
using Xunit;

namespace Tests
{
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

        [Fact]
        public void ChangesReadBackAfterARestart()
        {
            string data = Fresh.NewDataFolder();
            Phone phone = IntroTests.Installed(data);
            Assert.True(GameSettings.GetMusic()); // as the settings screen shows them before a change
            GameSettings.SetMusic(false);
            GameSettings.SetVibrate(false);
            GameSettings.SetSensitivity(0);
            GameSettings.SetGodMode(true);
            phone.Execute("quit");

            Fresh.Phone(data);
            Assert.False(GameSettings.GetMusic());
            Assert.True(GameSettings.GetSound());
            Assert.False(GameSettings.GetVibrate());
            Assert.Equal(0, GameSettings.GetSensitivity());
            Assert.True(GameSettings.GetGodMode());
        }
    }
}
