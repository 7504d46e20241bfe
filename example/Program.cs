// The host's part: starts the MCN module in an ABP application, seeds it, asks for its feature and
// runs the managers once, from a channel down to an answer option.
using System;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Data;
using Volo.Abp.Features;
using QuaviNia.XTime.Enum;
using QuaviNia.XTime.MCN;
using QuaviNia.XTime.MCN.Enum.Plan;
using QuaviNia.XTime.MCN.Plan.Manager;
using QuaviNia.XTime.Site.Site;

using var application = await AbpApplicationFactory.CreateAsync<MCNDomainModule>(options =>
    { });
await application.InitializeAsync();
var services = application.ServiceProvider;

await services.GetRequiredService<IDataSeeder>().SeedAsync(new DataSeedContext());
var feature = await services.GetRequiredService<IFeatureDefinitionManager>().GetOrNullAsync("XTime.MCN");
Console.WriteLine($"feature {feature.Name} default {feature.DefaultValue}");

var channel = await services.GetRequiredService<IChannelsRepository>().InsertAsync(new Channels(Guid.NewGuid(), Guid.NewGuid()));
Console.WriteLine($"channel {channel.Id} site {channel.SiteId}");

var album = await services.GetRequiredService<PlanAlbumsManager>().CreateAsync(channel.Id, "Spring training", "ALB-001", "", "Album", Status.Active, 1);
Console.WriteLine($"album {album.Id} code {album.Code} site {album.SiteId} channel {album.ChannelId}");
