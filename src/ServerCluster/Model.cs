/*
 * Describes the server as the client sees it: IClientImpl gathers one access object per kind of
 * record plus a licence check, and records such as ProjectLong, ProjectType, ProjectMeta and
 * ProjectExtension carry data through them. Most lists come through IListAccess.LoadAll. Projects
 * add single reads and writes, and relations add insert and delete.
 */
using System;
using System.Collections.Generic;
using PELDEBEX.ServerCluster.Access;
using PELDEBEX.ServerCluster.Entity;
using PELDEBEX.ServerCluster.Extension;
using PELDEBEX.ServerCluster.License;
using PELDEBEX.ServerCluster.MetaData;
using PELDEBEX.ServerCluster.Module;

namespace PELDEBEX.ServerCluster.Module
{
    public class ProjectType
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public bool IsDefault { get; set; }
        public int OrderIndex { get; set; }
        public int IconIndex { get; set; }
    }
}

namespace PELDEBEX.ServerCluster.MetaData
{
    public interface IEntityMeta
    {
        string Name { get; }
        /// <summary>The type (MetaType.Id) whose entities carry this field.</summary>
        Guid MetaTypeId { get; }
    }

    public class ProjectMeta : IEntityMeta
    {
        public string Name { get; set; }
        public Guid MetaTypeId { get; set; }
    }
}

namespace PELDEBEX.ServerCluster.Extension
{
    public class ProjectExtension
    {
        /// <summary>
        /// Starts empty, so entries can be added without a null check.
        /// </summary>
        public Dictionary<string, string> Extensions { get; set; } = new Dictionary<string, string>();
        public bool IsRemoved { get; set; }
    }
}

namespace PELDEBEX.ServerCluster.License
{
    public enum ClientFeatureType
    {
        ItemDependency,
        Skill,
        Reviewer,
        Criteria
    }
}

namespace PELDEBEX.ServerCluster.Client
{
    public class ProjectLong
    {
        public Entity.Project Project { get; set; }
        public Object.Entity OwnerEntity { get; set; }
        public IDictionary<Guid, ProjectProperty> Properties { get; set; }
        public IList<Object.Entity> BusinessEntities { get; set; }
        /// <summary>
        /// Starts empty, while the other lists here stay null until set.
        /// </summary>
        public IList<Object.Entity> MemberEntities { get; set; } = new List<Object.Entity>();
        public IList<ProjectMeta> ProjectMetas { get; set; }
        public ProjectExtension Extension { get; set; }
    }

    /// <summary>What the client asks of the PELDEBEX server.</summary>
    public interface IClientImpl
    {
        IProjectAccess ProjectDB { get; }
        IListAccess<ProjectType> ProjectTypeDB { get; }
        IProjectPropertyAccess ProjectPropertyDB { get; }
        IListAccess<ProjectMeta> ProjectMetaDB { get; }
        IServerSettingAccess ServerSettingDB { get; }
        IListAccess<User> UserDB { get; }
        IListAccess<Category> CategoryDB { get; }
        IListAccess<Party> CompanyDB { get; }
        IListAccess<Party> ContactDB { get; }
        IEntityRelationAccess EntityRelationDB { get; }
        /// <summary>
        /// Global.IsEnabled asks this on every call.
        /// </summary>
        bool IsLicensed(ClientFeatureType feature);
    }
}

namespace PELDEBEX.ServerCluster.Access
{
    public interface IListAccess<T>
    {
        /// <summary>
        /// CommonDB, CategoryDB and EntityRelationDB call this on every lookup, so its cost is paid
        /// each time.
        /// </summary>
        IList<T> LoadAll();
    }

    public interface IProjectAccess : IListAccess<Entity.Project>
    {
        Client.ProjectLong Read(Guid projectId);
        /// <summary>
        /// The returned ProjectLong is what ProjectDB.Insert passes back to its caller.
        /// </summary>
        Client.ProjectLong Insert(Client.ProjectLong projectLong);
        void Update(Client.ProjectLong projectLong);
    }

    public interface IProjectPropertyAccess
    {
        IDictionary<Guid, ProjectProperty> LoadAll();
    }

    public class ServerSetting
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public interface IServerSettingAccess
    {
        /// <summary>
        /// Administration reads the result through ?., treating a null setting as not allowed.
        /// </summary>
        ServerSetting Get(string key);
    }

    /// <summary>
    /// EntityRelationDB filters the full LoadAll list on the client rather than querying by entity.
    /// </summary>
    public interface IEntityRelationAccess : IListAccess<Object.EntityRelationItem>
    {
        void Insert(Object.EntityRelationItem relation);
        void Delete(Object.EntityRelationItem relation);
    }
}
