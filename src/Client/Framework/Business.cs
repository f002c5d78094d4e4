/*
 * Sets out the client contracts that windows and access code share: the IEntityItem view of any
 * entity, static events that announce an updated item or a removed link, and the argument types
 * passed between forms and modules. Because the events are static, every subscriber hears every
 * raise, whatever the sender, and stays attached until it unsubscribes. ProjectGlobal holds
 * project types for the whole process. Actions hands a named action to a module.
 */
using System;
using System.Collections.Generic;
using PELDEBEX.Client.Framework.Main.BusinessPanel;
using PELDEBEX.Client.Framework.Main.BusinessPanel.EventArgs;
using PELDEBEX.ServerCluster.Module;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.Client.Framework
{
    /// <summary>The project types, loaded by the module Project.Modules.Global.</summary>
    public static class ProjectGlobal
    {
        /// <summary>
        /// Starts empty so it can be enumerated before loading; ProjectMetaTypes has no initializer
        /// and stays null until set.
        /// </summary>
        public static IList<ProjectType> ProjectTypes { get; set; } = new List<ProjectType>();
        public static IList<MetaType> ProjectMetaTypes { get; set; }
    }
}

namespace PELDEBEX.Client.Framework.Business
{
    public interface IEntityItem
    {
        EntityType EntityType { get; }
        Guid Id { get; }
        string Name { get; }
        bool IfSystem { get; }
        ServerCluster.Object.Entity Entity { get; }
    }

    public delegate void UpdateEntityItemEventHandler(object sender, IEntityItem item);

    public delegate void LinkEventHandler(object sender, LinkEventArgs e);

    public static class EntityItemEvents
    {
        /// <summary>
        /// Static, so a subscriber that never unsubscribes is kept reachable for the life of the
        /// process.
        /// </summary>
        public static event UpdateEntityItemEventHandler UpdateEntityItem;

        /// <summary>
        /// Does nothing when no handler is attached; the delegate is read once, so a handler
        /// removed during the call still runs for this raise.
        /// </summary>
        public static void OnUpdateEntityItem(object sender, IEntityItem item) => UpdateEntityItem?.Invoke(sender, item);
    }

    public static class EntityRelationEvents
    {
        public static event LinkEventHandler RemoveLink;

        /// <summary>
        /// Same pattern as OnUpdateEntityItem: a no-op without subscribers.
        /// </summary>
        public static void OnRemoveLink(object sender, LinkEventArgs e) => RemoveLink?.Invoke(sender, e);
    }
}

namespace PELDEBEX.Client.Framework.Main.BusinessPanel.EventArgs
{
    public class ParameterEventArgs<T> : System.EventArgs
    {
        public ParameterEventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; }
    }

    public class SelectItemsArgs : System.EventArgs
    {
        public SelectItemsArgs(EntityType entityType, IList<Business.IEntityItem> items)
        {
            EntityType = entityType;
            Items = items;
        }

        public EntityType EntityType { get; }
        /// <summary>
        /// Carries the selected items together with their type, so a handler need not inspect each
        /// item.
        /// </summary>
        public IList<Business.IEntityItem> Items { get; }
    }

    public class LinkEventArgs : System.EventArgs
    {
        public LinkEventArgs(EntityRelationItem entityRelation)
        {
            EntityRelation = entityRelation;
        }

        public EntityRelationItem EntityRelation { get; }
    }
}

namespace PELDEBEX.Client.Framework.Entity.EntityDetail.EventArgs
{
    public class NewFormArgs : System.EventArgs
    {
        public Business.IEntityItem ParentEntity { get; set; }
        public EntityRelationType RelationType { get; set; }
    }

    public class LoadFormArgs : System.EventArgs
    {
        public Business.IEntityItem Entity { get; set; }
    }
}

namespace PELDEBEX.Client.Framework.Default.EventArgs
{
    public class LoadOptionsArgs : System.EventArgs
    {
        public LoadOptionsArgs(bool modal, bool showToolbar, bool showSearch, bool showSystem, bool allowEdit,
            MultiSelectOptions multiSelect, object filter, object parent, object sort, object tag)
        {
            MultiSelect = multiSelect;
        }

        public MultiSelectOptions MultiSelect { get; }

        public class MultiSelectOptions
        {
            public MultiSelectOptions(bool multiSelect, IList<Business.IEntityItem> selectedItems)
            {
                SelectedItems = selectedItems;
            }

            public IList<Business.IEntityItem> SelectedItems { get; }
        }
    }
}

namespace PELDEBEX.Client.Entity.ActionLib
{
    public static class Actions
    {
        /// <summary>
        /// Returns the module's result unchanged, which is null when the module has no handler for
        /// the action.
        /// </summary>
        public static System.EventArgs PerformAction(IModule module, string action, object sender, System.EventArgs e) =>
            module.PerformAction(action, sender, e);

        public static class ActionTags
        {
            public static class CategoryListActionTags
            {
                /// <summary>
                /// Action names are plain strings, so this constant must match exactly the name the
                /// handling module registers.
                /// </summary>
                public const string AddProjectTag = "CategoryList.AddProjectTag";
            }
        }
    }
}
