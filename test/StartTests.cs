/*
 * Starts the application, resolves each of the six plan and exam managers by concrete type, and
 * checks that the module seed contributor is the only IDataSeedContributor and that the feature
 * provider appears among the FeatureDefinitionProvider services.
 */
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Data;
using Volo.Abp.Features;
using Xunit;
using QuaviNia.XTime.MCN.Plan.Manager;

namespace QuaviNia.XTime.MCN.Tests;

public class StartTests
{
    [Fact]
    public async Task The_module_starts_and_its_services_come_out_of_the_container()
    {
        using var application = await TestApplication.StartAsync();
        var services = application.ServiceProvider;

        foreach (var manager in new[] { typeof(PlanAlbumsManager), typeof(PlansManager), typeof(PlanItemsManager), typeof(ExamsManager), typeof(ExamQuestionsManager), typeof(ExamQuestionItemsManager) })
        {
            Assert.IsType(manager, services.GetRequiredService(manager));
        }
        Assert.IsType<ModulesDataSeedContributor>(Assert.Single(services.GetServices<IDataSeedContributor>()));
        // The provider is matched by its full type name string.
        Assert.Contains(services.GetServices<FeatureDefinitionProvider>(), provider => provider.GetType().FullName == "QuaviNia.XTime.MCN.Settings.FeaturesDefinitionProvider");
    }
}
