// Stand-in for the AdiIRC client: loads the ColoredEmoji plugin and runs its commands from standard input.
// It prints the commands that the plugin asks it to run and does not carry them out.
using System;
using System.Collections.Generic;
using System.IO;
using AdiIRCAPIv2.Arguments.Aliasing;
using AdiIRCAPIv2.Delegates;
using AdiIRCAPIv2.Interfaces;

namespace AdiIRC
{
    public class Program : IPluginHost, IWindow
    {
        private readonly Dictionary<String, RegisteredCommand> commands = new Dictionary<String, RegisteredCommand>();

        public String ConfigFolder { get; private set; }

        public static void Main(String[] args)
        {
            Program client = new Program();
            client.ConfigFolder = Path.TrimEndingDirectorySeparator(Path.GetFullPath(args[0])) + Path.DirectorySeparatorChar;

            IPlugin plugin = new ColoredEmoji.ColoredEmoji();
            plugin.Initialize(client);
            Console.WriteLine(String.Format("{0} {1}: {2}, by {3} <{4}>", plugin.PluginName, plugin.PluginVersion, plugin.PluginDescription, plugin.PluginAuthor, plugin.PluginEmail));

            String line;
            while ((line = Console.ReadLine()) != null)
            {
                // Only the first word of the line picks the handler, and the rest of the line is
                // dropped; AdiIRC itself hands the typed command text to the handler through its
                // arguments.
                String command = line.Trim().Split(' ')[0];
                if (client.commands.TryGetValue(command, out RegisteredCommand handler))
                {
                    handler(new RegisteredCommandArgs(client));
                }
                else
                {
                    Console.WriteLine("Unknown command: " + command);
                }
            }
            plugin.Dispose();
        }

        public void HookCommand(String command, RegisteredCommand handler)
        {
            commands[command] = handler;
        }

        public void ExecuteCommand(String command)
        {
            Console.WriteLine(command);
        }

        public void OutputText(String text)
        {
            Console.WriteLine(text);
        }
    }
}
