// Stand-in for the PELDEBEX server, which can't be had here: an in-process server that keeps its data
// in a JSON file. A missing data file starts as a copy of the seed file shipped beside this one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using PELDEBEX.ServerCluster.Access;
using PELDEBEX.ServerCluster.Client;
using PELDEBEX.ServerCluster.Entity;
using PELDEBEX.ServerCluster.Extension;
using PELDEBEX.ServerCluster.License;
using PELDEBEX.ServerCluster.MetaData;
using PELDEBEX.ServerCluster.Module;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.ServerCluster.Stub
{
    /// <summary>Everything the server keeps.</summary>
    public sealed class ServerData
    {
        public List<ProjectType> ProjectTypes { get; set; } = new List<ProjectType>();
        public List<ProjectProperty> ProjectProperties { get; set; } = new List<ProjectProperty>();
        public List<ProjectMeta> ProjectMetas { get; set; } = new List<ProjectMeta>();
        public List<User> Users { get; set; } = new List<User>();
        public List<Party> Companies { get; set; } = new List<Party>();
        public List<Party> Contacts { get; set; } = new List<Party>();
        public List<Category> Categories { get; set; } = new List<Category>();
        public List<EntityRelationItem> Relations { get; set; } = new List<EntityRelationItem>();
        public Dictionary<string, string> Settings { get; set; } = new Dictionary<string, string>();
        public List<Entity.Project> Projects { get; set; } = new List<Entity.Project>();
        /// <summary>The custom-field values of each project.</summary>
        public Dictionary<Guid, Dictionary<string, string>> Extensions { get; set; } = new Dictionary<Guid, Dictionary<string, string>>();
    }

    public sealed class FileServer : IClientImpl, IProjectAccess, IProjectPropertyAccess, IServerSettingAccess, IEntityRelationAccess
    {
        public const string SeedFile = "ServerCluster.seed.json";

        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            Converters = { new StringEnumConverter() }
        };

        private readonly string _dataFile;
        private readonly ServerData _data;
        private readonly object _syncRoot = new object();

        public FileServer(string dataFile)
        {
            _dataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dataFile);
            if (!File.Exists(_dataFile))
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SeedFile), _dataFile);
            _data = JsonConvert.DeserializeObject<ServerData>(File.ReadAllText(_dataFile), JsonSettings);
        }

        public IProjectAccess ProjectDB => this;
        public IListAccess<ProjectType> ProjectTypeDB => new ListAccess<ProjectType>(this, _data.ProjectTypes);
        public IProjectPropertyAccess ProjectPropertyDB => this;
        public IListAccess<ProjectMeta> ProjectMetaDB => new ListAccess<ProjectMeta>(this, _data.ProjectMetas);
        public IServerSettingAccess ServerSettingDB => this;
        public IListAccess<User> UserDB => new ListAccess<User>(this, _data.Users);
        public IListAccess<Category> CategoryDB => new ListAccess<Category>(this, _data.Categories);
        public IListAccess<Party> CompanyDB => new ListAccess<Party>(this, _data.Companies);
        public IListAccess<Party> ContactDB => new ListAccess<Party>(this, _data.Contacts);
        public IEntityRelationAccess EntityRelationDB => this;

        /// <summary>The licence of this stand-in covers no feature.</summary>
        public bool IsLicensed(ClientFeatureType feature) => false;

        public ServerSetting Get(string key)
        {
            lock (_syncRoot)
                return _data.Settings.TryGetValue(key, out var value) ? new ServerSetting { Key = key, Value = value } : null;
        }

        IDictionary<Guid, ProjectProperty> IProjectPropertyAccess.LoadAll() =>
            Copy(_data.ProjectProperties).ToDictionary(p => p.Id);

        IList<Entity.Project> IListAccess<Entity.Project>.LoadAll() => Copy(_data.Projects);

        public ProjectLong Read(Guid projectId)
        {
            lock (_syncRoot)
            {
                var project = _data.Projects.FirstOrDefault(p => p.Id == projectId)
                              ?? throw new KeyNotFoundException($"There is no project {projectId}.");
                _data.Extensions.TryGetValue(projectId, out var extensions);
                return new ProjectLong
                {
                    Project = Copy(project),
                    OwnerEntity = new Object.Entity(EntityType.User, project.OwnerId),
                    Properties = ((IProjectPropertyAccess)this).LoadAll(),
                    BusinessEntities = RelatedTo(projectId, EntityRelationType.Link),
                    MemberEntities = RelatedTo(projectId, EntityRelationType.Member),
                    ProjectMetas = Copy(_data.ProjectMetas),
                    Extension = new ProjectExtension { Extensions = new Dictionary<string, string>(extensions ?? new Dictionary<string, string>()) }
                };
            }
        }

        /// <summary>Stores a new project under a new id; an auto-number ticket id gets the next number.</summary>
        public ProjectLong Insert(ProjectLong projectLong)
        {
            lock (_syncRoot)
            {
                var project = Copy(projectLong.Project);
                project.Id = Guid.NewGuid();
                var prefix = PELDEBEX.Client.Global.Global.PROJECT_AUTONUM_PREFIX;
                if (project.TicketId == prefix)
                {
                    var numbers = _data.Projects.Select(p => p.TicketId ?? string.Empty).Where(t => t.StartsWith(prefix))
                        .Select(t => int.TryParse(t.Substring(prefix.Length), out var n) ? n : 0);
                    project.TicketId = prefix + (numbers.DefaultIfEmpty(0).Max() + 1);
                }
                _data.Projects.Add(project);
                Store(project.Id, projectLong);
                return Read(project.Id);
            }
        }

        public void Update(ProjectLong projectLong)
        {
            lock (_syncRoot)
            {
                var index = _data.Projects.FindIndex(p => p.Id == projectLong.Project.Id);
                if (index < 0)
                    throw new KeyNotFoundException($"There is no project {projectLong.Project.Id}.");
                _data.Projects[index] = Copy(projectLong.Project);
                Store(projectLong.Project.Id, projectLong);
            }
        }

        IList<EntityRelationItem> IListAccess<EntityRelationItem>.LoadAll()
        {
            lock (_syncRoot)
                return _data.Relations.ToList();
        }

        public void Insert(EntityRelationItem relation)
        {
            lock (_syncRoot)
            {
                _data.Relations.Add(relation);
                Save();
            }
        }

        public void Delete(EntityRelationItem relation)
        {
            lock (_syncRoot)
            {
                _data.Relations.Remove(relation);
                Save();
            }
        }

        /// <summary>Keeps the project's relations and custom fields, and writes the data file.</summary>
        private void Store(Guid projectId, ProjectLong projectLong)
        {
            _data.Relations.RemoveAll(r => r.LeftType == EntityType.Project && r.LeftId == projectId);
            foreach (var (entities, type) in new[] { (projectLong.BusinessEntities, EntityRelationType.Link), (projectLong.MemberEntities, EntityRelationType.Member) })
            {
                foreach (var entity in entities ?? new List<Object.Entity>())
                    _data.Relations.Add(new EntityRelationItem(EntityType.Project, projectId, entity.EntityType, entity.Id, type));
            }
            _data.Extensions[projectId] = new Dictionary<string, string>(projectLong.Extension?.Extensions ?? new Dictionary<string, string>());
            Save();
        }

        private IList<Object.Entity> RelatedTo(Guid projectId, EntityRelationType type) =>
            _data.Relations.Where(r => r.Type == type && r.LeftType == EntityType.Project && r.LeftId == projectId)
                .Select(r => new Object.Entity(r.RightType, r.RightId)).ToList();

        private void Save() => File.WriteAllText(_dataFile, JsonConvert.SerializeObject(_data, JsonSettings));

        private T Copy<T>(T value)
        {
            lock (_syncRoot)
                return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value, JsonSettings), JsonSettings);
        }

        private sealed class ListAccess<T> : IListAccess<T>
        {
            private readonly FileServer _server;
            private readonly List<T> _items;

            public ListAccess(FileServer server, List<T> items)
            {
                _server = server;
                _items = items;
            }

            public IList<T> LoadAll() => _server.Copy(_items);
        }
    }
}
