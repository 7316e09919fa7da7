/*
 * Checks view-model behaviour that rests on static state: zone counts chosen by Utilities.id,
 * which property changes clear Utilities.saved, and the PropertyChanged names DeviceSettingsVM
 * raises. Each test resets the singletons and statics it changes so the others start clean.
 */
using System;
using System.Collections.Generic;
using Xunit;
using ZalvaVio.General;
using ZalvaVio.ViewModel;

namespace ZalvaVio.Tests
{
    public class ViewModelTests
    {
        [Fact]
        public void UnitSizesFollowTheProductId()
        {
            // Zone descriptions and message contents hold 96 entries on dispID and 4 otherwise,
            // while zone maps hold 96 on dispID and 5 otherwise.
            foreach (int id in new[] { Utilities.agentID, Utilities.dtID, Utilities.dispID })
            {
                Utilities.id = id;
                // Erased after each id change so getInstance builds it again for the new id.
                ZoneDescriptionsVM.eraseInstance();
                int zones = id == Utilities.dispID ? 96 : 4;
                Assert.Equal(zones, ZoneDescriptionsVM.getInstance().zoneDesc.Count);
                Assert.Equal(zones, ZoneDescriptionsVM.getInstance().messageContent.Count);
                // ZoneMappingVM is constructed directly, so it sees the new id without a reset.
                Assert.Equal(id == Utilities.dispID ? 96 : 5, new ZoneMappingVM().zoneMaps.Count);
            }
            Utilities.id = 0;
            ZoneDescriptionsVM.eraseInstance();
        }

        [Fact]
        public void PropertyChangeClearsSavedExceptTheClock()
        {
            Event entry = new Event();
            // A handler is attached first; the test checks the saved flag only with a listener
            // present.
            entry.PropertyChanged += delegate { };
            Utilities.saved = true;
            entry.content = "Power Off";
            Assert.False(Utilities.saved);

            HomeVM home = new HomeVM();
            home.PropertyChanged += delegate { };
            Utilities.saved = true;
            // Setting dateTime on HomeVM leaves saved true, unlike Event.content, so the running
            // clock does not mark the document changed.
            home.dateTime = DateTime.Now;
            Assert.True(Utilities.saved);
        }

        [Fact]
        public void VersionsReadFromSettingsRaiseTheirOwnNames()
        {
            DeviceSettingsVM.clearInstance();
            DeviceSettingsVM settings = DeviceSettingsVM.getInstance();
            List<string> changed = new List<string>();
            settings.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            // Each setter must raise its own name, in order: CPLDVersion, then BootLoaderVersion.
            settings.CPLDVersion = 7;
            settings.BootLoaderVersion = "1.2";
            Assert.Equal(new[] { "CPLDVersion", "BootLoaderVersion" }, changed);
            DeviceSettingsVM.clearInstance();
        }
    }
}
