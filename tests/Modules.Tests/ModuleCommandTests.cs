/*
 * Loads the modules through the host's own LoadModules and checks that the pane commands track
 * their dock views.
 */
using System.IO;
using System.Linq;
using ScriptPortal.Vegas;
using Xunit;

namespace Modules.Tests
{
    public class ModuleCommandTests
    {
        // The modules are loaded the way the start loads them.
        internal static CustomCommand Load(Vegas vegas, string commandName)
        {
            // Single throws unless exactly one loaded command has this name; the loader's text
            // output is discarded.
            return Host.Program.LoadModules(vegas, TextWriter.Null).Single(c => c.Name == commandName);
        }

        /// <summary>
        /// Checked changes only on a menu popup and shows whether a dock view with the given name
        /// is loaded; CanAddToMenu is false for all four commands.
        /// </summary>
        [Theory]
        [InlineData("QuickStartPaneCommand", "QuickStartPane")]
        [InlineData("Text2SpeechPaneCommand", "Text-to-Speech")]
        [InlineData("HardwareDetectionGuiCommand", "HardwareDetectionGui")]
        [InlineData("MotionTrackGuiCommand", "MotionTrackGui")]
        public void CheckMarkFollowsTheLoadedPane(string commandName, string dockName)
        {
            var vegas = new Vegas();
            var command = Load(vegas, commandName);
            Assert.False(command.CanAddToMenu);

            command.RaiseMenuPopup();
            Assert.False(command.Checked);

            var pane = new DockableControl(dockName);
            vegas.LoadDockView(pane);
            command.RaiseMenuPopup();
            Assert.True(command.Checked);

            pane.Close();
            command.RaiseMenuPopup();
            Assert.False(command.Checked);
        }
    }
}
