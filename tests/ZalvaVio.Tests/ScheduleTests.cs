/*
 * Checks that copySchedule copies only the bits of its schedule type: the source has 0x01 and 0x08
 * in all 96 slots of all 8 days, both targets 0x02, 0x10 and 0x40. OnOff brings over 0x01,
 * Broadcast brings over 0x08 and clears 0x02 and 0x10, 0x40 stays in both targets, and the source
 * is left untouched.
 */
using Xunit;
using ZalvaVio.General;
using ZalvaVio.ViewModel;

namespace ZalvaVio.Tests
{
    public class ScheduleTests
    {
        [Fact]
        public void CopyScheduleCopiesOnlyTheChosenBits()
        {
            // The singleton is reset before and after so other tests get fresh data; this relies
            // on the assembly-wide setting in UtilitiesTests that runs tests one at a time.
            ScheduleVM.eraseInstance();
            ScheduleVM schedules = ScheduleVM.getInstance();
            for (int day = 0; day < 8; day++)
                for (int slot = 0; slot < 96; slot++)
                {
                    schedules.schedules[0].days[day].data[slot] = 0x01 | 0x08;
                    schedules.schedules[1].days[day].data[slot] = 0x02 | 0x10 | 0x40;
                    schedules.schedules[2].days[day].data[slot] = 0x02 | 0x10 | 0x40;
                }

            // These are 0-based schedule indices, not the 1-based numbers shown in the pages'
            // boxes.
            General.Schedule.copySchedule(ScheduleType.OnOff, schedules, 0, 1);
            General.Schedule.copySchedule(ScheduleType.Broadcast, schedules, 0, 2);

            for (int day = 0; day < 8; day++)
                for (int slot = 0; slot < 96; slot++)
                {
                    Assert.Equal(0x01 | 0x02 | 0x10 | 0x40, schedules.schedules[1].days[day].data[slot]);
                    Assert.Equal(0x08 | 0x40, schedules.schedules[2].days[day].data[slot]);
                    Assert.Equal(0x01 | 0x08, schedules.schedules[0].days[day].data[slot]);
                }
            ScheduleVM.eraseInstance();
        }
    }
}
