using System.Linq;
using QuickStartHolder;
using ScriptPortal.Vegas;
using Xunit;

namespace Modules.Tests
{
    public class QuickStartTests
    {
        [Fact]
        public void RegistersItsCommandAndChecksItWhileThePaneIsLoaded()
        {
            var vegas = new Vegas();
            var module = new QuickStartHolderModule();
            module.InitializeModule(vegas);
            var command = module.GetCustomCommands().Cast<CustomCommand>().Single();
            Assert.Equal("QuickStartPaneCommand", command.Name);
            Assert.False(command.CanAddToMenu);

            command.RaiseMenuPopup();
            Assert.False(command.Checked);

            var pane = new DockableControl("QuickStartPane");
            vegas.LoadDockView(pane);
            command.RaiseMenuPopup();
            Assert.True(command.Checked);

            pane.Close();
            command.RaiseMenuPopup();
            Assert.False(command.Checked);
        }
    }
}
