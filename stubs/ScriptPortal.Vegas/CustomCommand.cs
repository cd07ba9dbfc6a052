// Stand-in for the host's custom-command API (ICustomCommandModule, CustomCommand, CommandCategory):
// the host loads a module, asks it for its commands, and raises Invoked and MenuPopup on them.
using System;
using System.Collections;

namespace ScriptPortal.Vegas
{
    public interface ICustomCommandModule
    {
        void InitializeModule(Vegas vegas);
        ICollection GetCustomCommands();
    }

    public enum CommandCategory
    {
        CommandCategoryMisc,
        Project,
        Tools,
        Plugins,
    }

    public class CustomCommand
    {
        public CustomCommand(CommandCategory category, string name)
        {
            Category = category;
            Name = name;
            DisplayName = name;
        }

        public CommandCategory Category { get; }
        public string Name { get; }
        public string DisplayName { get; set; }
        public bool Checked { get; set; }
        public bool CanAddToToolbar { get; set; } = true;
        public bool CanAddToMenu { get; set; } = true;
        public bool CanAddToKeybindings { get; set; } = true;

        public event EventHandler Invoked;
        public event EventHandler MenuPopup;

        /// <summary>What the host does when the command is chosen.</summary>
        public void RaiseInvoked()
        {
            Invoked?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>What the host does before it shows the menu that holds the command.</summary>
        public void RaiseMenuPopup()
        {
            MenuPopup?.Invoke(this, EventArgs.Empty);
        }
    }
}
