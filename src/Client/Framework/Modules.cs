/*
 * Builds a module registry by reflection: on first use ModuleInfoCollection scans its own assembly
 * for classes with ModuleAttribute, keeping one ModuleInfo per class and one per package for
 * lookup by package name. ModuleInfo creates and tracks instances, reusing a live one unless the
 * attribute allows several, and drops windows once disposed. Each module, window or not, holds a
 * SupportedActions table from action names to handlers; PerformAction runs them in order and
 * returns the last non-null result. InitializeModules creates the windowless modules and runs
 * their Initialize.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PELDEBEX.Client.Framework.Attributes;
using PELDEBEX.Client.Framework.Main.BusinessPanel;

namespace PELDEBEX.Client.Framework.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ModuleAttribute : Attribute
    {
        public ModuleAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
        /// <summary>
        /// False by default, so CreateModule hands back the live instance instead of building a
        /// second one.
        /// </summary>
        public bool AllowMultipleInstances { get; set; }
    }
}

namespace PELDEBEX.Client.Framework.Main.BusinessPanel
{
    /// <summary>
    /// A handler may return null to leave the result of earlier handlers standing.
    /// </summary>
    public delegate System.EventArgs ActionHandler(string action, object sender, System.EventArgs e);

    public interface IModule : IDisposable
    {
        /// <summary>Runs the handlers registered for the action; null when none is.</summary>
        System.EventArgs PerformAction(string action, object sender, System.EventArgs e);
        DialogResult ShowUI(bool modal, IWin32Window owner, bool topMost);
    }
}

namespace PELDEBEX.Client.Framework
{
    /// <summary>The handlers a module registered, by action name.</summary>
    internal sealed class SupportedActions
    {
        /// <summary>
        /// Each list keeps registration order, which is the order Perform runs the handlers in.
        /// </summary>
        private readonly Dictionary<string, List<ActionHandler>> _handlers = new Dictionary<string, List<ActionHandler>>();

        public void Add(string action, ActionHandler handler, bool append)
        {
            // append false replaces every handler already under the name; append true adds to
            // them. Example: adding h1 and h2 with append true, then h3 with append false, leaves
            // only h3.
            if (!append || !_handlers.ContainsKey(action))
                _handlers[action] = new List<ActionHandler>();
            _handlers[action].Add(handler);
        }

        public System.EventArgs Perform(string action, object sender, System.EventArgs e)
        {
            System.EventArgs result = null;
            if (_handlers.TryGetValue(action, out var handlers))
            {
                // Runs over a copy, so a handler may add or replace handlers for this action
                // without breaking the loop; such changes take effect from the next Perform.
                foreach (var handler in handlers.ToList())
                    result = handler(action, sender, e) ?? result;
            }
            // Also null for an action name that was never registered.
            return result;
        }
    }

    /// <summary>A module without a window.</summary>
    public class BaseClass : IModule
    {
        private readonly SupportedActions _actions = new SupportedActions();

        /// <summary>
        /// Run by InitializeModules once the module has been created.
        /// </summary>
        public virtual void Initialize()
        {
        }

        public virtual void RegisterHandlers()
        {
        }

        /// <summary>
        /// Same registration as BaseForm.AddSupportedAction under another name.
        /// </summary>
        public void AddSupportedEvent(string name, ActionHandler handler, bool append) => _actions.Add(name, handler, append);

        public System.EventArgs PerformAction(string action, object sender, System.EventArgs e) => _actions.Perform(action, sender, e);

        /// <summary>
        /// A windowless module has nothing to show, so the result is always None.
        /// </summary>
        public DialogResult ShowUI(bool modal, IWin32Window owner, bool topMost) => DialogResult.None;

        public void Dispose()
        {
        }
    }

    /// <summary>A module that is a window.</summary>
    public class BaseForm : Form, IModule
    {
        private readonly SupportedActions _actions = new SupportedActions();

        public virtual void RegisterHandlers()
        {
        }

        public void AddSupportedAction(string action, ActionHandler handler, bool append) => _actions.Add(action, handler, append);

        public System.EventArgs PerformAction(string action, object sender, System.EventArgs e) => _actions.Perform(action, sender, e);

        public DialogResult ShowUI(bool modal, IWin32Window owner, bool topMost)
        {
            // Only ever switches TopMost on: passing false leaves an already top-most form as it
            // is.
            TopMost |= topMost;
            // Modal blocks until the form closes and returns its result; non-modal shows the form
            // and returns None at once.
            if (modal)
                return ShowDialog(owner);
            Show(owner);
            return DialogResult.None;
        }
    }

    /// <summary>The modules of one package: the part of a module's name before ".Modules.".</summary>
    public sealed class ModuleInfo
    {
        /// <summary>
        /// Every instance this info has created, pruned of disposed forms each time LiveInstances
        /// runs.
        /// </summary>
        private readonly List<IModule> _instances = new List<IModule>();

        internal ModuleInfo(Type type, ModuleAttribute attribute)
        {
            Type = type;
            Attribute = attribute;
        }

        public Type Type { get; }
        public ModuleAttribute Attribute { get; }

        /// <summary>The first live instance, created when there is none.</summary>
        public IModule PrimaryModule => LiveInstances().FirstOrDefault() ?? CreateModule(null, false);

        /// <summary>Creates the module, handing args to its constructor; a single-instance module that lives is reused.</summary>
        public IModule CreateModule(System.EventArgs args, bool showUI)
        {
            // A live single-instance module is reused, and args are then ignored.
            var module = Attribute.AllowMultipleInstances ? null : LiveInstances().FirstOrDefault();
            if (module == null)
            {
                // With args, the type needs a public constructor taking that argument, otherwise
                // Activator throws MissingMethodException.
                module = (IModule)(args == null ? Activator.CreateInstance(Type) : Activator.CreateInstance(Type, args));
                _instances.Add(module);
            }
            if (showUI)
                module.ShowUI(false, Global.Global.FrmMain, false);
            return module;
        }

        private IEnumerable<IModule> LiveInstances()
        {
            // Only disposed Forms count as gone; a windowless module stays listed once created.
            _instances.RemoveAll(m => m is Form form && form.IsDisposed);
            return _instances;
        }
    }

    public sealed class ModuleInfoCollection
    {
        private static ModuleInfoCollection _instance;
        /// <summary>
        /// One entry per package, the first module found for it; later modules of the same package
        /// are reached only through _modules.
        /// </summary>
        private readonly Dictionary<string, ModuleInfo> _packages = new Dictionary<string, ModuleInfo>();
        private readonly List<ModuleInfo> _modules = new List<ModuleInfo>();

        private ModuleInfoCollection()
        {
            // Only this assembly is scanned, and GetTypes gives no promised order, so which module
            // becomes a package's first is not fixed.
            foreach (var type in typeof(ModuleInfoCollection).Assembly.GetTypes())
            {
                var attribute = type.GetCustomAttribute<ModuleAttribute>();
                if (attribute == null)
                    continue;
                var info = new ModuleInfo(type, attribute);
                _modules.Add(info);
                var end = attribute.Name.IndexOf(".Modules.", StringComparison.Ordinal);
                // Example: Project.Modules.Global gives the package Project; a name without
                // .Modules. is its own package.
                var package = end < 0 ? attribute.Name : attribute.Name.Substring(0, end);
                if (!_packages.ContainsKey(package))
                    _packages[package] = info;
            }
        }

        /// <summary>The module that framework-wide events are registered with.</summary>
        public static BaseClass DefaultModule { get; } = new BaseClass();

        /// <summary>
        /// The reflection scan runs on the first call only.
        /// </summary>
        public static ModuleInfoCollection InstanceOf() => _instance ?? (_instance = new ModuleInfoCollection());

        /// <summary>
        /// Throws KeyNotFoundException for a package no module belongs to.
        /// </summary>
        public ModuleInfo this[string package] => _packages[package];

        /// <summary>Creates and initializes every module that has no window.</summary>
        public void InitializeModules()
        {
            // Every BaseClass-derived module is created through CreateModule, so it is tracked
            // and, when single-instance, reused; a second call runs Initialize again on the same
            // instances.
            foreach (var info in _modules.Where(i => typeof(BaseClass).IsAssignableFrom(i.Type)))
                ((BaseClass)info.CreateModule(null, false)).Initialize();
        }
    }
}
