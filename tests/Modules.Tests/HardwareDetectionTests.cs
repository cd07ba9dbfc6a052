/*
 * Checks HardwareDetectionHolder's GPU-search confirmation prompt against two Vegas preferences,
 * answering any dialog through the AnswerDialogs hook.
 */
using ScriptPortal.Vegas;
using ScriptPortal.Vegas.Update;
using Xunit;

namespace Modules.Tests
{
    public class HardwareDetectionTests
    {
        /// <summary>
        /// Only refreshCache true with confirmed false asks, and every case returns true. Because
        /// the answer ticks DontAskAgain, the confirmation preference ends as confirmed || asked.
        /// </summary>
        [Theory]
        [InlineData(false, false, false)]
        [InlineData(false, true, false)]
        [InlineData(true, true, false)]
        [InlineData(true, false, true)]
        public void ConfirmationIsAskedOnlyWhenRefreshingTheCacheUnconfirmed(bool refreshCache, bool confirmed, bool asked)
        {
            var vegas = new Vegas();
            var module = new HardwareDetectionHolder();
            module.InitializeModule(vegas);
            vegas.SetPreference(TPreferenceBOOLType.OptimizeGpuSearchForRefreshCache, refreshCache);
            vegas.SetPreference(TPreferenceBOOLType.OptimizeGpuSearchForRefreshConfirmation, confirmed);
            bool wasAsked = false;
            vegas.AnswerDialogs = args => { wasAsked = true; args.DontAskAgain = true; };

            Assert.True(module.BringUpConfirmationDialog(vegas));
            Assert.Equal(asked, wasAsked);
            Assert.Equal(confirmed || asked, vegas.GetPreference(TPreferenceBOOLType.OptimizeGpuSearchForRefreshConfirmation));
        }

        /// <summary>
        /// A cancelled dialog makes BringUpConfirmationDialog return false. Confirmation stays
        /// unset even though DontAskAgain was ticked, so the next call asks again.
        /// </summary>
        [Fact]
        public void CancelAnswersFalseAndKeepsAsking()
        {
            var vegas = new Vegas();
            var module = new HardwareDetectionHolder();
            module.InitializeModule(vegas);
            vegas.SetPreference(TPreferenceBOOLType.OptimizeGpuSearchForRefreshCache, true);
            vegas.AnswerDialogs = args => { args.DontAskAgain = true; args.WasCancelled = true; };

            Assert.False(module.BringUpConfirmationDialog(vegas));
            Assert.False(vegas.GetPreference(TPreferenceBOOLType.OptimizeGpuSearchForRefreshConfirmation));
        }
    }
}
