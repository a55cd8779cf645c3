// The expansion-file check at boot (DownloadOBB on the boot scene "Download OBB").
using System.IO;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test boots a fresh Phone and drives it with text commands such as show and tap. It then
    /// asserts on the text that comes back and on the expansion file on disk.
    /// </summary>
    public class BootTests
    {
        /// <summary>
        /// The doubled backslashes give a literal backslash-n in the string, so show prints line
        /// breaks in the message as the two characters \n rather than as real breaks.
        /// </summary>
        const string Ask = "Message: We recommend downloading\\nthe game using a wi-fi\\nconnection\\n\\nwould you like to continue?";

        [Fact]
        public void WithTheExpansionFileItGoesOnToFirstScene()
        {
            Phone phone = Fresh.Phone();
            // The main expansion path is made to exist before Boot: its folder is created and a
            // one-byte file is written there. With that in place the boot check goes straight to
            // First Scene.
            string main = GooglePlayDownloader.GetMainOBBPath_ifNoExist(GooglePlayDownloader.GetExpansionFilePath());
            Directory.CreateDirectory(Path.GetDirectoryName(main));
            File.WriteAllBytes(main, new byte[] { 1 });
            phone.Boot();

            Assert.StartsWith("scenes: First Scene", phone.Execute("show"));
        }

        [Fact]
        public void WithoutItItAsksAndYesTriesTheServerThenOffersToRetry()
        {
            // Fresh.Boot boots with no expansion file, so the phone waits on the Download OBB
            // prompt, as the next asserts show.
            Phone phone = Fresh.Boot();
            string asked = phone.Execute("show");
            Assert.StartsWith("scenes: Download OBB\n", asked);
            Assert.Contains(Ask, asked);
            Assert.Contains("Text: Yes", asked);
            Assert.Contains("Text: No", asked);
            // Only the boot scene is loaded at this point, so a gameplay lane button cannot be
            // tapped.
            Assert.Equal("no active object named Lane Left", phone.Execute("tap Lane Left"));

            // Output captures console text during the tap, and the log must show an https download
            // being attempted. Afterwards the scene is still Download OBB with a retry prompt and
            // the game has not quit.
            using (var output = new Output())
            {
                Assert.Equal("", phone.Execute("tap Yes"));
                Assert.Contains("downloading https://", output.Text);
            }
            string failed = phone.Execute("show");
            Assert.Contains("Message: There has been an error, Please check your internet connection.\\nWould you like to try again?", failed);
            Assert.Contains("Text: Yes", failed);
            Assert.Contains("Text: No", failed);
            Assert.StartsWith("scenes: Download OBB\n", failed);
            Assert.False(phone.Quit);
        }

        [Fact]
        public void YesWritesTheFileThatTheServerSendsAndGoesOnToFirstScene()
        {
            Phone phone = Fresh.Boot();
            string served = Path.Combine(Fresh.NewDataFolder(), "main.obb");
            File.WriteAllBytes(served, new byte[] { 1 });
            typeof(DownloadOBB).GetField("serverUrl", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(Object.FindObjectOfType<DownloadOBB>(), "file://" + served); // a server that answers
            phone.Execute("tap Yes");

            Assert.StartsWith("scenes: First Scene", phone.Execute("show"));
            // A non-null main OBB path shows that the downloaded bytes were written where the boot
            // check looks.
            Assert.NotNull(GooglePlayDownloader.GetMainOBBPath(GooglePlayDownloader.GetExpansionFilePath()));
        }

        [Fact]
        public void NoQuitsTheGame()
        {
            Phone phone = Fresh.Boot();
            // Tapping No returns the marker text instead of an empty string, and it also sets
            // Phone.Quit.
            Assert.Equal("[the game quit]", phone.Execute("tap No"));
            Assert.True(phone.Quit);
        }
    }
}
