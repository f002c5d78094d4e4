using System;
using System.Configuration;
using System.Windows.Forms;
using PELDEBEX.Client.Access.Cache;
using PELDEBEX.Client.Access.Cache.Shared;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Framework.Business;
using PELDEBEX.Client.Framework.Entity.EntityDetail.EventArgs;
using PELDEBEX.Client.SignIn;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Stub;

namespace PELDEBEX.Client
{
    public static class Program
    {
        /// <summary>
        /// No arguments: a new project of the signed-in user; "new &lt;EntityType&gt; &lt;id&gt; &lt;Link|Member&gt;": a new project
        /// under that parent; "load &lt;projectId&gt;": that project.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(Start(args));
        }

        /// <summary>Sets the client going and opens the project window.</summary>
        public static Form Start(string[] args)
        {
            ServerProvider.Server = new FileServer(ConfigurationManager.AppSettings["ServerDataFile"]);
            SignInService.SignIn(ConfigurationManager.AppSettings["LoginUser"]);
            ModuleInfoCollection.InstanceOf().InitializeModules();

            var module = ModuleInfoCollection.InstanceOf()["Entity.ProjectDetail"].CreateModule(null, false);
            Global.Global.FrmMain = (Form)module;
            if (args.Length == 2 && args[0] == "load")
            {
                var project = new EntityItem(EntityType.Project, Guid.Parse(args[1]), null);
                module.PerformAction("Load.Entity.ProjectLong", null, new LoadFormArgs { Entity = project });
            }
            else
            {
                IEntityItem parent = UserDB.UserFromUserId(Global.Global.LoginUserId);
                var relationType = EntityRelationType.Member;
                if (args.Length == 4 && args[0] == "new")
                {
                    parent = CommonDB.GetEntityItem(new ServerCluster.Object.Entity(
                        (EntityType)Enum.Parse(typeof(EntityType), args[1]), Guid.Parse(args[2])));
                    relationType = (EntityRelationType)Enum.Parse(typeof(EntityRelationType), args[3]);
                }
                module.PerformAction("New.Entity.ProjectLong", null, new NewFormArgs { ParentEntity = parent, RelationType = relationType });
            }
            return Global.Global.FrmMain;
        }
    }
}
