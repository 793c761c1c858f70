/*
 * Registers three commands that scan an Emoji folder and read each file name as dash-separated
 * hexadecimal code points, turning it into an emoji string. The load command writes one Emoticons
 * entry per file into config.ini, mapping that string to the image path. The unload command
 * removes the same entries, and the print command echoes each string. All three depend on
 * Initialize having set Host and emojiDir first.
 */
using System;
using AdiIRCAPIv2.Arguments;
using AdiIRCAPIv2.Arguments.Aliasing;
using AdiIRCAPIv2.EventArgs;
using AdiIRCAPIv2.Delegates;
using AdiIRCAPIv2.Enums;
using AdiIRCAPIv2.Events;
using AdiIRCAPIv2.Interfaces;
using System.IO;

namespace ColoredEmoji
{
    public class ColoredEmoji : IPlugin
    {
        /// <summary>
        /// Stays empty until Initialize fills it in.
        /// </summary>
        private String emojiDir = String.Empty;

        public String PluginDescription { get { return "Poor mans colored emojii"; } }

        public String PluginAuthor { get { return "Jane Doe"; } }

        public String PluginName { get { return "Colored Emojii"; } }
        public String PluginVersion { get { return "1.0"; } }
        public String PluginEmail { get { return "jane.doe@mail.example"; } }

        public IPluginHost Host { get; set; }

        public void Initialize(IPluginHost host)
        {
            this.Host = host;

            // Built from the parent path of the config folder, followed by Plugins and then Emoji.
            emojiDir = Path.Combine(Path.Combine(Path.GetDirectoryName(this.ConfigFolder()), "Plugins"), "Emoji");

            this.Host.HookCommand("/loademoji", LoadEmoji);
            this.Host.HookCommand("/unloademoji", UnloadEmoji);
            this.Host.HookCommand("/printemoji", PrintEmoji);
        }

        private void LoadEmoji(RegisteredCommandArgs argument)
        {
            int cnt = 0;
            foreach(String file in Directory.GetFiles(emojiDir))
            {
                String emoticon = String.Empty;
                // A name like 1f1fa-1f1f8 gives two tokens. Each is parsed as base 16, so 1f600
                // becomes 0x1F600, which converts to a two-char UTF-16 surrogate pair. The pieces
                // are then joined in order.
                String [] tokens = Path.GetFileNameWithoutExtension(file).Split('-');
                if (tokens.Length > 0)
                {
                    // This is raised before conversion, so the total also counts files whose names
                    // fail to parse below.
                    cnt++;
                    // convert to emojii
                    try
                    {
                        for (int i=0;i<tokens.Length;i++)
                        {
                            emoticon += Char.ConvertFromUtf32(Convert.ToInt32(tokens[i], 16));
                        }

                        // The key is Emoticon_ followed by the emoji string. The value is the file
                        // path, shortened by ReplacePath when it lies under the config folder.
                        argument.Window.ExecuteCommand(String.Format("/writeini \"{0}\" Emoticons Emoticon_{1} {2}",Path.Combine(Host.ConfigFolder, @"config.ini"), emoticon, this.ReplacePath(file)));
                    }
                    catch { // skip files whose names are not valid code points
                    }
                }
            }
            // Issued once, after the loop has written every entry.
            argument.Window.ExecuteCommand(@"/setoption");
            argument.Window.OutputText("Loaded " + cnt + " emojis");
        }

        private void UnloadEmoji(RegisteredCommandArgs argument)
        {
            int cnt = 0;
            foreach (String file in Directory.GetFiles(emojiDir))
            {
                String emoticon = String.Empty;
                String[] tokens = Path.GetFileNameWithoutExtension(file).Split('-');
                if (tokens.Length > 0)
                {
                    cnt++;
                    // convert to emojii
                    try
                    {
                        for (int i = 0; i < tokens.Length; i++)
                        {
                            emoticon += Char.ConvertFromUtf32(Convert.ToInt32(tokens[i], 16));
                        }

                        // Builds the key the same way LoadEmoji does, so each removal targets the
                        // entry written for that file.
                        argument.Window.ExecuteCommand(String.Format("/remini \"{0}\" Emoticons Emoticon_{1}", Path.Combine(ConfigFolder(), @"config.ini"), emoticon));
                    }
                    catch { // skip files whose names are not valid code points
                    }
                }
            }
            argument.Window.OutputText("Unloaded " + cnt + " emojis");
            argument.Window.ExecuteCommand(@"/setoption");
        }

        private void PrintEmoji(RegisteredCommandArgs argument)
        {
            foreach (String file in Directory.GetFiles(emojiDir))
            {
                String emoticon = String.Empty;
                String[] tokens = Path.GetFileNameWithoutExtension(file).Split('-');
                if (tokens.Length > 0)
                {
                    // convert to emojii
                    try
                    {
                        for (int i = 0; i < tokens.Length; i++)
                        {
                            emoticon += Char.ConvertFromUtf32(Convert.ToInt32(tokens[i], 16));
                        }
                    }
                    catch { // skip the rest of an invalid name
                    }

                    // The echo still runs after a failed parse and prints whatever code points
                    // were converted before the failure.
                    argument.Window.ExecuteCommand(@"/echo -gw2 " + emoticon);
                }
            }

        }

        private String ConfigFolder() { return this.Host.ConfigFolder; }

        /// <summary>
        /// Returns an empty string when the path equals the config folder and the unchanged path
        /// when it does not start with it. Otherwise it returns "." plus a separator and the
        /// remainder after the config folder prefix. Both checks ignore case.
        /// </summary>
        private String ReplacePath(String file)
        {
            if (String.Compare(file, ConfigFolder(), StringComparison.OrdinalIgnoreCase) == 0) return String.Empty;
            if (!file.StartsWith(ConfigFolder(), StringComparison.OrdinalIgnoreCase)) return file;
            return @"." + Path.DirectorySeparatorChar + file.Substring(ConfigFolder().Length);
        }

        public void Dispose()
        {
            
        }
    }
}
