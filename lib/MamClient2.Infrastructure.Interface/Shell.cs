using System.Drawing;
using Mam.Server;
using Microsoft.Practices.CompositeUI.Commands;

namespace MamClient2.Infrastructure.Interface
{
    /// <summary>
    /// The client's way to the server, served by the shell.
    /// </summary>
    public interface IClientEntrance
    {
        IServerHandle ServerHandle { get; }
    }

    /// <summary>
    /// The shell's menus and tool bar, served by the shell.
    /// </summary>
    public interface IShellUIExtensionService
    {
        void AddTopMenu(string text);

        void AddToolBarSeparator();

        /// <summary>
        /// Adds a menu item under the top menu and a tool bar button, both invokers of the command.
        /// </summary>
        void AddSubmenuItemAndButton(string menu, Command command, string text, Image image);
    }

    public static class GlobalInfos
    {
        /// <summary>
        /// The signed-in user; set by the shell.
        /// </summary>
        public static int CurrentUserId { get; set; }
    }

    public static class PartNames
    {
        public const string UploadMats = "UploadMats";
    }
}
