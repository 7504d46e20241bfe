/*
 * Exercises each plan manager on a fresh application. Each test first builds the parent chain
 * through the helpers on the service provider, such as NewChannelAsync and NewAlbumAsync. It then
 * creates one row, checks which parent ids the row copied, updates it and reads it back from its
 * repository. Starting a new application per test keeps one test's rows out of another, because
 * the in-memory repositories are singletons for the application's lifetime. The row a manager
 * returns is the stored object itself, so the instance a test already holds shows the update.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using QuaviNia.XTime.Enum;
using QuaviNia.XTime.MCN.Enum.Plan;
using QuaviNia.XTime.MCN.Plan;
using QuaviNia.XTime.MCN.Plan.Manager;

namespace QuaviNia.XTime.MCN.Tests;

public class ManagerTests
{
    [Fact]
    public async Task An_album_takes_its_channel_and_site_and_is_updated()
    {
        using var application = await TestApplication.StartAsync();
        var services = application.ServiceProvider;
        var manager = services.GetRequiredService<PlanAlbumsManager>();
        var channel = await services.NewChannelAsync();

        var album = await manager.CreateAsync(channel.Id, "Album", "ALB-1", "thumb", "synopsis", Status.Active, 1);
        // Tuples compare element by element, so one Equal checks the channel link, the site copied
        // from the channel and the code together.
        Assert.Equal((channel.Id, channel.SiteId, "ALB-1"), (album.ChannelId, album.SiteId, album.Code));

        // Update is addressed by the album's own Id and takes no channel id; the check below
        // confirms the channel stays as created while title, code, status and sort change.
        await manager.UpdateAsync(album.Id, "Renamed", "ALB-2", "thumb", "synopsis", Status.Hidden, 2);
        // Assert.Single fails on zero or several matches and returns the one row, so this reads
        // what the repository holds after the update.
        var stored = Assert.Single(await services.GetRequiredService<IPlanAlbumsRepository>().GetListAsync(x => x.Id == album.Id));
        Assert.Equal(("Renamed", "ALB-2", Status.Hidden, 2, channel.Id), (stored.Title, stored.Code, stored.Status, stored.Sort, stored.ChannelId));
    }

    [Fact]
    public async Task A_plan_takes_its_album_site_and_channel()
    {
        using var application = await TestApplication.StartAsync();
        var services = application.ServiceProvider;
        var album = await services.NewAlbumAsync();

        // The five numbers are year, month, day, hour and minute; the second Equal below reads
        // them back as 2026, 12, 14, 9 and 30.
        var plan = await services.GetRequiredService<PlansManager>().CreateAsync(album.Id, "Plan", "PLN-1", "", "", 2026, 12, 14, 9, 30, Status.Active, 1);

        Assert.Equal((album.Id, album.SiteId, album.ChannelId, "PLN-1"), (plan.AlbumId, plan.SiteId, plan.ChannelId, plan.Code));
        Assert.Equal((2026, 12, 14, 9, 30), (plan.Year, plan.Month, plan.Day, plan.Hour, plan.Minute));
        // Assert.Same proves the repository holds the very object the manager returned, not a
        // copy.
        Assert.Same(plan, Assert.Single(await services.GetRequiredService<IPlansRepository>().GetListAsync(x => x.Id == plan.Id)));
    }

    [Fact]
    public async Task A_plan_item_takes_its_plan_links_and_keeps_its_content()
    {
        using var application = await TestApplication.StartAsync();
        var services = application.ServiceProvider;
        var manager = services.GetRequiredService<PlanItemsManager>();
        var infos = services.GetRequiredService<IPlanItemInfosRepository>();
        var plan = await services.NewPlanAsync();

        var item = await manager.CreateAsync(plan.Id, "Item", "ITM-1", "media", "", PlanItemType.None, Status.Active, 1, "first");
        Assert.Equal((plan.Id, plan.AlbumId, plan.SiteId, plan.ChannelId), (item.PlanId, item.AlbumId, item.SiteId, item.ChannelId));
        // The content is not on the item but in an info row found by PlanItemId; Single confirms
        // creation wrote exactly one.
        Assert.Equal("first", Assert.Single(await infos.GetListAsync(x => x.PlanItemId == item.Id)).Content);

        // Update takes no item type, and its last argument replaces the content; the next line
        // confirms the one info row was rewritten and no second row was added.
        await manager.UpdateAsync(item.Id, "Item 2", "ITM-1", "media", "", Status.Hidden, 2, "second");
        Assert.Equal("second", Assert.Single(await infos.GetListAsync(x => x.PlanItemId == item.Id)).Content);
        // The held item shows the new title and status, so the update changed the stored instance
        // itself.
        Assert.Equal(("Item 2", Status.Hidden), (item.Title, item.Status));
    }

    [Fact]
    public async Task An_exam_takes_its_plan_item_links_and_is_updated()
    {
        using var application = await TestApplication.StartAsync();
        var services = application.ServiceProvider;
        var manager = services.GetRequiredService<ExamsManager>();
        var item = await services.NewItemAsync();

        var exam = await manager.CreateAsync(item.Id, "Exam", "EXM-1", "", "", "", "", 60m, Status.Active, 1);
        // An exam carries five ids from its item: the item's own Id plus its plan, album, site and
        // channel, with the album stored as PlanAlbumId.
        Assert.Equal((item.Id, item.PlanId, item.AlbumId, item.SiteId, item.ChannelId), (exam.PlanItemId, exam.PlanId, exam.PlanAlbumId, exam.SiteId, exam.ChannelId));

        // The seventh argument becomes Description ("rules") and 80m becomes QualifiedScore, as
        // read back below, while PlanItemId keeps the item from creation.
        await manager.UpdateAsync(exam.Id, "Exam 2", "EXM-2", "", "", "", "rules", 80m, Status.Hidden, 2);
        var stored = Assert.Single(await services.GetRequiredService<IExamsRepository>().GetListAsync(x => x.Id == exam.Id));
        Assert.Equal(("Exam 2", "EXM-2", "rules", 80m, item.Id), (stored.Title, stored.Code, stored.Description, stored.QualifiedScore, stored.PlanItemId));
    }

    [Fact]
    public async Task A_question_takes_its_exam_links_and_is_updated()
    {
        using var application = await TestApplication.StartAsync();
        var services = application.ServiceProvider;
        var manager = services.GetRequiredService<ExamQuestionsManager>();
        var exam = await services.NewExamAsync();

        // 10m is the Score and false is IsMulti; the update below turns them into 20m and true.
        var question = await manager.CreateAsync(exam.Id, "Question", "", "", "", false, Status.Active, 10m, 1);
        Assert.Equal((exam.Id, exam.SiteId, exam.ChannelId), (question.ExamId, question.SiteId, question.ChannelId));

        await manager.UpdateAsync(question.Id, "Question 2", "", "", "", true, Status.Hidden, 20m, 2);
        var stored = Assert.Single(await services.GetRequiredService<IExamQuestionsRepository>().GetListAsync(x => x.Id == question.Id));
        Assert.Equal(("Question 2", true, 20m, exam.Id), (stored.Title, stored.IsMulti, stored.Score, stored.ExamId));
    }

    [Fact]
    public async Task An_answer_option_takes_its_question_links_and_is_updated()
    {
        using var application = await TestApplication.StartAsync();
        var services = application.ServiceProvider;
        var manager = services.GetRequiredService<ExamQuestionItemsManager>();
        var question = await services.NewQuestionAsync();

        var option = await manager.CreateAsync(question.Id, "Option", false, true, "", "", "", Status.Active, 1);
        Assert.Equal((question.Id, question.ExamId, question.SiteId, question.ChannelId), (option.QuestionId, option.ExamId, option.SiteId, option.ChannelId));

        // The second boolean is now false, and the check below finds IsAnswer false while
        // QuestionId is unchanged.
        await manager.UpdateAsync(option.Id, "Option 2", false, false, "", "", "", Status.Hidden, 2);
        var stored = Assert.Single(await services.GetRequiredService<IExamQuestionItemsRepository>().GetListAsync(x => x.Id == option.Id));
        Assert.Equal(("Option 2", false, question.Id), (stored.Title, stored.IsAnswer, stored.QuestionId));
    }
}
