/*
 * Checks the rules the managers and user-plan entities enforce. A parent id that is empty or not
 * stored is refused with a BusinessException whose message is the parameter name. A Code held by
 * another row of the same kind is refused with an ArgumentException, while an update may keep its
 * own code. A status or item type outside its enum is refused with an ArgumentException, and a new
 * UserPlans records its creation time. Each async test starts its own application, so codes stored
 * by one test cannot clash with another's.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Xunit;
using QuaviNia.XTime.Enum;
using QuaviNia.XTime.MCN.Enum.Plan;
using QuaviNia.XTime.MCN.Plan;
using QuaviNia.XTime.MCN.Plan.Manager;

namespace QuaviNia.XTime.MCN.Tests;

public class RuleTests
{
    [Fact]
    public async Task Empty_or_unknown_parent_ids_are_refused()
    {
        using var application = await TestApplication.StartAsync();
        var services = application.ServiceProvider;
        // Each pair names the parameter the refusal must report and a call to one manager's
        // CreateAsync in which only the parent id varies; the call is refused before anything is
        // stored, so reusing its code on the second try is no duplicate.
        var creates = new (string Parameter, Func<Guid, Task> Create)[]
        {
            ("channelId", id => services.GetRequiredService<PlanAlbumsManager>().CreateAsync(id, "", "ALB-1", "", "", Status.Active, 0)),
            ("albumId", id => services.GetRequiredService<PlansManager>().CreateAsync(id, "", "PLN-1", "", "", 0, 0, 0, 0, 0, Status.Active, 0)),
            ("planId", id => services.GetRequiredService<PlanItemsManager>().CreateAsync(id, "", "ITM-1", "", "", PlanItemType.None, Status.Active, 0, "")),
            ("planItemId", id => services.GetRequiredService<ExamsManager>().CreateAsync(id, "", "EXM-1", "", "", "", "", 0m, Status.Active, 0)),
            ("examId", id => services.GetRequiredService<ExamQuestionsManager>().CreateAsync(id, "", "", "", "", false, Status.Active, 0m, 0)),
            ("questionId", id => services.GetRequiredService<ExamQuestionItemsManager>().CreateAsync(id, "", false, false, "", "", "", Status.Active, 0)),
        };

        foreach (var (parameter, create) in creates)
        {
            // Guid.Empty covers the empty id and a fresh random Guid covers an id no stored row
            // has; both must fail in the same way.
            foreach (var id in new[] { Guid.Empty, Guid.NewGuid() })
            {
                var exception = await Assert.ThrowsAsync<BusinessException>(() => create(id));
                // The message must be exactly the parameter name, for example "albumId" when
                // PlansManager gets an unknown album.
                Assert.Equal(parameter, exception.Message);
            }
        }
    }

    [Fact]
    public async Task A_code_used_by_another_row_is_refused_and_an_update_may_keep_its_own()
    {
        using var application = await TestApplication.StartAsync();
        var services = application.ServiceProvider;
        var albums = services.GetRequiredService<PlanAlbumsManager>();
        var items = services.GetRequiredService<PlanItemsManager>();
        var exams = services.GetRequiredService<ExamsManager>();

        var album = await services.NewAlbumAsync("ALB-1");
        var otherAlbum = await services.NewAlbumAsync("ALB-2");
        // A new album with ALB-1 is refused once album holds that code.
        await Assert.ThrowsAsync<ArgumentException>(() => services.NewAlbumAsync("ALB-1"));
        // Moving otherAlbum onto ALB-1 is refused, yet the next line lets album save ALB-1 again,
        // so the duplicate check leaves out the row being updated.
        await Assert.ThrowsAsync<ArgumentException>(() => albums.UpdateAsync(otherAlbum.Id, "", "ALB-1", "", "", Status.Active, 0));
        await albums.UpdateAsync(album.Id, "kept", "ALB-1", "", "", Status.Active, 0);

        // Plans are checked only on creation here; the plan update is not exercised.
        await services.NewPlanAsync("PLN-1");
        await Assert.ThrowsAsync<ArgumentException>(() => services.NewPlanAsync("PLN-1"));

        var item = await services.NewItemAsync("ITM-1");
        var otherItem = await services.NewItemAsync("ITM-2");
        await Assert.ThrowsAsync<ArgumentException>(() => services.NewItemAsync("ITM-1"));
        await Assert.ThrowsAsync<ArgumentException>(() => items.UpdateAsync(otherItem.Id, "", "ITM-1", "", "", Status.Active, 0, ""));
        await items.UpdateAsync(item.Id, "kept", "ITM-1", "", "", Status.Active, 0, "");

        var exam = await services.NewExamAsync("EXM-1");
        var otherExam = await services.NewExamAsync("EXM-2");
        await Assert.ThrowsAsync<ArgumentException>(() => services.NewExamAsync("EXM-1"));
        await Assert.ThrowsAsync<ArgumentException>(() => exams.UpdateAsync(otherExam.Id, "", "EXM-1", "", "", "", "", 0m, Status.Active, 0));
        await exams.UpdateAsync(exam.Id, "kept", "EXM-1", "", "", "", "", 0m, Status.Active, 0);

        // The held instances show the accepted updates, and the refused ones left otherAlbum,
        // otherItem and otherExam on their first codes.
        Assert.Equal(("kept", "kept", "kept"), (album.Title, item.Title, exam.Title));
        Assert.Equal(("ALB-2", "ITM-2", "EXM-2"), (otherAlbum.Code, otherItem.Code, otherExam.Code));
    }

    [Fact]
    public async Task Every_status_and_type_outside_its_enum_is_refused()
    {
        using var application = await TestApplication.StartAsync();
        var services = application.ServiceProvider;
        var exam = await services.NewExamAsync();
        var question = await services.NewQuestionAsync();
        // Status has three members, so 99 converts to a value that none of them defines; the same
        // cast is used below for PlanItemType and UserPlanStatus.
        var badStatus = (Status)99;
        // UserPlans is built through its non-public parameterless constructor, because only
        // SetStatus is tested on it.
        var userPlans = (UserPlans)Activator.CreateInstance(typeof(UserPlans), nonPublic: true);

        // The exam's chain supplies valid parent ids, so the bad status alone must cause each
        // refusal.
        await Assert.ThrowsAsync<ArgumentException>(() => services.GetRequiredService<PlanAlbumsManager>().CreateAsync(exam.ChannelId, "", "ALB-X", "", "", badStatus, 0));
        await Assert.ThrowsAsync<ArgumentException>(() => services.GetRequiredService<PlansManager>().CreateAsync(exam.PlanAlbumId, "", "PLN-X", "", "", 0, 0, 0, 0, 0, badStatus, 0));
        await Assert.ThrowsAsync<ArgumentException>(() => services.GetRequiredService<PlanItemsManager>().CreateAsync(exam.PlanId, "", "ITM-X", "", "", PlanItemType.None, badStatus, 0, ""));
        // Here the status is valid and only the PlanItemType is out of range, so the type is
        // checked on its own.
        await Assert.ThrowsAsync<ArgumentException>(() => services.GetRequiredService<PlanItemsManager>().CreateAsync(exam.PlanId, "", "ITM-Y", "", "", (PlanItemType)99, Status.Active, 0, ""));
        await Assert.ThrowsAsync<ArgumentException>(() => services.GetRequiredService<ExamsManager>().CreateAsync(exam.PlanItemId, "", "EXM-X", "", "", "", "", 0m, badStatus, 0));
        await Assert.ThrowsAsync<ArgumentException>(() => services.GetRequiredService<ExamQuestionsManager>().CreateAsync(exam.Id, "", "", "", "", false, badStatus, 0m, 0));
        await Assert.ThrowsAsync<ArgumentException>(() => services.GetRequiredService<ExamQuestionItemsManager>().CreateAsync(question.Id, "", false, false, "", "", "", badStatus, 0));
        // The user-plan entities refuse a bad status in SetStatus itself, synchronously, rather
        // than in a manager.
        Assert.Throws<ArgumentException>(() => userPlans.SetStatus((UserPlanStatus)99));
        Assert.Throws<ArgumentException>(() => new UserPlanAlbums(Guid.Empty, Guid.Empty, UserPlanStatus.None, 0m).SetStatus((UserPlanStatus)99));
        Assert.Throws<ArgumentException>(() => new UserPlanItems(Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, UserPlanStatus.None, 0m, 0m).SetStatus((UserPlanStatus)99));
    }

    [Fact]
    public void A_new_user_plan_records_when_it_was_created()
    {
        var before = DateTime.Now;
        // The non-public constructor is picked by its argument types; the null fourth argument can
        // only bind to a reference or nullable parameter.
        var userPlans = (UserPlans)Activator.CreateInstance(typeof(UserPlans), BindingFlags.Instance | BindingFlags.NonPublic, null,
            new object[] { Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), null, UserPlanStatus.None, 0m }, null);

        // CreateDate must fall between clock readings taken just before and after construction, so
        // it is set at construction on the same local clock as DateTime.Now.
        Assert.InRange(userPlans.CreateDate, before, DateTime.Now);
    }
}
