/*
 * Seeds the MCN module record once. It first checks whether a module with code "XTime.MCN" already
 * exists. If not, it builds a ModuleConfig with the module's applications, roles and per-client
 * navigation menus, serializes it to JSON and passes it to ModulesManager.CreateAsync. The
 * repository is used only for the existence check and the manager only for the create. The data
 * filter is switched off before the lookup. It runs as part of data seeding because it is
 * registered as an IDataSeedContributor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Data;
using Volo.Abp.DependencyInjection;
using Volo.Abp.MultiTenancy;
using QuaviNia.XTime.Module.Dtos;
using QuaviNia.XTime.Module.Module;
using QuaviNia.XTime.Module.Module.Manager;
using System.Linq.Expressions;
using QuaviNia.XTime.Helper;

namespace QuaviNia.XTime.MCN
{
    /// <summary>
    /// 模型数据初始化
    /// </summary>
    public class ModulesDataSeedContributor : IDataSeedContributor, ITransientDependency
    {
        /// <summary>
        /// Creates the module record from the serialized configuration; it is called once, at the
        /// end of SeedAsync.
        /// </summary>
        private readonly ModulesManager _modulesManager;
        /// <summary>
        /// Used to turn off the multi-tenant filter before the existence lookup.
        /// </summary>
        private readonly DataFilter _dataFilter;
        /// <summary>
        /// Queried by module code to decide whether seeding is needed at all.
        /// </summary>
        private readonly IModulesRepository _modulesRepository;
        /// <summary>  
        /// 构造方法  
        /// </summary>  
        /// <param name="modulesManager">模块管理类</param>  
        /// <param name="dataFilter">数据过滤器</param>
        /// <param name="modulesRepository">模块仓储</param>  
        public ModulesDataSeedContributor(ModulesManager modulesManager, DataFilter dataFilter, IModulesRepository modulesRepository)
        {
            _modulesManager = modulesManager;
            _dataFilter = dataFilter;
            _modulesRepository = modulesRepository;
        }

        /// <summary>  
        /// 执行添加数据  
        /// </summary>  
        /// <param name="context">数据种子上下文</param>  
        /// <returns></returns>  
        public async Task SeedAsync(DataSeedContext context)
        {
            Console.WriteLine("开始导入Modules");
            // With the IMultiTenant filter off, the lookup below sees module rows of every tenant,
            // so a module stored under any tenant counts as already present.
            _dataFilter.Disable<IMultiTenant>();

            var module = await _modulesRepository.GetListAsync(x => x.Code == "XTime.MCN").ConfigureAwait(false);
            // The code checked here is the same code passed to CreateAsync below, which makes the
            // seeder idempotent: once the module exists, each later run returns here without
            // writing anything.
            if (module.Any())
            {
                return;
            }
            // The config is built in memory and persisted only as JSON at the end, so nothing is
            // written if building it throws.
            ModuleConfig config = new ModuleConfig();
            config.Applications = new List<ModuleConfigApplication>();
            config.Roles = new List<ModuleConfigRole>();
            config.ClientNavigations = new List<ModuleConfigNavigation>();
            //应用
            List<ModuleConfigApplicationClient> mcnStudentClients = new List<ModuleConfigApplicationClient>();
            // Two applications are declared, each with a single client: a student H5 client under
            // MCNStudent and a teacher web client under MCNTeacher. The client code MCNTeacherWeb
            // is reused below to attach the teacher menu.
            mcnStudentClients.Add(new ModuleConfigApplicationClient() { Name = "MCN培训系统H5", Code = "MCNStudentH5" });
            config.Applications.Add(new ModuleConfigApplication() { Name = "MCN培训系统", Code = "MCNStudent", Clients = mcnStudentClients });
            List<ModuleConfigApplicationClient> mcnTeacherClients = new List<ModuleConfigApplicationClient>();
            mcnTeacherClients.Add(new ModuleConfigApplicationClient() { Name = "MCN导师系统Web", Code = "MCNTeacherWeb" });
            config.Applications.Add(new ModuleConfigApplication() { Name = "MCN导师系统", Code = "MCNTeacher", Clients = mcnTeacherClients });
            //角色
            List<ModuleConfigRole> roles = new List<ModuleConfigRole>();
            // The role names are equal to the two application codes declared above.
            roles.Add(new ModuleConfigRole() { Name = "MCNStudent" });
            roles.Add(new ModuleConfigRole() { Name = "MCNTeacher" });
            config.Roles = roles;
            //后台系统菜单
            List<ModuleConfigNavigationsDto> systemNavigations = new List<ModuleConfigNavigationsDto>();
            // The admin menu is a Site-type root with one Page-type child, whose PageFilePath
            // names the page to load; both require MCN.Admin.PlanAlbums. Each Code is a fresh
            // Guid, so codes differ between databases seeded separately.
            ModuleConfigNavigationsDto planNav = new ModuleConfigNavigationsDto() { Title = "培训计划", Code = Guid.NewGuid().ToString(), ICO = "", Url = "system", Parameter = string.Empty, Permission = "MCN.Admin.PlanAlbums", PageFilePath = "", TargetType = Enum.TargetType.Module, PageType = Enum.PageType.Site, IsShow = true, IsRecommend = true, CacheAble = true, Highlight = string.Empty, Redirect = string.Empty, Meta = string.Empty, Sort = 100, ChildNavigations = new List<ModuleConfigNavigationsDto>() };
            planNav.ChildNavigations.Add(new ModuleConfigNavigationsDto() { Title = "计划管理", Code = Guid.NewGuid().ToString(), ICO = "", Url = "page", Parameter = string.Empty, Permission = "MCN.Admin.PlanAlbums", PageFilePath = "mcn_pages_planalbums_index", TargetType = Enum.TargetType.Module, PageType = Enum.PageType.Page, IsShow = true, IsRecommend = true, CacheAble = true, Highlight = string.Empty, Redirect = string.Empty, Meta = string.Empty, Sort = 99 });
            systemNavigations.Add(planNav);
            ModuleConfigNavigation navigationSystem = new ModuleConfigNavigation();
            // Attaches the admin menu to the client code SystemManageWeb, which is not one of the
            // two clients declared in this config.
            navigationSystem.ApplicationClientCode = "SystemManageWeb";
            navigationSystem.IsHost = false;
            navigationSystem.Navigations = systemNavigations;
            config.ClientNavigations.Add(navigationSystem);

            //导师系统菜单
            List<ModuleConfigNavigationsDto> teacherNavigations = new List<ModuleConfigNavigationsDto>();
            // In the teacher menu tree, the MCN root has two Teacher-type branches, student
            // management and plan management. Each branch holds one Page-type leaf, and every node
            // requires MCN.Teacher.UserPlanAlbums.
            ModuleConfigNavigationsDto myStudentNav = new ModuleConfigNavigationsDto() { Title = "MCN", Code = Guid.NewGuid().ToString(), ICO = "", Url = "mcn", Parameter = string.Empty, Permission = "MCN.Teacher.UserPlanAlbums", PageFilePath = "", TargetType = Enum.TargetType.Content, PageType = Enum.PageType.Site, IsShow = true, IsRecommend = true, CacheAble = true, Highlight = string.Empty, Redirect = string.Empty, Meta = string.Empty, Sort = 100, ChildNavigations = new List<ModuleConfigNavigationsDto>() };
            ModuleConfigNavigationsDto studentManageNav = new ModuleConfigNavigationsDto() { Title = "学员管理", Code = Guid.NewGuid().ToString(), ICO = "tabler-user-cog", Url = "student", Parameter = string.Empty, Permission = "MCN.Teacher.UserPlanAlbums", PageFilePath = "default", TargetType = Enum.TargetType.Content, PageType = Enum.PageType.Teacher, IsShow = true, IsRecommend = true, CacheAble = true, Highlight = string.Empty, Redirect = string.Empty, Meta = string.Empty, Sort =100 };
            // ChildNavigations was left out of the initializer, so the list has to be created here
            // before a child can be added.
            studentManageNav.ChildNavigations = new List<ModuleConfigNavigationsDto>();
            // The {0} in Parameter is a composite-format placeholder; this seeder stores it
            // unformatted.
            studentManageNav.ChildNavigations.Add(new ModuleConfigNavigationsDto() { Title = "学员列表", Code = Guid.NewGuid().ToString(), ICO = "tabler-user-cog", Url = "page", Parameter = "?ChannelId={0}", Permission = "MCN.Teacher.UserPlanAlbums", PageFilePath = "mcn_pages_student_index", TargetType = Enum.TargetType.Content, PageType = Enum.PageType.Page, IsShow = true, IsRecommend = true, CacheAble = true, Highlight = string.Empty, Redirect = string.Empty, Meta = string.Empty, Sort =100 });
            myStudentNav.ChildNavigations.Add(studentManageNav);
            ModuleConfigNavigationsDto planManageNav = new ModuleConfigNavigationsDto() { Title = "计划管理", Code = Guid.NewGuid().ToString(), ICO = "tabler-brand-google-play", Url = "plan", Parameter = string.Empty, Permission = "MCN.Teacher.UserPlanAlbums", PageFilePath = "default", TargetType = Enum.TargetType.Content, PageType = Enum.PageType.Teacher, IsShow = true, IsRecommend = true, CacheAble = true, Highlight = string.Empty, Redirect = string.Empty, Meta = string.Empty, Sort = 100 };
            planManageNav.ChildNavigations = new List<ModuleConfigNavigationsDto>();
            planManageNav.ChildNavigations.Add(new ModuleConfigNavigationsDto() { Title = "计划专辑", Code = Guid.NewGuid().ToString(), ICO = "tabler-user-cog", Url = "album", Parameter = "?ChannelId={0}", Permission = "MCN.Teacher.UserPlanAlbums", PageFilePath = "mcn_pages_plan_index", TargetType = Enum.TargetType.Content, PageType = Enum.PageType.Page, IsShow = true, IsRecommend = true, CacheAble = true, Highlight = string.Empty, Redirect = string.Empty, Meta = string.Empty, Sort = 100 });
            myStudentNav.ChildNavigations.Add(planManageNav);

            ModuleConfigNavigation navigationTeacher = new ModuleConfigNavigation();
            // Binds this tree to the teacher web client declared in the applications above.
            navigationTeacher.ApplicationClientCode = "MCNTeacherWeb";
            navigationTeacher.IsHost = false;
            navigationTeacher.Navigations = new List<ModuleConfigNavigationsDto>();
            navigationTeacher.Navigations.Add(myStudentNav);
            config.ClientNavigations.Add(navigationTeacher);
            // The whole config travels as one JSON string argument, and the module is created with
            // Submit status and Business type. The module code passed here must stay equal to the
            // code checked at the top of SeedAsync, or each run would create another module.
            await _modulesManager.CreateAsync("MCN模块", "XTime.MCN", "MCN模块", "MCN模块", "admin@admin.example", "admin", "13888888888", string.Empty, JsonHelper.SerializeObject(config), string.Empty, Module.Enum.Module.Modules.ModuleStatus.Submit, Module.Enum.Module.Modules.ModuleType.Business, 10000).ConfigureAwait(false);
        }
    }
}
