// Stand-in for the host's hub sign-in glue (auth provider, shared hub session info, the auto-login
// helper and the hub's page addresses). Sign-in is not rebuilt: the provider is never authenticated,
// so no auto-login address is ever handed out and the Text-to-Speech page address is not known.
using System;
using Magix.Hub.Sdk.SdkInterface;
using ScriptPortal.Vegas;

namespace ScriptPortal.Vegas.Browser
{
    public static class HubAuthProvider
    {
        class SignedOutProvider : IMxAuthProvider
        {
            public bool IsAuthenticated
            {
                get { return false; }
            }
        }

        public static IMxAuthProvider GetMxAuthProvider()
        {
            return new SignedOutProvider();
        }
    }

    public static class ExposedHubInfo
    {
        public static Uri AutoLoginUri { get; set; }
        public static string ProductKey { get; set; }
    }

    public class HubLoginDialog
    {
        readonly Vegas m_vegas;

        public HubLoginDialog(Vegas vegas, bool autoLogin, bool showDialog)
        {
            m_vegas = vegas;
        }

        /// <summary>
        /// Fetches the auto-login address for the signed-in user; with nobody signed in there is
        /// none, and AutoLoginUri stays unset.
        /// </summary>
        public void SynchrDoAutoLoginWork()
        {
            if (!MxHubUser.Instance.IsLoggedIn())
                m_vegas.LogEvent("Hub auto-login: not signed in");
        }
    }
}

namespace VegasUtilities
{
    public static class HubUtilities
    {
        /// <summary>The hub service is not rebuilt: no page address, so the control shows its offline page.</summary>
        public static string GetText2SpeechURL()
        {
            return null;
        }
    }
}
