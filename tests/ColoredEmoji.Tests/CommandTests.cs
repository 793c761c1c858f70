using System;
using System.IO;
using System.Linq;
using Xunit;

namespace ColoredEmoji.Tests
{
    // Runs the stand-in client as a user does, on a new config folder whose Plugins/Emoji holds
    // a one-code-point file, a two-code-point file and a file whose name is not hex.
    public class CommandTests : IDisposable
    {
        /// <summary>
        /// Ends with a separator, so the expected lines join it to "config.ini" directly, as the
        /// client's ConfigFolder also ends with one.
        /// </summary>
        private readonly String config = Directory.CreateTempSubdirectory().FullName + Path.DirectorySeparatorChar;

        public CommandTests()
        {
            String emojiDir = Directory.CreateDirectory(Path.Combine(config, "Plugins", "Emoji")).FullName;
            foreach (String name in new[] { "1f600.png", "1f1e9-1f1ea.png", "notes.txt" })
            {
                // Empty contents: the expected lines depend only on the file names.
                File.WriteAllBytes(Path.Combine(emojiDir, name), new byte[0]);
            }
        }

        public void Dispose()
        {
            Directory.Delete(config, true);
        }

        // The lines after the plugin's own line; those that come from files are sorted, as Directory.GetFiles has no fixed order.
        private String[] Run(String command, int fileLines)
        {
            StringWriter output = new StringWriter();
            // One input line, so Main returns after the one command.
            Console.SetIn(new StringReader(command + "\n"));
            Console.SetOut(output);
            AdiIRC.Program.Main(new[] { config });
            String[] lines = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal("Colored Emojii 1.0: Poor mans colored emojii, by Jane Doe <jane.doe@mail.example>", lines[0]);
            // Ordinal order puts the flag line before the face line, since its first UTF-16 unit
            // 0xD83C is below 0xD83D.
            return lines.Skip(1).Take(fileLines).OrderBy(line => line, StringComparer.Ordinal).Concat(lines.Skip(1 + fileLines)).ToArray();
        }

        [Fact]
        public void LoadEmojiWritesEachEmojiWithItsPathRelativeToTheConfigFolder()
        {
            // The count includes notes.txt, though only two files get an emoticon line.
            Assert.Equal(new[]
            {
                "/writeini \"" + config + "config.ini\" Emoticons Emoticon_🇩🇪 ./Plugins/Emoji/1f1e9-1f1ea.png",
                "/writeini \"" + config + "config.ini\" Emoticons Emoticon_😀 ./Plugins/Emoji/1f600.png",
                "/setoption",
                "Loaded 3 emojis",
            }, Run("/loademoji", 2));
        }

        [Fact]
        public void UnloadEmojiRemovesEachEmoji()
        {
            // Here the count line comes before /setoption, the reverse of loading.
            Assert.Equal(new[]
            {
                "/remini \"" + config + "config.ini\" Emoticons Emoticon_🇩🇪",
                "/remini \"" + config + "config.ini\" Emoticons Emoticon_😀",
                "Unloaded 3 emojis",
                "/setoption",
            }, Run("/unloademoji", 2));
        }

        [Fact]
        public void PrintEmojiEchoesEachFile()
        {
            // notes.txt echoes empty text, which sorts first, so all three files count as file
            // lines.
            Assert.Equal(new[] { "/echo -gw2 ", "/echo -gw2 🇩🇪", "/echo -gw2 😀" }, Run("/printemoji", 3));
        }
    }
}
