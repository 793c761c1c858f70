// Stand-in for AdiIRC's plugin API (AdiIRCAPIv2.dll), which ships only inside the AdiIRC client:
// just the types and members that ColoredEmoji uses.
using System;

namespace AdiIRCAPIv2.Interfaces
{
    public interface IPlugin : IDisposable
    {
        String PluginName { get; }
        String PluginDescription { get; }
        String PluginAuthor { get; }
        String PluginVersion { get; }
        String PluginEmail { get; }
        void Initialize(IPluginHost host);
    }

    public interface IPluginHost
    {
        String ConfigFolder { get; }
        void HookCommand(String command, Delegates.RegisteredCommand handler);
    }

    public interface IWindow
    {
        void ExecuteCommand(String command);
        void OutputText(String text);
    }
}

namespace AdiIRCAPIv2.Delegates
{
    public delegate void RegisteredCommand(Arguments.Aliasing.RegisteredCommandArgs argument);
}

namespace AdiIRCAPIv2.Arguments.Aliasing
{
    public class RegisteredCommandArgs
    {
        public RegisteredCommandArgs(Interfaces.IWindow window)
        {
            Window = window;
        }

        public Interfaces.IWindow Window { get; }
    }
}

// ColoredEmoji imports these namespaces but uses none of their types; each holds one empty type so that it exists.
namespace AdiIRCAPIv2.EventArgs { internal class Placeholder { } }
namespace AdiIRCAPIv2.Enums { internal class Placeholder { } }
namespace AdiIRCAPIv2.Events { internal class Placeholder { } }
