/*
 * Checks Utilities helpers against fixed expected values: decoding event-history records into
 * text, the shape check on email addresses, conversions between settings bytes and list indices,
 * byte to bit-array packing, and the day list for February.
 */
using System.Collections;
using System.Linq;
using Xunit;
using ZalvaVio.General;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZalvaVio.Tests
{
    public class UtilitiesTests
    {
        [Fact]
        public void EventFromDataDecodesHistoryRecords()
        {
            // As these cases show, the second argument is a zone number up to 96 or a system event
            // from 200 up (200 Power Off, 207 Daily Status Message), the third picks the channel
            // (0x2 Phone, 0x8 Text, 16 Email), and the first a detail such as slot 2, 4 for All,
            // or 202 and 204 for modem faults.
            Assert.Equal("Zone 5 Alarm (Phone - Slot 2)", Utilities.eventFromData(2, 5, 0x2, 0, false));
            // With the last argument true, the fourth value is shown as a network point and 0x81
            // as Radio 1.
            Assert.Equal("Zone 3 Alarm (Network Point 12, Radio 1)", Utilities.eventFromData(0, 3, 0x81, 12, true));
            Assert.Equal("Zone 1 Alarm (Phone - Modem No SIM Card)", Utilities.eventFromData(202, 1, 0x2, 0, false));
            Assert.Equal("Zone 96 Alarm (Text - All)", Utilities.eventFromData(4, 96, 0x8, 0, false));
            Assert.Equal("Daily Status Message (Phone, Modem No Response)", Utilities.eventFromData(204, 207, 2, 0, false));
            Assert.Equal("Daily Status Message (Email)", Utilities.eventFromData(0, 207, 16, 0, false));
            Assert.Equal("Power Off", Utilities.eventFromData(0, 200, 0, 0, false));
            Assert.Equal("Power On (Portable Alarm Mode)", Utilities.eventFromData(0, 202, 0, 0, false));
            Assert.Equal("Switch to Central Mode", Utilities.eventFromData(0, 208, 0, 0, false));
            Assert.Equal("SD Card Software Upgrade", Utilities.eventFromData(0, 210, 0, 0, false));
            // A code with no name of its own is shown as Other with the number in brackets.
            Assert.Equal("Other (150)", Utilities.eventFromData(0, 150, 0, 0, false));
        }

        [Fact]
        public void IsValidEmailChecksAddressShape()
        {
            // The rejected shapes below are: no @, an empty local part, a domain starting or
            // ending with a dot, a domain with no dot, and a space or bracket in the local part.
            Assert.True(Utilities.isValidEmail("alarm.desk@example.com"));
            Assert.False(Utilities.isValidEmail("alarm.example.com"));
            Assert.False(Utilities.isValidEmail("@example.com"));
            Assert.False(Utilities.isValidEmail("alarm@.example.com"));
            Assert.False(Utilities.isValidEmail("alarm@example.com."));
            Assert.False(Utilities.isValidEmail("alarm@examplecom"));
            Assert.False(Utilities.isValidEmail("alarm desk@example.com"));
            Assert.False(Utilities.isValidEmail("alarm(desk@example.com"));
        }

        [Fact]
        public void SettingsFileConversionsRoundTrip()
        {
            for (int index = 0; index < 8; index++)
            {
                // Each from*Index turns a list index into the stored byte and each to*Index turns
                // it back; gain has only three indices.
                Assert.Equal(index, Utilities.toHoldoffIndex(Utilities.fromHoldoffIndex(index)));
                Assert.Equal(index, Utilities.toBusyIndex(Utilities.fromBusyIndex(index)));
                if (index < 3)
                    Assert.Equal(index, Utilities.toGainIndex(Utilities.fromGainIndex(index)));
            }
            // Holdoff indices 0 to 7 map to 5 to 120 and busy indices to 0 to 90, so
            // toHoldoffIndex(60) gives 5.
            Assert.Equal(new byte[] { 5, 10, 15, 30, 45, 60, 90, 120 }, new[] { 0, 1, 2, 3, 4, 5, 6, 7 }.Select(Utilities.fromHoldoffIndex));
            Assert.Equal(new byte[] { 0, 5, 10, 15, 30, 45, 60, 90 }, new[] { 0, 1, 2, 3, 4, 5, 6, 7 }.Select(Utilities.fromBusyIndex));

            // Index 8 gives the index-0 value (5 for holdoff, 0 for busy) and a byte missing from
            // the tables, such as 7, gives index 0; toGainIndex gives 1 for both 3 and 36 but 0
            // for 0x48, so several bytes share a gain index.
            Assert.Equal(5, Utilities.fromHoldoffIndex(8));
            Assert.Equal(0, Utilities.fromBusyIndex(8));
            Assert.Equal(4, Utilities.fromGainIndex(3));
            Assert.Equal(0, Utilities.toHoldoffIndex(7));
            Assert.Equal(0, Utilities.toBusyIndex(7));
            Assert.Equal(1, Utilities.toGainIndex(3));
            Assert.Equal(0, Utilities.toGainIndex(0x48));
            Assert.Equal(1, Utilities.toGainIndex(36));

            // readByte and makeByte invert each other for all 256 values, and bit 0 of the
            // BitArray is the lowest bit: 0x05 sets bits 0 and 2.
            for (int value = 0; value < 256; value++)
                Assert.Equal((byte)value, Utilities.makeByte(Utilities.readByte((byte)value)));
            BitArray bits = Utilities.readByte(0x05);
            Assert.True(bits[0] && !bits[1] && bits[2] && !bits[7]);
        }

        [Fact]
        public void FebruaryHolidayHasTwentyNineDays()
        {
            // getDaysInMonth(2) takes no year and gives 29 day strings, the last being "29".
            Assert.Equal(29, Utilities.getDaysInMonth(2).Count);
            Assert.Equal("29", Utilities.getDaysInMonth(2)[28]);
        }
    }
}
