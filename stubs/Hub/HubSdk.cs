// Stand-in for the hub SDK: the asset database watcher and the hub user. Sign-in is not rebuilt, so the
// user is never signed in; the asset manager raises ChangeEvent when a file of its database folder changes.
using System;
using System.IO;

namespace Magix.Hub.Sdk.SdkInterface
{
    public interface IMxAuthProvider
    {
        bool IsAuthenticated { get; }
    }

    public class MxHubUser
    {
        IMxAuthProvider m_provider;

        public static MxHubUser Instance { get; } = new MxHubUser();

        public void SetAuthenticationProvider(IMxAuthProvider provider)
        {
            m_provider = provider;
        }

        public bool IsLoggedIn()
        {
            return m_provider != null && m_provider.IsAuthenticated;
        }
    }

    public class MxAssetManager
    {
        readonly FileSystemWatcher m_watcher;

        public event Action ChangeEvent;

        public MxAssetManager(string dbName, string dbPath, bool readOnly)
        {
            // The watcher takes the folder as the system spells it.
            dbPath = dbPath.Replace('\\', Path.DirectorySeparatorChar);
            Directory.CreateDirectory(dbPath);
            m_watcher = new FileSystemWatcher(dbPath) { IncludeSubdirectories = true };
            m_watcher.Changed += OnChanged;
            m_watcher.Created += OnChanged;
            m_watcher.Deleted += OnChanged;
            m_watcher.Renamed += OnChanged;
            m_watcher.EnableRaisingEvents = true;
        }

        void OnChanged(object sender, FileSystemEventArgs e)
        {
            ChangeEvent?.Invoke();
        }
    }
}
