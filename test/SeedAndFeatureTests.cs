/*
 * Tests that running the data seeder twice leaves exactly one module row with code XTime.MCN,
 * whose JSON config lists applications with their clients, roles and client navigations in a fixed
 * order. They also check that the module's feature sits alone in a group named Module with default
 * "true". The third test adds a provider that creates the Module group first, and expects the
 * module's feature to join that group rather than make a second one. Each test starts and disposes
 * its own application through TestApplication.StartAsync.
 */
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Data;
using Volo.Abp.Features;
using Xunit;
using QuaviNia.XTime.Module.Module;

namespace QuaviNia.XTime.MCN.Tests;

public class SeedAndFeatureTests
{
    [Fact]
    public async Task Seeding_registers_the_module_once_with_its_config()
    {
        using var application = await TestApplication.StartAsync();
        var services = application.ServiceProvider;
        var seeder = services.GetRequiredService<IDataSeeder>();

        // Each call gets a fresh context; the second call must not insert another row, or
        // Assert.Single below fails.
        await seeder.SeedAsync(new DataSeedContext());
        await seeder.SeedAsync(new DataSeedContext());

        var module = Assert.Single(await services.GetRequiredService<IModulesRepository>().GetListAsync(x => true));
        Assert.Equal("XTime.MCN", module.Code);
        var config = JsonDocument.Parse(module.Config).RootElement;
        // Each application is flattened to "Code:client,client", so "MCNStudent:MCNStudentH5"
        // means application MCNStudent with the single client MCNStudentH5; Assert.Equal compares
        // these sequences in order.
        Assert.Equal(
            new[] { "MCNStudent:MCNStudentH5", "MCNTeacher:MCNTeacherWeb" },
            config.GetProperty("Applications").EnumerateArray().Select(a => a.GetProperty("Code").GetString() + ":" + string.Join(",", a.GetProperty("Clients").EnumerateArray().Select(c => c.GetProperty("Code").GetString()))));
        Assert.Equal(new[] { "MCNStudent", "MCNTeacher" }, config.GetProperty("Roles").EnumerateArray().Select(r => r.GetProperty("Name").GetString()));
        Assert.Equal(new[] { "SystemManageWeb", "MCNTeacherWeb" }, config.GetProperty("ClientNavigations").EnumerateArray().Select(n => n.GetProperty("ApplicationClientCode").GetString()));
    }

    [Fact]
    public async Task The_feature_switch_is_defined_in_the_module_group()
    {
        using var application = await TestApplication.StartAsync();
        var features = application.ServiceProvider.GetRequiredService<IFeatureDefinitionManager>();

        var group = Assert.Single(await features.GetGroupsAsync());
        Assert.Equal("Module", group.Name);
        var feature = Assert.Single(group.Features);
        Assert.Equal(("XTime.MCN", "true"), (feature.Name, feature.DefaultValue));
        // Lookup by name must return the very definition object held in the group, not an equal
        // copy.
        Assert.Same(feature, await features.GetOrNullAsync("XTime.MCN"));
    }

    [Fact]
    public async Task The_feature_joins_a_module_group_another_provider_added()
    {
        // The extra provider is registered as another FeatureDefinitionProvider, and the test
        // expects its feature to come before the module's in the shared group.
        using var application = await TestApplication.StartAsync(services => services.AddTransient<FeatureDefinitionProvider, OtherModuleFeatures>());
        var features = application.ServiceProvider.GetRequiredService<IFeatureDefinitionManager>();

        var group = Assert.Single(await features.GetGroupsAsync());
        Assert.Equal(new[] { "XTime.Other", "XTime.MCN" }, group.Features.Select(f => f.Name));
    }

    /// <summary>
    /// Opens the Module group and adds XTime.Other without a default value.
    /// </summary>
    private class OtherModuleFeatures : FeatureDefinitionProvider
    {
        public override void Define(IFeatureDefinitionContext context)
        {
            context.AddGroup("Module").AddFeature("XTime.Other");
        }
    }
}
