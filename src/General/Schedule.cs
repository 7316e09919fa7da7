/*
 * Copies one kind of setting from one schedule to another in the same view model, across 8 days of
 * 96 slots each. Each slot byte is unpacked with Utilities.readByte, and only the bits for the
 * chosen type are copied. The other bits of the target are kept, and the byte is then repacked
 * with makeByte.
 */
using System.Collections;
using System.Linq;
using ZalvaVio.ViewModel;

namespace ZalvaVio.General
{
    class Schedule
    {
        public static void copySchedule(ScheduleType type, ScheduleVM viewModel, byte from, byte to)
        {
            for (byte i = 0; i < 8; i++)
                for (byte j = 0; j < 96; j++)
                {
                    BitArray fromBits = Utilities.readByte((byte)viewModel.schedules[from].days[i].data[j]);
                    BitArray toBits = Utilities.readByte((byte)viewModel.schedules[to].days[i].data[j]);

                    // OnOff moves bit index 0 only, and Broadcast moves indexes 1 to 5 only, so
                    // copying one kind never overwrites the other in the target.
                    if (type == ScheduleType.OnOff)
                    {
                        toBits[0] = fromBits[0];
                    }
                    else if (type == ScheduleType.Broadcast)
                    {
                        for (int v = 1; v < 6; v++)
                        {
                            toBits[v] = fromBits[v];
                        }
                    }
                    viewModel.schedules[to].days[i].data[j] = Utilities.makeByte(toBits);
                }
        }
    }
}
