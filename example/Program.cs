// The host's part: starts the MCN module in an ABP application, seeds it, asks for its feature and
// runs the managers once, from a channel down to an answer option.
using System;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Data;
using Volo.Abp.Features;
using QuaviNia.XTime.Enum;
using QuaviNia.XTime.MCN;
using QuaviNia.XTime.MCN.Enum.Plan;
using QuaviNia.XTime.MCN.Plan;
using QuaviNia.XTime.MCN.Plan.Manager;
using QuaviNia.XTime.Site.Site;

using var application = await AbpApplicationFactory.CreateAsync<MCNDomainModule>(options =>
    options.Configuration.CommandLineArgs = ["--Abp:Telemetry:IsEnabled=false"]);
await application.InitializeAsync();
var services = application.ServiceProvider;

// Seeding runs each registered IDataSeedContributor in turn; this DataSeedContext carries no
// tenant, so its TenantId is null.
await services.GetRequiredService<IDataSeeder>().SeedAsync(new DataSeedContext());
// The definition manager runs every registered feature provider on this first lookup and answers
// null for a name no provider defined, so the next line only prints when XTime.MCN exists.
var feature = await services.GetRequiredService<IFeatureDefinitionManager>().GetOrNullAsync("XTime.MCN");
Console.WriteLine($"feature {feature.Name} default {feature.DefaultValue}");

// The channel is stored straight through its repository with fresh ids for itself and its site;
// every later row hangs from it, and the in-memory rows last as long as the application.
var channel = await services.GetRequiredService<IChannelsRepository>().InsertAsync(new Channels(Guid.NewGuid(), Guid.NewGuid()));
Console.WriteLine($"channel {channel.Id} site {channel.SiteId}");

// Each manager takes the parent's Id first; the album copies ChannelId and SiteId from that
// channel, as the printed line shows and ManagerTests checks.
var album = await services.GetRequiredService<PlanAlbumsManager>().CreateAsync(channel.Id, "Spring training", "ALB-001", "", "Album", Status.Active, 1);
Console.WriteLine($"album {album.Id} code {album.Code} site {album.SiteId} channel {album.ChannelId}");

// The five numbers after the synopsis are year, month, day, hour and minute (2026-12-14 09:00),
// read back as Year to Minute in the plan test; the plan copies album, site and channel.
var plan = await services.GetRequiredService<PlansManager>().CreateAsync(album.Id, "Week 1", "PLN-001", "", "First week", 2026, 12, 14, 9, 0, Status.Active, 1);
Console.WriteLine($"plan {plan.Id} code {plan.Code} album {plan.AlbumId} site {plan.SiteId} channel {plan.ChannelId}");

// The last argument is the item's content, which is stored as a separate PlanItemInfos row keyed
// by the item's Id rather than on the item.
var item = await services.GetRequiredService<PlanItemsManager>().CreateAsync(plan.Id, "Lesson 1", "ITM-001", "", "Opening lesson", PlanItemType.None, Status.Active, 1, "<p>Welcome</p>");
// Single throws unless exactly one info row matches, so this also confirms that creating the item
// wrote one content row.
var content = (await services.GetRequiredService<IPlanItemInfosRepository>().GetListAsync(x => x.PlanItemId == item.Id)).Single().Content;
Console.WriteLine($"item {item.Id} code {item.Code} plan {item.PlanId} album {item.AlbumId} site {item.SiteId} channel {item.ChannelId} content {content}");

// 60m becomes the exam's QualifiedScore, as the exam test reads it back; the exam carries item,
// plan, album, site and channel ids down from the item.
var exam = await services.GetRequiredService<ExamsManager>().CreateAsync(item.Id, "Lesson 1 exam", "EXM-001", "", "", "", "", 60m, Status.Active, 1);
Console.WriteLine($"exam {exam.Id} code {exam.Code} item {exam.PlanItemId} plan {exam.PlanId} album {exam.PlanAlbumId} site {exam.SiteId} channel {exam.ChannelId}");

// The boolean is IsMulti and 100m the question's Score, matching how the question test reads them
// back.
var question = await services.GetRequiredService<ExamQuestionsManager>().CreateAsync(exam.Id, "Which is right?", "", "", "", false, Status.Active, 100m, 1);
Console.WriteLine($"question {question.Id} exam {question.ExamId} site {question.SiteId} channel {question.ChannelId}");

// The option carries question, exam, site and channel ids down from its question.
var option = await services.GetRequiredService<ExamQuestionItemsManager>().CreateAsync(question.Id, "This one", false, true, "", "", "", Status.Active, 1);
Console.WriteLine($"option {option.Id} question {option.QuestionId} exam {option.ExamId} site {option.SiteId} channel {option.ChannelId}");
