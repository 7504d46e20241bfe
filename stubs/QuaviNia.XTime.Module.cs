// Stand-in for the product's sibling module QuaviNia.XTime.Module, written from what this module's
// seeder calls: the module config types it fills, the module entity, its in-memory repository and
// the manager that stores a module row.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Services;
using QuaviNia.XTime.Module.Enum.Module.Modules;

namespace QuaviNia.XTime.Module.Enum.Module.Modules
{
    public enum ModuleStatus
    {
        Submit
    }

    public enum ModuleType
    {
        Business
    }
}

namespace QuaviNia.XTime.Module.Dtos
{
    public class ModuleConfigNavigationsDto
    {
        public string Title { get; set; }
        public string Code { get; set; }
        public string ICO { get; set; }
        public string Url { get; set; }
        public string Parameter { get; set; }
        public string Permission { get; set; }
        public string PageFilePath { get; set; }
        public MCN.Enum.TargetType TargetType { get; set; }
        public MCN.Enum.PageType PageType { get; set; }
        public bool IsShow { get; set; }
        public bool IsRecommend { get; set; }
        public bool CacheAble { get; set; }
        public string Highlight { get; set; }
        public string Redirect { get; set; }
        public string Meta { get; set; }
        public int Sort { get; set; }
        public List<ModuleConfigNavigationsDto> ChildNavigations { get; set; }
    }
}

namespace QuaviNia.XTime.Module.Module
{
    public class ModuleConfig
    {
        public List<ModuleConfigApplication> Applications { get; set; }
        public List<ModuleConfigRole> Roles { get; set; }
        public List<ModuleConfigNavigation> ClientNavigations { get; set; }
    }

    public class ModuleConfigApplication
    {
        public string Name { get; set; }
        public string Code { get; set; }
        public List<ModuleConfigApplicationClient> Clients { get; set; }
    }

    public class ModuleConfigApplicationClient
    {
        public string Name { get; set; }
        public string Code { get; set; }
    }

    public class ModuleConfigRole
    {
        public string Name { get; set; }
    }

    public class ModuleConfigNavigation
    {
        public string ApplicationClientCode { get; set; }
        public bool IsHost { get; set; }
        public List<Dtos.ModuleConfigNavigationsDto> Navigations { get; set; }
    }

    public class Modules : Entity<Guid>
    {
        public string Name { get; private set; }
        public string Code { get; private set; }
        public string Title { get; private set; }
        public string Synopsis { get; private set; }
        public string Email { get; private set; }
        public string Contact { get; private set; }
        public string Mobile { get; private set; }
        public string ICO { get; private set; }
        public string Config { get; private set; }
        public string Description { get; private set; }
        public ModuleStatus Status { get; private set; }
        public ModuleType Type { get; private set; }
        public int Sort { get; private set; }

        public Modules(Guid id, string name, string code, string title, string synopsis, string email, string contact, string mobile, string iCO, string config, string description, ModuleStatus status, ModuleType type, int sort) : base(id)
        {
            Name = name;
            Code = code;
            Title = title;
            Synopsis = synopsis;
            Email = email;
            Contact = contact;
            Mobile = mobile;
            ICO = iCO;
            Config = config;
            Description = description;
            Status = status;
            Type = type;
            Sort = sort;
        }
    }

    public interface IModulesRepository : IRepository<Modules, Guid>
    {
    }

    public class ModulesRepository : MemoryRepository<Modules>, IModulesRepository
    {
    }
}

namespace QuaviNia.XTime.Module.Module.Manager
{
    public class ModulesManager : DomainService
    {
        private readonly IModulesRepository _modulesRepository;

        public ModulesManager(IModulesRepository modulesRepository)
        {
            _modulesRepository = modulesRepository;
        }

        public Task<Modules> CreateAsync(string name, string code, string title, string synopsis, string email, string contact, string mobile, string iCO, string config, string description, ModuleStatus status, ModuleType type, int sort)
        {
            return _modulesRepository.InsertAsync(new Modules(GuidGenerator.Create(), name, code, title, synopsis, email, contact, mobile, iCO, config, description, status, type, sort));
        }
    }
}
