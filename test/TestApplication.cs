/*
 * StartAsync builds the application from MCNDomainModule with telemetry switched off through a
 * command-line argument, lets a caller add services first, and returns it already initialized; the
 * caller owns and disposes it. Each New*Async helper first creates a fresh parent one level up, so
 * NewQuestionAsync inserts a channel, album, plan, item and exam before the question. Codes
 * default to a new GUID string, so repeated calls get distinct codes unless the caller passes one.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using QuaviNia.XTime.Enum;
using QuaviNia.XTime.MCN.Enum.Plan;
using QuaviNia.XTime.MCN.Plan;
using QuaviNia.XTime.MCN.Plan.Manager;
using QuaviNia.XTime.Site.Site;

namespace QuaviNia.XTime.MCN.Tests;

/// <summary>
/// Starts the real application from MCNDomainModule, and builds a chain of parent rows through its
/// managers for the tests that need one.
/// </summary>
internal static class TestApplication
{
    public static async Task<IAbpApplicationWithInternalServiceProvider> StartAsync(Action<IServiceCollection> configureServices = null)
    {
        var application = await AbpApplicationFactory.CreateAsync<MCNDomainModule>(options =>
        {
            options.Configuration.CommandLineArgs = ["--Abp:Telemetry:IsEnabled=false"];
            // Runs inside the options callback, before the container is built, so its
            // registrations are in place at InitializeAsync; null adds nothing.
            configureServices?.Invoke(options.Services);
        });
        await application.InitializeAsync();
        return application;
    }

    private static string NewCode()
    {
        // The "N" format gives 32 hex digits with no hyphens.
        return Guid.NewGuid().ToString("N");
    }

    public static Task<Channels> NewChannelAsync(this IServiceProvider services)
    {
        // The channel is inserted straight through the repository, not through a manager.
        return services.GetRequiredService<IChannelsRepository>().InsertAsync(new Channels(Guid.NewGuid(), Guid.NewGuid()));
    }

    public static async Task<PlanAlbums> NewAlbumAsync(this IServiceProvider services, string code = null)
    {
        var channel = await services.NewChannelAsync();
        // A passed code applies only to the album; its channel is always new.
        return await services.GetRequiredService<PlanAlbumsManager>().CreateAsync(channel.Id, "Album", code ?? NewCode(), "", "", Status.Active, 1);
    }

    public static async Task<Plans> NewPlanAsync(this IServiceProvider services, string code = null)
    {
        var album = await services.NewAlbumAsync();
        // The passed code applies only to the plan; its album and channel are always created anew.
        return await services.GetRequiredService<PlansManager>().CreateAsync(album.Id, "Plan", code ?? NewCode(), "", "", 2026, 12, 14, 9, 30, Status.Active, 1);
    }

    public static async Task<PlanItems> NewItemAsync(this IServiceProvider services, string code = null)
    {
        var plan = await services.NewPlanAsync();
        return await services.GetRequiredService<PlanItemsManager>().CreateAsync(plan.Id, "Item", code ?? NewCode(), "", "", PlanItemType.None, Status.Active, 1, "content");
    }

    public static async Task<Exams> NewExamAsync(this IServiceProvider services, string code = null)
    {
        var item = await services.NewItemAsync();
        return await services.GetRequiredService<ExamsManager>().CreateAsync(item.Id, "Exam", code ?? NewCode(), "", "", "", "", 60m, Status.Active, 1);
    }

    public static async Task<ExamQuestions> NewQuestionAsync(this IServiceProvider services)
    {
        var exam = await services.NewExamAsync();
        // There is no code parameter, and the question's text arguments are empty strings.
        return await services.GetRequiredService<ExamQuestionsManager>().CreateAsync(exam.Id, "Question", "", "", "", false, Status.Active, 10m, 1);
    }
}
