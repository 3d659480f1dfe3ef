/*
 * Checks the JSON form of settings. Triggers and region configurations are read and written using
 * a "type" discriminator, unknown discriminators are refused, and POCOPath sets nested settings
 * from dotted paths and string values.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using ZenriDex.Core.POCOPath;
using ZenriDex.Core.Settings;
using ZenriDex.Core.Settings.Triggers;
using Xunit;

namespace ZenriDex.Tests.Settings
{
    public class ConfigurationJsonTests
    {
        [Fact]
        public void TriggersAndRegionsRoundTripByTheirType()
        {
            // The type is accepted as "Keyboard:Hotkey" and written back in lower case.
            var recipe = JsonConvert.DeserializeObject<RecipeConfiguration>(
                @"{ ""Triggers"": [ { ""type"": ""Keyboard:Hotkey"", ""Hotkey"": ""Windows+Left"" } ] }");
            var hotkey = Assert.IsType<HotkeyTriggerConfiguration>(recipe.Triggers.Single());
            Assert.Equal("Windows+Left", hotkey.Hotkey);
            Assert.Contains(@"""type"":""keyboard:hotkey""", JsonConvert.SerializeObject(recipe));

            var monitor = new PerMonitorConfiguration
            {
                Active = new SplitRegionConfiguration { Name = "Halves", Splits = new Split { Orientation = Orientation.Vertical, Distance = 0.5 } }
            };
            // A round trip through text keeps the concrete region type and its split values.
            var read = JsonConvert.DeserializeObject<PerMonitorConfiguration>(JsonConvert.SerializeObject(monitor));
            var split = Assert.IsType<SplitRegionConfiguration>(read.Active);
            Assert.Equal(("Halves", Orientation.Vertical, 0.5), (split.Name, split.Splits.Orientation, split.Splits.Distance));
            // An explicit null stays null rather than becoming a default region.
            Assert.Null(JsonConvert.DeserializeObject<PerMonitorConfiguration>(@"{ ""Active"": null }").Active);
        }

        [Fact]
        public void UnknownTriggerOrRegionTypeIsRefused()
        {
            // The trigger case accepts any exception type, while the region case must throw
            // JsonSerializationException.
            Assert.ThrowsAny<Exception>(() => JsonConvert.DeserializeObject<RecipeConfiguration>(@"{ ""Triggers"": [ { ""type"": ""keyboard:chord"" } ] }"));
            Assert.Throws<JsonSerializationException>(() => JsonConvert.DeserializeObject<PerMonitorConfiguration>(@"{ ""Active"": { ""type"": ""grid"" } }"));
        }

        [Fact]
        public void SettingPathTakesEnumNamesAndNullableValues()
        {
            var configuration = new Configuration();

            // The camel-case path segments reach Updates.Channel, and "beta" becomes the enum
            // value Beta.
            POCOPath.For<Configuration>("updates.channel").SetValue(configuration, "beta");
            // The string "true" is converted for a nullable setting.
            POCOPath.For<Configuration>("monitor.virtualDesktop").SetValue(configuration, "true");

            Assert.Equal(UpdateChannelType.Beta, configuration.Updates.Channel);
            Assert.True(configuration.Monitor.VirtualDesktop);
        }
    }
}
