/*
 * Checks that the text-to-speech module's update command and its hub-database change handling do
 * nothing visible while no pane is open.
 */
using System;
using System.IO;
using System.Threading;
using Magix.Hub.Sdk.SdkInterface;
using ScriptPortal.Vegas;
using Xunit;

namespace Modules.Tests
{
    public class Text2SpeechTests
    {
        [Fact]
        public void UpdateWithNoPaneOpenChangesNothing()
        {
            var vegas = new Vegas();
            var update = ModuleCommandTests.Load(vegas, "Text2SpeechPaneUpdate");

            update.RaiseInvoked();

            Assert.Empty(vegas.LoggedEvents);
            Assert.Empty(vegas.DockViews);
        }

        [Fact]
        public void HubDatabaseChangeWithNoPaneOpenIsHandled()
        {
            var vegas = new Vegas();
            ModuleCommandTests.Load(vegas, "Text2SpeechPaneCommand");
            string hubDBPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"VEGAS\HubDB");
            var changed = new ManualResetEvent(false);
            // A separate asset manager on the same HubDB folder signals when it sees the change,
            // which writing a file there triggers.
            new MxAssetManager("VegasDMAM", hubDBPath, false).ChangeEvent += () => changed.Set();

            File.WriteAllText(Path.Combine(hubDBPath, "test-change.txt"), DateTime.Now.ToString("O"));

            Assert.True(changed.WaitOne(5000));
            // The extra 500 ms gives the module's own handler time to run before the checks that
            // nothing was logged, no dock view opened and no hub user is logged in.
            Thread.Sleep(500);
            Assert.Empty(vegas.LoggedEvents);
            Assert.Empty(vegas.DockViews);
            Assert.False(MxHubUser.Instance.IsLoggedIn());
        }
    }
}
