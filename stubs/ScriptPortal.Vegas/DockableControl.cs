// Stand-in for the host's DockableControl: a WinForms UserControl that the host docks. The host
// stand-in is already known when a derived constructor runs, so myVegas is set before it.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ScriptPortal.Vegas
{
    public class DockableControl : UserControl
    {
        protected Vegas myVegas;

        public DockableControl(string name)
        {
            DockName = name;
            myVegas = Vegas.COM;
        }

        /// <summary>The name FindDockView and ActivateDockView look the view up by.</summary>
        public string DockName { get; }

        public virtual Size DefaultFloatingSize { get; set; }

        public virtual uint DockWindowID { get; set; }

        public event EventHandler Closed;

        /// <summary>What the host does when the user closes the pane.</summary>
        public void Close()
        {
            Closed?.Invoke(this, EventArgs.Empty);
            Dispose();
        }
    }
}
