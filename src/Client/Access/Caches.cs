/*
 * Gives the client its views of server data, with every lookup going through the one server
 * connection in ServerProvider.Server, which must be set before any of these members runs. Each
 * lookup asks the server for the whole list of a type and wraps the rows as EntityItem, UserItem
 * or CategoryItem. CommonDB picks the loader by entity type, and the per-type classes find single
 * items through it. Project updates and relation removals raise the framework's static events
 * after the server call, so open windows can reload. List-window settings are read from a JSON
 * file on first use and written back on demand.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using PELDEBEX.Client.Access.Cache.Shared;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Framework.Business;
using PELDEBEX.Client.Framework.Main.BusinessPanel.EventArgs;
using PELDEBEX.ServerCluster.Client;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.Client.Access.Proxy
{
    public static class ServerProvider
    {
        /// <summary>
        /// Every access class here reads this one property, so it must hold a connection before the
        /// first lookup or those lookups throw NullReferenceException.
        /// </summary>
        public static IClientImpl Server { get; set; }
    }
}

namespace PELDEBEX.Client.Access.Cache.Shared
{
    public class EntityItem : IEntityItem
    {
        public EntityItem(EntityType entityType, Guid id, string name, bool ifSystem = false)
        {
            EntityType = entityType;
            Id = id;
            Name = name;
            IfSystem = ifSystem;
        }

        public EntityType EntityType { get; }
        public Guid Id { get; }
        public string Name { get; }
        public bool IfSystem { get; }
        /// <summary>
        /// Built anew on each read, so two reads give separate objects carrying the same type and
        /// id.
        /// </summary>
        public ServerCluster.Object.Entity Entity => new ServerCluster.Object.Entity(EntityType, Id);
    }

    public class CategoryItem : EntityItem
    {
        public CategoryItem(Guid id, string name, string fullPath)
            : base(EntityType.Category, id, name)
        {
            FullPathWithoutAllCategories = fullPath;
        }

        /// <summary>The path from below the root ("All categories") down to this category.</summary>
        public string FullPathWithoutAllCategories { get; }
    }

    public static class CategoryDB
    {
        public const string PathSeparator = "\\";

        /// <summary>Every category but the root, with its path.</summary>
        public static IList<CategoryItem> Categories
        {
            get
            {
                // Keyed by id so each category's parent is found directly while building paths;
                // ToDictionary throws ArgumentException if the server returns two categories with
                // the same id.
                var all = ServerProvider.Server.CategoryDB.LoadAll().ToDictionary(c => c.Id);
                // Climbs parents recursively and stops below the root: a category whose parent is
                // missing, or is the root itself (empty ParentId), contributes only its name.
                // Example: root R, A under R, B under A gives the paths A and A\B.
                string PathOf(ServerCluster.Entity.Category c) =>
                    all.TryGetValue(c.ParentId, out var parent) && parent.ParentId != Guid.Empty
                        ? PathOf(parent) + PathSeparator + c.Name
                        : c.Name;
                // The root, the one with an empty ParentId, is left out; the rest are sorted by
                // path, and since a prefix sorts before longer strings a parent comes before its
                // children.
                return all.Values.Where(c => c.ParentId != Guid.Empty)
                    .Select(c => new CategoryItem(c.Id, c.Name, PathOf(c)))
                    .OrderBy(c => c.FullPathWithoutAllCategories).ToList();
            }
        }

        /// <summary>
        /// Rebuilds the whole list on each call; returns null when the id is unknown or is the
        /// root's.
        /// </summary>
        public static CategoryItem CategoryFromCategoryId(Guid categoryId) =>
            Categories.FirstOrDefault(c => c.Id == categoryId);
    }

    public static class CommonDB
    {
        /// <summary>
        /// Null when no item of that type has the id.
        /// </summary>
        public static IEntityItem GetEntityItem(ServerCluster.Object.Entity entity) =>
            ListAll(entity.EntityType).FirstOrDefault(i => i.Id == entity.Id);

        /// <summary>
        /// Can return several items sharing a name, and an empty list rather than null when none
        /// matches; the comparison follows the current culture.
        /// </summary>
        public static IList<IEntityItem> GetEntityItemsFromName(EntityType entityType, string name, bool ignoreCase) =>
            ListAll(entityType).Where(i => string.Equals(i.Name, name,
                ignoreCase ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture)).ToList();

        /// <summary>
        /// Each call asks the server for the full list of that type; nothing is kept between calls.
        /// </summary>
        private static IEnumerable<IEntityItem> ListAll(EntityType entityType)
        {
            var server = ServerProvider.Server;
            switch (entityType)
            {
                case EntityType.User:
                    return server.UserDB.LoadAll().Select(u => new UserItem(u));
                case EntityType.Project:
                    return server.ProjectDB.LoadAll().Select(p => new EntityItem(entityType, p.Id, p.Name));
                case EntityType.Category:
                    return CategoryDB.Categories;
                // Every type other than User, Project and Category is read as a party: Company
                // from CompanyDB and any other type from ContactDB. Only parties carry IsSystem;
                // the other items keep the default false.
                default:
                    var parties = entityType == EntityType.Company ? server.CompanyDB : server.ContactDB;
                    return parties.LoadAll().Select(p => new EntityItem(entityType, p.Id, p.Name, p.IsSystem));
            }
        }
    }

    public class UserItem : EntityItem
    {
        public UserItem(ServerCluster.Entity.User user)
            : base(EntityType.User, user.Id, user.Name)
        {
            ContactId = user.ContactId;
        }

        public Guid ContactId { get; }
    }
}

namespace PELDEBEX.Client.Access.Cache
{
    public static class UserDB
    {
        /// <summary>
        /// The User branch of CommonDB always builds UserItem, so the cast holds; an unknown id
        /// gives null.
        /// </summary>
        public static UserItem UserFromUserId(Guid userId) =>
            (UserItem)CommonDB.GetEntityItem(new ServerCluster.Object.Entity(EntityType.User, userId));
    }

    public static class ProjectDB
    {
        /// <summary>
        /// Returns what the server hands back and raises no update event, unlike Update.
        /// </summary>
        public static ProjectLong Insert(object sender, ProjectLong projectLong) =>
            ServerProvider.Server.ProjectDB.Insert(projectLong);

        /// <summary>Saves the project and tells every other window of it to reload.</summary>
        public static void Update(object sender, ProjectLong projectLong)
        {
            // The server save comes first so that the item looked up next, and sent with the
            // event, carries the saved name.
            ServerProvider.Server.ProjectDB.Update(projectLong);
            // If the project cannot be found after the save, the event is raised with a null item.
            EntityItemEvents.OnUpdateEntityItem(sender, ProjectFromProjectId(projectLong.Project.Id));
        }

        public static IEntityItem ProjectFromProjectId(Guid projectId) =>
            CommonDB.GetEntityItem(new ServerCluster.Object.Entity(EntityType.Project, projectId));
    }

    public static class EntityRelationDB
    {
        /// <summary>The ids of the entities of otherType related to the given one, in either direction.</summary>
        public static IEnumerable<Guid> ListAllIds(EntityType entityType, Guid id, EntityType otherType, EntityRelationType relationType)
        {
            // Loads every relation and filters on the client. Example: relation Project P1 (left)
            // to Project P2 (right); asking for P1 yields P2 and asking for P2 yields P1 through
            // the else branch. A relation linking P1 to itself yields P1 once, since the else
            // branch is then skipped.
            foreach (var r in ServerProvider.Server.EntityRelationDB.LoadAll().Where(r => r.Type == relationType))
            {
                if (r.LeftType == entityType && r.LeftId == id && r.RightType == otherType)
                    yield return r.RightId;
                else if (r.RightType == entityType && r.RightId == id && r.LeftType == otherType)
                    yield return r.LeftId;
            }
        }

        /// <summary>
        /// Matches through EntityRelationItem's Equals, which decides whether a separately built
        /// but equal relation is found.
        /// </summary>
        public static bool Contains(EntityRelationItem relation) =>
            ServerProvider.Server.EntityRelationDB.LoadAll().Contains(relation);

        /// <summary>
        /// Raises no event; windows on either side reload only when
        /// EntityRelation.UpdateRelatedEntities is called.
        /// </summary>
        public static void Insert(object sender, EntityRelationItem relation) =>
            ServerProvider.Server.EntityRelationDB.Insert(relation);

        public static void Delete(object sender, EntityRelationItem relation)
        {
            ServerProvider.Server.EntityRelationDB.Delete(relation);
            // The remove event follows the server delete and carries the relation object that was
            // passed in.
            EntityRelationEvents.OnRemoveLink(sender, new LinkEventArgs(relation));
        }
    }

    public static class EntityRelation
    {
        /// <summary>Tells the windows of both sides of a new relation to reload.</summary>
        public static void UpdateRelatedEntities(object sender, EntityRelationItem relation)
        {
            // Left end first, then right; an end that no longer resolves to an item is skipped, so
            // at most two events are raised.
            foreach (var side in new[] { new ServerCluster.Object.Entity(relation.LeftType, relation.LeftId),
                                         new ServerCluster.Object.Entity(relation.RightType, relation.RightId) })
            {
                var item = CommonDB.GetEntityItem(side);
                if (item != null)
                    EntityItemEvents.OnUpdateEntityItem(sender, item);
            }
        }
    }

    public class EntityListConfig
    {
        public bool TopMost { get; set; }
    }

    /// <summary>The list windows' settings, kept in the file that the setting ClientConfigFile names.</summary>
    public sealed class EntityList
    {
        /// <summary>
        /// Filled on the first InstanceOf call and kept for the life of the process.
        /// </summary>
        private static EntityList _instance;

        /// <summary>
        /// Only the first call reads the file; changes made to it afterwards are not seen until the
        /// process restarts.
        /// </summary>
        public static EntityList InstanceOf() => _instance ?? (_instance = Load());

        public static EntityListConfig Project => InstanceOf().ProjectConfig;

        public EntityListConfig ProjectConfig { get; set; } = new EntityListConfig();

        /// <summary>
        /// Serializes the whole object, ProjectConfig included, as indented JSON and replaces the
        /// file.
        /// </summary>
        public void SaveConfig() => File.WriteAllText(ConfigFile, JsonConvert.SerializeObject(this, Formatting.Indented));

        /// <summary>
        /// Resolved against the application folder, falling back to client-config.json when the
        /// setting is absent; a rooted path in the setting makes Path.Combine drop the folder.
        /// </summary>
        private static string ConfigFile => Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
            ConfigurationManager.AppSettings["ClientConfigFile"] ?? "client-config.json");

        /// <summary>
        /// A missing file gives defaults; properties absent from the file keep their initializer
        /// values, such as a fresh EntityListConfig.
        /// </summary>
        private static EntityList Load() => File.Exists(ConfigFile)
            ? JsonConvert.DeserializeObject<EntityList>(File.ReadAllText(ConfigFile))
            : new EntityList();
    }
}
