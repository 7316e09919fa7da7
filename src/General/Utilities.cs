/*
 * Static helpers used elsewhere in the program: a list of day numbers for a month, two email
 * syntax checks, plain-text printing through the WPF print dialog, conversions between one byte
 * and a BitArray, day names, decoding one event record's bytes into readable text, and paired
 * tables that turn list positions into holdoff, busy and gain values and back. No method depends
 * on another or on the static fields, so calls can come in any order. Each table pair is built so
 * that converting a listed value to an index and back returns the same value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.IO;

namespace ZalvaVio.General
{
    /// <summary>
    /// No method here reads or writes the static fields below. Each method works from its arguments
    /// alone, except that the print methods also open a dialog and read a file.
    /// </summary>
    public class Utilities
    {
        /// <summary>
        /// Fixed numeric identifiers for other code to read. Nothing in this class uses them.
        /// </summary>
        public static readonly int agentID = 65;
        public static readonly int dispID = 68;
        public static readonly int dtID = 76;
        /// <summary>
        /// Mutable process-wide values that any caller can change. They start as 0 and false, and
        /// no method here touches them.
        /// </summary>
        public static int id=0;
        public static bool saved = false;

        /// <summary>
        /// Returns the day numbers "1" through the month's last day as strings. The year is fixed
        /// at 2012, a leap year, so month 2 always yields 29 entries. A month outside 1–12 makes
        /// DateTime.DaysInMonth throw ArgumentOutOfRangeException.
        /// </summary>
        public static List<String> getDaysInMonth(int month)
        {
            int days = DateTime.DaysInMonth(2012, month);
            List<String> daysList = new List<String>();

            for (int i = 0; i < days; i++)
                daysList.Add((i + 1).ToString());

            return daysList;
        }

        /// <summary>
        /// Relies on the MailAddress constructor, which throws on input it cannot parse. Any
        /// exception, including one from null or empty input, becomes false. This accepts forms
        /// such as a display name with an address in angle brackets, which isValidEmail rejects.
        /// </summary>
        public static bool isValidEmailWindows(String email)
        {
            try
            {
                new MailAddress(email);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool isValidEmail(string email)
        {
            // Includes '@', so a second '@' anywhere in the domain fails the second loop.
            String specialChars = "()<>@,;:\\\"[]";
            // i counts the accepted local-part characters, so after the first loop it is also the
            // index of the '@'.
            int i = 0;
            char c = ' ';
            bool hasDot = false;

            for (int r = 0; r < email.Length; r++)
            {
                c = email[r];

                if (c == '@')
                {
                    break;
                }
                else if (c <= ' ' || c > 127)
                    return false;
                else if (specialChars.Contains(c))
                    return false;

                i++;

                // Reaching the end of the string without meeting '@' means there is no domain at
                // all.
                if (i == email.Length)
                    return false;
            }

            // An '@' at index 0 means the local part is empty.
            if (i == 0)
                return false;

            // Steps past the '@' to the first domain character. If '@' was the last character, the
            // domain is empty and the check fails.
            i++;

            if (i == email.Length)
                return false;

            // The checks above guarantee at least one domain character, so the body can index
            // email[i] on its first pass.
            do
            {
                c = email[i];

                if (c == '.')
                {
                    // A dot directly after '@' would start the domain with an empty label.
                    if (email[i - 1] == '@')
                        return false;

                    hasDot = true;
                }
                else if (c <= ' ' || c >= 127)
                    return false;
                else if (specialChars.Contains(c))
                    return false;
                
                i++;
            } while (i < email.Length);

            // i now equals email.Length, so email[i - 1] is the final character. A domain with no
            // dot, or one ending in a dot, fails.
            if (!hasDot || email[i - 1] == '.')
                return false;

            return true;
        }

        /// <summary>
        /// Prints a text file once the user confirms the print dialog, with one paragraph per line
        /// in 10-point Arial and 75-unit page padding. Any exception, such as a missing file or a
        /// printer failure, is shown in a message box instead of being thrown. If the dialog is
        /// cancelled, the file is never opened.
        /// </summary>
        public static void printTextFile(String fileName)
        {
            PrintDialog printDialog = new PrintDialog();
            // Turns off the page-range choice, so only the whole document can be printed.
            printDialog.UserPageRangeEnabled = false;
            try
            {
                if (printDialog.ShowDialog() == true)
                {
                    FlowDocument doc = new FlowDocument();

                    // Setting ColumnWidth to the printable width keeps the text in one column
                    // across the page instead of several narrower ones.
                    doc.ColumnWidth = printDialog.PrintableAreaWidth;
                    doc.PagePadding = new Thickness(75);
                    doc.FontFamily = new FontFamily("Arial, Helvetica, sans-serif");
                    doc.FontSize = 10;
                    doc.TextAlignment = TextAlignment.Left;

                    StreamReader reader = new StreamReader(fileName);

                    String text = reader.ReadToEnd();

                    // Splitting on '\n' and then removing '\r' handles both LF and CRLF files.
                    // Every line, empty ones included, becomes its own paragraph.
                    String[] lines = text.Split('\n');

                    foreach (String s in lines)
                    {
                        String rs = s.Replace("\r", "");

                        Paragraph p = new Paragraph();
                        // Zero margin and padding remove the default spacing WPF puts between
                        // paragraphs, so the lines print as consecutive lines of text.
                        p.Margin = new Thickness(0);
                        p.Padding = new Thickness(0);
                        p.Inlines.Add(new Run(rs));
                        doc.Blocks.Add(p);
                    }

                    reader.Close();

                    DocumentPaginator idp = ((IDocumentPaginatorSource)doc).DocumentPaginator;
                    // The second argument is the job description shown in the print queue; here it
                    // is the file path.
                    printDialog.PrintDocument(idp, fileName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Uses the same layout as the one-argument overload, but name becomes the print job
        /// description. There is no try/catch, so file and printing errors reach the caller.
        /// </summary>
        public static void printTextFile(String fileName, String name)
        {
            PrintDialog printDialog = new PrintDialog();
            printDialog.UserPageRangeEnabled = false;
            if (printDialog.ShowDialog() == true)
            {
                FlowDocument doc = new FlowDocument();

                doc.ColumnWidth = printDialog.PrintableAreaWidth;
                doc.PagePadding = new Thickness(75);
                doc.FontFamily = new FontFamily("Arial, Helvetica, sans-serif");
                doc.FontSize = 10;
                doc.TextAlignment = TextAlignment.Left;

                StreamReader reader = new StreamReader(fileName);

                String text = reader.ReadToEnd();

                String[] lines = text.Split('\n');
 
                foreach (String s in lines)
                {
                    String rs = s.Replace("\r", "");

                    Paragraph p = new Paragraph();
                    p.Margin = new Thickness(0);
                    p.Padding = new Thickness(0);
                    p.Inlines.Add(new Run(rs));
                    doc.Blocks.Add(p);
                }

                reader.Close();

                DocumentPaginator idp = ((IDocumentPaginatorSource)doc).DocumentPaginator;
                printDialog.PrintDocument(idp, name);
            }
        }

        /// <summary>
        /// Wraps one byte in an 8-entry BitArray, with index 0 as the least significant bit. For
        /// example, 0x05 gives true at indexes 0 and 2.
        /// </summary>
        public static BitArray readByte(byte b)
        {
            byte[] bOut = { b };
            BitArray bits = new BitArray(bOut);
            return bits;
        }

        /// <summary>
        /// Inverse of readByte: CopyTo packs index 0 into the least significant bit, so
        /// makeByte(readByte(b)) returns b. A BitArray longer than 8 does not fit the one-byte
        /// buffer, and CopyTo throws ArgumentException.
        /// </summary>
        public static byte makeByte(BitArray bits)
        {
            byte[] b = new byte[1];
            bits.CopyTo(b, 0);
            return b[0];
        }

        /// <summary>
        /// Maps 0–6 to three-letter names starting with Sunday, the same numbering as
        /// System.DayOfWeek, and maps 7 to a holiday marker. The value is taken modulo 8, so 8
        /// reads as "Sun" and 15 as "Hol".
        /// </summary>
        public static String dayOfWeek(byte num)
        {
            switch (num % 8)
            {
                case 0: return "Sun";
                case 1: return "Mon";
                case 2: return "Tue";
                case 3: return "Wed";
                case 4: return "Thu";
                case 5: return "Fri";
                case 6: return "Sat";
                case 7: return "Hol";
                default: return "?";
            }
        }

        /// <summary>
        /// Full-name counterpart of dayOfWeek with the same modulo-8 numbering; for example, 10
        /// gives "Tuesday".
        /// </summary>
        public static String dayOfWeekFull(byte num)
        {
            switch (num % 8)
            {
                case 0: return "Sunday";
                case 1: return "Monday";
                case 2: return "Tuesday";
                case 3: return "Wednesday";
                case 4: return "Thursday";
                case 5: return "Friday";
                case 6: return "Saturday";
                case 7: return "Holiday";
                default: return "?";
            }
        }

        /// <summary>
        /// Builds a readable description of one event from its bytes. An alarm of 1–96 is a zone
        /// alarm: broadcast selects the channel, and for Phone, Text or Email, ack adds the slot
        /// used or a failure reason. point appears only when dispatcher is true. Any other alarm
        /// value names a system event. Example: ack 2, alarm 5, broadcast 0x2, point 3 and
        /// dispatcher true give "Zone 5 Alarm (Point 3, Phone - Slot 2)".
        /// </summary>
        public static String eventFromData(byte ack, byte alarm, byte broadcast, byte point, bool dispatcher)
        {
            String decode = "";

            if (alarm > 0 && alarm < 97)
            {
                decode += "Zone " + alarm + " Alarm (";
                // Bit 0x80 is a separate network flag that puts "Network " before the rest. For
                // example, broadcast 0x81 gives "Network Radio 1".
                if ((broadcast & 0x80) > 0)
                {
                    decode += "Network ";
                }
                if (dispatcher)
                {
                    decode += "Point " + point + ", ";
                }
                // The channel is matched with the network bit cleared. A value that is not exactly
                // one listed flag appends "Other - " and the whole byte, network bit included; for
                // example, 0x83 appends "Other - 131".
                switch (broadcast & ~0x80)
                {
                    case 0x1:
                        decode += "Radio 1";
                        break;
                    case 0x2:
                        decode += "Phone";
                        break;
                    case 0x4:
                        decode += "Radio 2";
                        break;
                    case 0x8:
                        decode += "Text";
                        break;
                    case 0x10:
                        decode += "Email";
                        break;
                    default:
                        decode += "Other - " + (broadcast);
                        break;
                }
                // These detail branches compare the whole byte, so when the network bit is set
                // (for example 0x82) no ack detail is added.
                if (broadcast == 0x2)
                {
                    decode += " - ";
                    // For Phone, ack 1–3 is a slot number. Other values are status codes: 0, 4 and
                    // 8 describe the acknowledgement, 201–207 are modem errors and 220 upward are
                    // Ethernet errors.
                    if (ack > 0 && ack < 4)
                    {
                        decode += "Slot " + ack;
                    }
                    else
                    {
                        switch (ack)
                        {
                            case 0:
                                decode += "No Phone Numbers Available";
                                break;
                            case 4:
                                decode += "Acknowledgement Off";
                                break;
                            case 0x8:
                                decode += "No Acknowledgement Received";
                                break;
                            case 201:
                                decode += "Modem No Service";
                                break;
                            case 202:
                                decode += "Modem No SIM Card";
                                break;
                            case 203:
                                decode += "Phone Number Error";
                                break;
                            case 204:
                                decode += "Modem No Response";
                                break;
                            case 205:
                                decode += "Modem Network Error";
                                break;
                            case 206:
                                decode += "Modem Server Error";
                                break;
                            case 207:
                                decode += "Modem Unknown Error";
                                break;
                            case 220:
                                decode += "Ethernet Link Failure";
                                break;
                            case 221:
                                decode += "Ethernet IP Failure";
                                break;
                            case 222:
                                decode += "Ethernet DNS Failure";
                                break;
                            case 223:
                                decode += "Ethernet Server Failure";
                                break;
                            case 224:
                                decode += "Ethernet No Cable";
                                break;
                            case 225:
                                decode += "Ethernet Missing Settings";
                                break;
                            case 226:
                                decode += "Ethernet Unknown Failure";
                                break;
                            case 0xe7:
                                decode += "Ethernet Send Error";
                                break;
                            default:
                                decode += "Other - " + ack;
                                break;
                        }
                    }
                }
                else if (broadcast == 0x8 || broadcast == 0x10)
                {
                    decode += " - ";
                    // For Text and Email, ack 1–5 is read as a slot, except that 4 means "All" for
                    // Text and 5 means "All" for Email. Text with ack 5 therefore prints "Slot 5".
                    if (ack > 0 && ack < 6)
                    {
                        if (broadcast == 0x8 && ack == 4)
                            decode += "All";
                        else if (broadcast == 0x10 && ack == 5)
                            decode += "All";
                        else
                            decode += "Slot " + ack;
                    }
                    else
                    {
                        // Uses the same modem and Ethernet codes as the Phone table, but 0, 4, 8
                        // and 0xe7 are not listed, so they print as "Other - " and the number.
                        switch (ack)
                        {
                            case 201:
                                decode += "Modem No Service";
                                break;
                            case 202:
                                decode += "Modem No SIM Card";
                                break;
                            case 203:
                                decode += "Phone Number Error";
                                break;
                            case 204:
                                decode += "Modem No Response";
                                break;
                            case 205:
                                decode += "Modem Network Error";
                                break;
                            case 206:
                                decode += "Modem Server Error";
                                break;
                            case 207:
                                decode += "Modem Unknown Error";
                                break;
                            case 220:
                                decode += "Ethernet Link Failure";
                                break;
                            case 221:
                                decode += "Ethernet IP Failure";
                                break;
                            case 222:
                                decode += "Ethernet DNS Failure";
                                break;
                            case 223:
                                decode += "Ethernet Server Failure";
                                break;
                            case 224:
                                decode += "Ethernet No Cable";
                                break;
                            case 225:
                                decode += "Ethernet Missing Settings";
                                break;
                            case 226:
                                decode += "Ethernet Unknown Failure";
                                break;
                            default:
                                decode += "Other - " + ack;
                                break;
                        }
                    }
                }
                decode += ")";
            }
            else
            {
                // An alarm of 0 or 97–255 is a system event rather than a zone. Unlisted codes,
                // including 0 and 97–199, print "Other (n)".
                switch (alarm)
                {
                    case 200:
                        decode = "Power Off";
                        break;
                    case 201:
                        decode = "Power On (Central Mode)";
                        break;
                    case 202:
                        decode = "Power On (Portable Alarm Mode)";
                        break;
                    case 203:
                        decode = "System Battery Dead";
                        break;
                    case 204:
                        decode = "Incoming Call";
                        break;
                    case 205:
                        decode = "Program Mode";
                        break;
                    case 206:
                        decode = "Alert Mode";
                        break;
                    case 207:
                        String type = "Unknown";

                        // Here broadcast is matched as a whole byte without clearing the network
                        // bit, so 0x81 gives "Unknown".
                        switch (broadcast)
                        {
                            case 1:
                                type = "Radio";
                                break;
                            case 2:
                                type = "Phone";
                                break;
                            case 8:
                                type = "Text";
                                break;
                            case 16:
                                type = "Email";
                                break;
                        }

                        decode = "Daily Status Message (" + type;

                        // An ack of 0 means no error and adds nothing; for example, broadcast 8
                        // with ack 0 gives "Daily Status Message (Text)". An unlisted non-zero
                        // code prints "Error n".
                        if (ack > 0)
                        {
                            String error = "";

                            switch (ack)
                            {
                                case 201:
                                    error += "Modem No Service";
                                    break;
                                case 202:
                                    error += "Modem No SIM Card";
                                    break;
                                case 203:
                                    error += "Phone Number Error";
                                    break;
                                case 204:
                                    error += "Modem No Response";
                                    break;
                                case 205:
                                    error += "Modem Network Error";
                                    break;
                                case 206:
                                    error += "Modem Server Error";
                                    break;
                                case 207:
                                    error += "Modem Unknown Error";
                                    break;
                                case 220:
                                    error += "Ethernet Link Failure";
                                    break;
                                case 221:
                                    error += "Ethernet IP Failure";
                                    break;
                                case 222:
                                    error += "Ethernet DNS Failure";
                                    break;
                                case 223:
                                    error += "Ethernet Server Failure";
                                    break;
                                case 224:
                                    error += "Ethernet No Cable";
                                    break;
                                case 225:
                                    error += "Ethernet Missing Settings";
                                    break;
                                case 226:
                                    error += "Ethernet Unknown Failure";
                                    break;
                                default:
                                    error += "Error " + ack;
                                    break;
                            }

                            decode += ", " + error;
                        }

                        decode += ")";
                        break;
                    case 208:
                        decode = "Switch to Central Mode";
                        break;
                    case 209:
                        decode = "Switch to Portable Alarm Mode";
                        break;
                    case 210:
                        decode = "SD Card Software Upgrade";
                        break;
                    default:
                        decode = "Other (" + alarm + ")";
                        break;
                }
            }

            return decode;
        }

        //HOLDOFF and TIMEOUT
        public static byte fromHoldoffIndex(int index)
        {
            // Maps list positions 0–7 to 5, 10, 15, 30, 45, 60, 90 and 120. Any other index falls
            // back to 5, the same as index 0. toHoldoffIndex is the inverse.
            switch (index)
            {
                case 0:
                    return 5;
                case 1:
                    return 10;
                case 2:
                    return 15;
                case 3:
                    return 30;
                case 4:
                    return 45;
                case 5:
                    return 60;
                case 6:
                    return 90;
                case 7:
                    return 120;
                default:
                    return 5;
            }
        }

        /// <summary>
        /// The busy table is the holdoff table shifted down one place: index 0 is 0 and index 7 is
        /// 90. An out-of-range index gives 0. toBusyIndex is the inverse.
        /// </summary>
        public static byte fromBusyIndex(int index)
        {
            switch (index)
            {
                case 0:
                    return 0;
                case 1:
                    return 5;
                case 2:
                    return 10;
                case 3:
                    return 15;
                case 4:
                    return 30;
                case 5:
                    return 45;
                case 6:
                    return 60;
                case 7:
                    return 90;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Indexes 0–2 map to 8, 4 and 0, in descending order. Any other index gives 4, the value
        /// for index 1.
        /// </summary>
        public static byte fromGainIndex(int index)
        {
            switch (index)
            {
                case 0:
                    return 8;
                case 1:
                    return 4;
                case 2:
                    return 0;
                default:
                    return 4;
            }
        }

        /// <summary>
        /// Inverse of fromBusyIndex for the eight listed values. Any other byte returns 0, which
        /// maps back to 0, so an unlisted stored value becomes 0 after a round trip.
        /// </summary>
        public static int toBusyIndex(byte time)
        {
            switch (time)
            {
                case 0:
                    return 0;
                case 5:
                    return 1;
                case 10:
                    return 2;
                case 15:
                    return 3;
                case 30:
                    return 4;
                case 45:
                    return 5;
                case 60:
                    return 6;
                case 90:
                    return 7;
            }
            return 0;
        }

        /// <summary>
        /// Inverse of fromHoldoffIndex: for example, 45 gives 4, and fromHoldoffIndex(4) gives 45
        /// again. An unlisted value returns index 0, which fromHoldoffIndex turns into 5.
        /// </summary>
        public static int toHoldoffIndex(byte time)
        {
            switch (time)
            {
                case 5:
                    return 0;
                case 10:
                    return 1;
                case 15:
                    return 2;
                case 30:
                    return 3;
                case 45:
                    return 4;
                case 60:
                    return 5;
                case 90:
                    return 6;
                case 120:
                    return 7;
            }
            return 0;
        }

        /// <summary>
        /// Only the low four bits are compared, so bits 4–7 are ignored; for example, 0x28 matches
        /// 8 and gives index 0. A low nibble other than 8, 4 or 0 returns 1, the index of 4, which
        /// matches fromGainIndex's default.
        /// </summary>
        public static int toGainIndex(byte val)
        {
            switch (val & 15)
            {
                case 8:
                    return 0;
                case 4:
                    return 1;
                case 0:
                    return 2;
            }
            return 1;
        }
    }
}
