/*
 * Loads project types from the server into shared static lists, sorted by OrderIndex, and mirrors
 * them as Id/Name meta types. Initialize runs the load once, then registers the same loader with
 * the default module so later events reload the lists.
 */
using System;
using System.Linq;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Framework.Attributes;
using PELDEBEX.ServerCluster.Module;
using PELDEBEX.Utils.Common;

namespace PELDEBEX.Client.Panel
{
    [Module("Project.Modules.Global")]
    public sealed class ProjectGlobalModule : BaseClass
    {
        /// <summary>
        /// Static, so every instance shares one lock and a load from Initialize cannot interleave
        /// with one from an event.
        /// </summary>
        static readonly object SyncRoot = new object();

        public override void Initialize()
        {
            base.Initialize();

            using (TimedLock.Lock(SyncRoot))
            {
                Init(string.Empty, this, EventArgs.Empty);
            }
            RegisterHandlers();
        }

        public override void RegisterHandlers()
        {
            base.RegisterHandlers();
            ModuleInfoCollection.DefaultModule.AddSupportedEvent(string.Empty,
                Init, true);
        }

        EventArgs Init(string action, object sender, EventArgs e)
        {
            using (TimedLock.Lock(SyncRoot))
            {
                // Types with OrderIndex 3 and 1 end up in the order 1, then 3.
                ProjectGlobal.ProjectTypes = ServerProvider.Server.ProjectTypeDB.LoadAll().OrderBy(p => p.OrderIndex).ToList();
                // The first load creates the list; later loads clear and refill that same list
                // object, so holders of a reference see the new items.
                if (ProjectGlobal.ProjectMetaTypes == null)
                {
                    ProjectGlobal.ProjectMetaTypes = ProjectGlobal.ProjectTypes.Select(t => new PELDEBEX.ServerCluster.Object.MetaType { Id = t.Id, Name = t.Name }).ToList();
                }
                else
                {
                    // Clear the existing list
                    ProjectGlobal.ProjectMetaTypes.Clear();

                    // Add the new items
                    foreach (var projectType in ProjectGlobal.ProjectTypes)
                    {
                        ProjectGlobal.ProjectMetaTypes.Add(new PELDEBEX.ServerCluster.Object.MetaType
                        {
                            Id = projectType.Id,
                            Name = projectType.Name
                        });
                    }
                }               
            }

            return EventArgs.Empty;
        }
    }
}
