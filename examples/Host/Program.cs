// The start: it plays the host editor's part for the command modules. It creates the host stand-in,
// loads every ICustomCommandModule class found beside it, lists the commands, and runs one by name:
//   Host.exe                         lists the commands
//   Host.exe <CommandName> [input]   raises the command's MenuPopup and Invoked, then prints what happened
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ScriptPortal.Vegas;

namespace Host
{
    public static class Program
    {
        static int Main(string[] args)
        {
            Vegas vegas = new Vegas();
            List<CustomCommand> commands = LoadModules(vegas, Console.Out);
            if (args.Length == 0)
                return 0;

            CustomCommand chosen = commands.FirstOrDefault(c => c.Name == args[0]);
            if (chosen == null)
            {
                Console.WriteLine("No command named " + args[0]);
                return 2;
            }
            ProjectInput.Load(vegas, args.Skip(1).FirstOrDefault());
            Run("MenuPopup", chosen.RaiseMenuPopup);
            Run("Invoked", chosen.RaiseInvoked);
            ProjectInput.Print(vegas);

            Console.WriteLine("Checked: " + chosen.Checked);
            Console.WriteLine("Dock views: " + string.Join(", ", vegas.DockViews.Select(v => v.DockName)));
            Console.WriteLine("Posted frame commands: " + string.Join(", ", vegas.PostedFrameCommands));
            Console.WriteLine("Log:");
            foreach (string line in vegas.LoggedEvents)
                Console.WriteLine("  " + line);
            return 0;
        }

        /// <summary>Loads every module beside the start into the host and lists their commands.</summary>
        public static List<CustomCommand> LoadModules(Vegas vegas, TextWriter output)
        {
            List<CustomCommand> commands = new List<CustomCommand>();
            foreach (Type type in ModuleTypes())
            {
                ICustomCommandModule module = (ICustomCommandModule)Activator.CreateInstance(type);
                module.InitializeModule(vegas);
                foreach (CustomCommand command in module.GetCustomCommands())
                {
                    commands.Add(command);
                    output.WriteLine("{0}: {1} \"{2}\" ({3})", type.FullName, command.Name, command.DisplayName, command.Category);
                }
            }
            vegas.RaiseAppInitialized();
            return commands;
        }

        // Runs one event the way the host does; what fails is printed, not hidden.
        static void Run(string name, Action raise)
        {
            Console.WriteLine("-> " + name);
            try
            {
                raise();
            }
            catch (Exception e)
            {
                string message = e.GetType().FullName + ": " + e.Message;
                if (e is TypeLoadException || e is FileNotFoundException)
                    message += " (this path needs WPF: Mono has no PresentationFramework or WindowsFormsIntegration)";
                Console.WriteLine("   " + name + " threw " + message);
            }
        }

        static IEnumerable<Type> ModuleTypes()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string path in Directory.GetFiles(folder, "*.dll").OrderBy(p => p))
            {
                Type[] types;
                try
                {
                    types = Assembly.LoadFrom(path).GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                catch (BadImageFormatException)
                {
                    continue;
                }
                foreach (Type type in types.Where(IsModule))
                    yield return type;
            }
        }

        // A type whose fields name WPF types can't be loaded under Mono; it is no module either.
        static bool IsModule(Type type)
        {
            try
            {
                return type.IsClass && !type.IsAbstract && typeof(ICustomCommandModule).IsAssignableFrom(type);
            }
            catch (TypeLoadException)
            {
                return false;
            }
        }
    }
}
