/*
 * Builds a PDF report of registered, unmapped and unregistered points, repeaters and network
 * buttons from the view models handed to the window, in one of three layouts chosen by the user.
 * continue_Click hides the window, asks TextFile.savePDF for an output path named after the chosen
 * layout, stores it in the path field and only then calls buildPDF, which reads that field.
 * buildPDF sorts points into mapped, unmapped and unregistered lists, lays out one MigraDoc
 * section by point number, by zone or by point type, appends repeater and network button tables,
 * then renders and saves the file and records it in RecentlySaved. CellSetup, ZoneDescription,
 * UnmappedPoints and UnregisteredPoints build the shared table formats that the three layouts
 * reuse.
 */
using ZalvaVio.View.Pages;
using ZalvaVio.ViewModel;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;
using PdfSharpCore.Pdf;
using PdfSharpCore.Drawing;
using ZalvaVio.General;

namespace ZalvaVio.View
{
    public partial class PointFile : Window
    {
        /// <summary>
        /// View models supplied by the caller; buildPDF reads point, zone description, repeater and
        /// device settings data from them.
        /// </summary>
        private ScheduleSettingsVM scheduleSettingsVM;
        private ScheduleVM scheduleVM;
        private ZoneMappingVM zoneMappingVM;
        private DeviceSettingsVM deviceSettingsVM;
        private PointSetupVM pointSetupVM;
        private ZoneDescriptionsVM zoneDescVM;
        private RepeatersVM repeatersVM;
        private ZalvaVio.View.Pages.DeviceSettings settingsPage;
        /// <summary>
        /// Set by continue_Click from the save dialog, where an empty string means no file was
        /// chosen; buildPDF copies it as the output file path.
        /// </summary>
        private string path;
        private string device = "";
        /// <summary>
        /// Passed to TextFile.savePDF together with the system ID when the save path is requested.
        /// </summary>
        private string deviceFile = "";

        /// <summary>
        /// InitializeComponent runs first so that the named option controls exist; the arguments
        /// are kept for buildPDF, which runs when Continue is clicked.
        /// </summary>
        public PointFile(bool disp, string device, string deviceFile, ScheduleSettingsVM scheduleSettings, ScheduleVM schedule, ZoneMappingVM zoneMapping, DeviceSettingsVM deviceSettings, PointSetupVM pointSetup, ZoneDescriptionsVM zoneDesc, RepeatersVM repeaters, DeviceSettings settingsPage)
        {
            this.InitializeComponent();
            this.scheduleSettingsVM = scheduleSettings;
            this.scheduleVM = schedule;
            this.zoneMappingVM = zoneMapping;
            this.deviceSettingsVM = deviceSettings;
            this.pointSetupVM = pointSetup;
            this.zoneDescVM = zoneDesc;
            this.repeatersVM = repeaters;
            this.settingsPage = settingsPage;
            this.device = device;
            this.deviceFile = deviceFile;
        }

        /// <summary>
        /// Restores the default options: sort by point number, include repeaters and network
        /// buttons, and leave out unregistered points.
        /// </summary>
        private void default_Click(object sender, RoutedEventArgs e)
        {
            sortSelection.SelectedIndex = 0;
            repeaterSelection.IsChecked = true;
            netButtonSelection.IsChecked = true;
            includeUnregistered.IsChecked = false;
        }

        private void continue_Click(object sender, RoutedEventArgs e)
        {
            // The options window is hidden while the save dialog and the PDF build run, and it is
            // closed on both branches below.
            this.Hide();

            // save as dialog
            if (sortSelection.SelectedIndex == 0)
                path = TextFile.savePDF("point_repeater_by_point_number", deviceFile, deviceSettingsVM.systemID);
            else if (sortSelection.SelectedIndex == 1)
                path = TextFile.savePDF("point_repeater_by_zone", deviceFile, deviceSettingsVM.systemID);
            else
                path = TextFile.savePDF("point_repeater_by_point_type", deviceFile, deviceSettingsVM.systemID);

            // close if no file is selected
            if (path.Equals(""))
            {
                // An empty path from savePDF is treated as a cancelled dialog, so no document is
                // built.
                this.Close();
            }
            // create PDF document from selections
            else
            {
                // The sort index and two of the checkbox states are passed as arguments; the
                // network button checkbox is read directly inside buildPDF instead.
                buildPDF(sortSelection.SelectedIndex, repeaterSelection.IsChecked.Value, includeUnregistered.IsChecked.Value);
                this.Close();
            }
        }

        private void cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// index 0 lays out by point number, 1 by zone and any other value by point type; repeaters
        /// and unreg switch the repeater table and the unregistered points section on or off.
        /// </summary>
        private void buildPDF(int index, bool repeaters, bool unreg)
        {
            // PDF file path
            string filePath = this.path;

            // font format
            Font f = new Font();
            // This bold 12-point font is used for the zone, unmapped, repeater and network button
            // titles.
            f.Bold = true;
            f.Size = 12;

            // 3 lists of mapped points, unmapped points, and unreg
            List<PointVM> mapped = new List<PointVM>();
            // mapped collects registered points that have at least one nonzero zone slot among
            // those checked, and unmapped collects registered points found with a zero slot. A
            // rover button can land in both lists: with zoneArray {0,5,0,0}, j=0 adds it to
            // unmapped and j=1 adds it to mapped.
            List<PointVM> unmapped = new List<PointVM>();
            // Filled only when unreg is true, so it stays empty otherwise.
            List<PointVM> unreg_list = new List<PointVM>();

            // populate lists
            for (int i = 0; i < pointSetupVM.points.Count; i++)
            {
                // rover buttons have 4 zone array indexes
                // all other points have 1 zone array index
                int repeatTimes = 1;
                // Rover buttons have four zone slots to examine; every other style uses only the
                // first slot.
                if (pointSetupVM.points[i].style == PointSetupVM.PointStyles.RoverButton)
                {
                    repeatTimes = 4;
                }

                // iterate through all zone array indexes
                // if rover button, there will be 4
                // else only 1
                for (int j = 0; j < repeatTimes; j++)
                {
                    // An identifier of "Unavailable" marks a point as unregistered, and such
                    // points are handled only by the unreg branch below.
                    if (!pointSetupVM.points[i].identifier.Equals("Unavailable"))
                    {
                        // A point is added to mapped on the first nonzero slot found, and the
                        // Contains check stops a rover from being added once per slot.
                        if (pointSetupVM.points[i].zoneArray[j] > 0 && !mapped.Contains(pointSetupVM.points[i]))
                        {
                            mapped.Add(pointSetupVM.points[i]);
                        }
                        else if (!unmapped.Contains(pointSetupVM.points[i]) && !mapped.Contains(pointSetupVM.points[i]))
                        {
                            // A point that is already mapped is kept out of unmapped, so with
                            // {5,0,0,0} a rover stays only in mapped; the slots still at zero are
                            // picked up later by UnmappedPoints.
                            unmapped.Add(pointSetupVM.points[i]);
                        }
                    }

                    // unregistered points
                    else if (unreg)
                    {
                        // There is now enough information on the point to add it to the unregistered points list. (difference between initial device data and user defined data)
                        if ((!pointSetupVM.points[i].description.Equals("")) || (pointSetupVM.points[i].zoneArray[j] > 0))
                        {
                            // An unregistered point qualifies through a description or any nonzero
                            // slot; the Contains check stops a rover from being added up to four
                            // times.
                            if(!unreg_list.Contains(pointSetupVM.points[i]))
                            {
                                unreg_list.Add(pointSetupVM.points[i]);
                            }
                        }
                    }
                }
            }

            // Updates zone description to match latest assigned point description
            if (Utilities.id == Utilities.dispID)
            {
                // When the two Utilities IDs match, the zone label strings of each wireless point
                // are rebuilt from the ZoneDescriptionsVM singleton. This changes the shared point
                // data rather than the PDF. Zone numbers run from 1 to 96 while descriptions are
                // zero-based, so zone 3 reads zoneDesc[2]; zones needs at least 97 entries and
                // zoneDesc at least 96.
                for (int ind = 0; ind < PointSetupVM.numOfWirelessPoints; ind++)
                {
                    for (int z = 1; z < 97; z++)
                        pointSetupVM.points[ind].zones[z] = "Zone " + z + " (" + ZoneDescriptionsVM.getInstance().zoneDesc[z-1].description + ")";
                }
            }

            // PDF Document Generation //
            Document document = new Document();             // generated PDF via Migradoc

            // First section
            Section s1 = document.AddSection();
            // A single section is used, numbered from page 1, with 40-point side margins;
            // document.LastSection below therefore always refers to s1.
            s1.PageSetup.OddAndEvenPagesHeaderFooter = false;
            s1.PageSetup.StartingNumber = 1;
            s1.PageSetup.LeftMargin = 40;
            s1.PageSetup.RightMargin = 40;

            // Header
            HeaderFooter header = s1.Headers.Primary;               // Primary header
            Paragraph headerParagraph = header.AddParagraph();      // header paragraph
            // This local path is the application's folder and hides the path field; the PDF itself
            // is saved to filePath, which was copied from the field earlier.
            string path = Directory.GetParent(System.Windows.Application.ResourceAssembly.Location).ToString();
            // MigraDocCore needs an image source implementation before ImageSource.FromFile can
            // load anything; it is created only if none has been set yet.
            if (ImageSource.ImageSourceImpl == null)
                ImageSource.ImageSourceImpl = new PdfSharpCore.Utils.ImageSharpImageSource<SixLabors.ImageSharp.PixelFormats.Rgba32>();
            // The header logo is loaded from logo.png in the application folder.
            Image headerImage = headerParagraph.AddImage(ImageSource.FromFile(path + "\\logo.png")); // header image

            // Footer                                               
            Paragraph footerParagraph = new Paragraph();                // footer paragraph
            footerParagraph.AddText("Page ");
            footerParagraph.AddPageField();
            // The footer reads "Page " followed by the current page number field.
            s1.Footers.Primary.Add(footerParagraph);

            // Body 1
            // customer name plus date info
            Paragraph paragraph = s1.AddParagraph();
            paragraph.AddText("Customer Name: ");
            // The customer name comes from the name text box on this window.
            paragraph.AddText(name.Text);
            paragraph.AddLineBreak();
            paragraph.AddText("Dispatcher II - System ID " + deviceSettingsVM.systemID);
            paragraph.AddLineBreak();
            DateTime curDate = DateTime.Now;
            // Month and day are not zero-padded, while hour, minute and second are padded to two
            // digits.
            paragraph.AddText(curDate.Month + "/" + curDate.Day + "/" + curDate.Year + " - " + curDate.Hour.ToString("00") + ":" + curDate.Minute.ToString("00") + ":" + curDate.Second.ToString("00"));

            // Report information
            s1.AddParagraph("");
            // This paragraph states which filters are in effect. The rover asterisk note is left
            // out of the point-type layout because that layout does not add asterisks to
            // identifiers.
            Paragraph paragraph2 = s1.AddParagraph();
            // adds description on whether or not document has unregistered points
            if (unreg)
                paragraph2.AddText("Any registered points as well as any points with either an associated zone or unique description will appear in this document.");
            else
                paragraph2.AddText("Only registered points will appear in this document.");
            // adds description on whether or not document has repeaters with ID and locaion
            if (repeaters)
                paragraph2.AddText(" Any repeaters with no ID and no location will be omitted.");
            // adds description on whether or not document has network buttons with ID and location
            if (netButtonSelection.IsChecked == true)
                paragraph2.AddText(" Any network buttons with no ID and no location will be omitted.");
            // adds indicator description for Rover Buttons
            if (index != 2)
                paragraph2.AddText(System.Environment.NewLine + "Any point with an asterick (*) is a Rover Button.");

            // sorted by point number
            // begin adding body
            s1.AddParagraph("");
            // By point number: one four-column table of mapped points, then unmapped and
            // unregistered points, each starting on a new page.
            if (index == 0)
            {
                int count = 0;
                s1.AddParagraph("Mapped Points");
                // unreg_list is empty unless unreg is set, so this count covers only the points
                // the report would show.
                count = mapped.Count + unmapped.Count + unreg_list.Count;
                if (count > 0)
                {
                    // if there are mapped points
                    if (mapped.Count > 0)
                    {
                        // CellSetup supplies the column widths and the header row; each row added
                        // after that is one point.
                        Table table = CellSetup(document);
                        for (int i = 0; i < mapped.Count(); i++)
                        {
                            // string to store all zones for a point (if a point has multiple zones, i.e. rover button)
                            string zoneDescriptions = ZoneDescription(mapped, i);
                            
                            Row row = table.AddRow();
                            Cell cell = row.Cells[0];
                            // The point number is the point's 1-based position in
                            // pointSetupVM.points.
                            cell.AddParagraph((pointSetupVM.points.IndexOf(mapped[i]) + 1).ToString());
                            cell = row.Cells[1];
                            // Rover buttons get a trailing asterisk; every other point gets a
                            // space instead.
                            cell.AddParagraph(mapped[i].identifier + (mapped[i].style == PointSetupVM.PointStyles.RoverButton? '*' : ' '));
                            // Cells are addressed by column index, so filling column 3 before
                            // column 2 does not change the layout.
                            cell = row.Cells[3];
                            cell.AddParagraph(zoneDescriptions);
                            cell = row.Cells[2];
                            cell.AddParagraph((mapped[i].description != "" ? mapped[i].description : "Not Assigned"));
                        }
                        // Every table gets the same pair of calls, which apply a single
                        // transparent box edge and interior edges across all of its rows and
                        // columns.
                        table.SetEdge(0, 0, table.Columns.Count, table.Rows.Count, Edge.Box, BorderStyle.Single, 5, Colors.Transparent);
                        table.SetEdge(0, 0, table.Columns.Count, table.Rows.Count, Edge.Interior, BorderStyle.Single, 5, Colors.Transparent);
                        document.LastSection.Add(table);
                    }
                    // if there are unmapped points
                    if (unmapped.Count > 0)
                    {
                        s1.AddPageBreak();
                        s1.AddParagraph("Unmapped Points");
                        // Both lists are passed because UnmappedPoints also looks for zero slots
                        // on mapped rover buttons.
                        document.LastSection.Add(UnmappedPoints(document, mapped, unmapped));
                    }
                    // if there are unregistered points
                    if (unreg)
                    {
                        if (unreg_list.Count > 0)
                        {
                            s1.AddPageBreak();
                            s1.AddParagraph("Unregistered Points");
                            document.LastSection.Add(UnregisteredPoints(document, unreg_list));
                        }
                    }
                } // no points mapped, showbox
                else
                {
                    // With nothing to list, a message is shown and the method returns before any
                    // rendering, so no file is written even though a path was chosen.
                    MessageBox.Show("No Registered" + (unreg ? " or Unregistered" : "") + " Points!", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
            }
            // sorted by zone
            // begin adding body
            else if (index == 1)
            {
                // determine zones
                List<int> zones = new List<int>();
                // Zone numbers are gathered from every point, registered or not, so a zone used
                // only by an unregistered point still gets a heading and a table with just its
                // header row.
                for (int i = 0; i < pointSetupVM.points.Count; i++)
                {
                    // if a rover button, there will be four index's
                    // zone array to correspnding rover zones
                    int repeatTimes = 1;
                    if (pointSetupVM.points[i].style == PointSetupVM.PointStyles.RoverButton)
                    {
                        repeatTimes = 4;
                    }
                    for(int j = 0; j < repeatTimes; j++)
                    {
                        int currZone = pointSetupVM.points[i].zoneArray[j];
                        if(currZone == 0)
                        {
                        }
                        else if (!zones.Contains(currZone))
                        {
                            zones.Add(currZone);
                        }
                    }
                }
                // Zones are printed in ascending number order, and zone 0 is never included.
                zones.Sort();
                int totalRows = 0;
                // Pagination is approximate and counts lines. The first page allows 38 lines
                // because of the header text, and later pages allow 41.
                int maxOnePage = 38;
                int nextSectionCount = 0;
                for (int z = 0; z < zones.Count; z++)
                {
                    Paragraph paragraph1 = new Paragraph();
                    paragraph1.Format.Alignment = ParagraphAlignment.Center;
                    paragraph1.AddFormattedText("Zone " + zones[z], f);
                    paragraph1.AddLineBreak();
                    string zoneDescString = "";
                    // Zone n reads its description from zoneDesc[n - 1]; an empty description is
                    // printed as "None".
                    if (zones[z] > 0)
                        zoneDescString = zoneDescVM.zoneDesc[zones[z] - 1].description.ToString();
                    if (zoneDescString == "")
                        zoneDescString = "None";
                    paragraph1.AddFormattedText("Description: " + zoneDescString);
                    paragraph1.AddLineBreak();
                    paragraph1.AddLineBreak();
                    // A zone section counts as 4 lines for its heading paragraph, plus 1 for the
                    // table header and 1 for each matching point.
                    nextSectionCount = 4;
                    Table table = new Table();
                    table.Borders.Width = 1;
                    Column column = table.AddColumn(125);
                    column = table.AddColumn(75);
                    column = table.AddColumn(document.DefaultPageSetup.PageWidth - 200);
                    Row row = table.AddRow();
                    Cell cell = row.Cells[0];
                    cell.AddParagraph().AddFormattedText("Point #", TextFormat.Italic);
                    cell = row.Cells[1];
                    cell.AddParagraph().AddFormattedText("Point ID", TextFormat.Italic);
                    cell = row.Cells[2];
                    cell.AddParagraph().AddFormattedText("Point Description", TextFormat.Italic);
                    nextSectionCount++;
                    // Only mapped points are listed; a point joins a zone's table if any of its
                    // checked slots equals that zone.
                    for (int i = 0; i < mapped.Count; i++)
                    {
                        string rover = "";
                        bool zMatch = false;
                        int zMax = 1;
                        if (mapped[i].style == PointSetupVM.PointStyles.RoverButton)
                            zMax = 4;
                        for (int zInd = 0; zInd < zMax; zInd++)
                        {
                            // zMatch stays true once any slot matches. For rovers, each matching
                            // slot is appended as a suffix, so slots 1 and 2 set to zone 5 give
                            // "12 (1) (2)" for point 12 in the zone 5 table.
                            bool currMatch = mapped[i].zoneArray[zInd] == zones[z];
                            zMatch = currMatch ? currMatch : zMatch;
                            if (currMatch && mapped[i].style == PointSetupVM.PointStyles.RoverButton)
                            {
                                rover += " (" + (zInd + 1).ToString() + ")";
                            }
                        }
                        if (zMatch)
                        {
                            int ind = pointSetupVM.points.IndexOf(mapped[i]);
                            row = table.AddRow();
                            cell = row.Cells[0];
                            cell.AddParagraph((ind + 1).ToString() + rover);
                            cell = row.Cells[1];
                            cell.AddParagraph(mapped[i].identifier + (mapped[i].style == PointSetupVM.PointStyles.RoverButton ? '*' : ' '));
                            cell = row.Cells[2];
                            cell.AddParagraph((pointSetupVM.points[ind].description != "" ? pointSetupVM.points[ind].description : "Not Assigned"));
                            nextSectionCount++;
                        }
                    }
                    // When the section would overflow the page and it is not the last zone, a page
                    // break is inserted before it and the count restarts from this section. For
                    // example, 30 lines used plus a 6-line section gives 36, which fits, but 36
                    // plus another 6 exceeds 38 and forces a break.
                    if (totalRows + nextSectionCount > maxOnePage)
                    {
                        if (zones.Count != z + 1)
                        {
                            s1.AddPageBreak();
                            maxOnePage = 41;
                            totalRows = nextSectionCount;
                            nextSectionCount = 0;
                        }
                    }
                    else
                        totalRows += nextSectionCount;
                    // The heading is added only after any page break so that it starts the new
                    // page together with its table.
                    s1.Add(paragraph1);
                    table.SetEdge(0, 0, table.Columns.Count, table.Rows.Count, Edge.Box, BorderStyle.Single, 5, Colors.Transparent);
                    table.SetEdge(0, 0, table.Columns.Count, table.Rows.Count, Edge.Interior, BorderStyle.Single, 5, Colors.Transparent);
                    document.LastSection.Add(table);
                    s1.AddParagraph("");
                }

                // if there are unmapped points
                if (unmapped.Count > 0)
                {
                    s1.AddPageBreak();

                    // Unmapped points start a new page under a centred bold title, using the same
                    // three-column table as the point-number layout.
                    Paragraph paragraph1 = s1.AddParagraph();
                    paragraph1.Format.Alignment = ParagraphAlignment.Center;
                    paragraph1.AddFormattedText("Unmapped Points", f);
                    paragraph1.AddLineBreak();
                    paragraph1.AddLineBreak();

                    document.LastSection.Add(UnmappedPoints(document, mapped, unmapped));
                }

                // if there are unregistered points
                if (unreg)
                {
                    if (unreg_list.Count > 0)
                    {
                        s1.AddPageBreak();
                        s1.AddParagraph("Unregistered Points");
                        document.LastSection.Add(UnregisteredPoints(document, unreg_list));
                    }
                }
            }
            else
            {
                // Styles are visited in enum declaration order, and a style is skipped when it has
                // no mapped or unmapped points.
                PointSetupVM.PointStyles[] allPointStyles = (PointSetupVM.PointStyles[])Enum.GetValues(typeof(PointSetupVM.PointStyles));
                for (int i = 0; i < allPointStyles.Length; i++)
                {
                    PointSetupVM.PointStyles pointStyle = allPointStyles[i];
                    List<PointVM> mappedStyleList = mapped.Where(x => x.style == pointStyle).ToList();
                    List<PointVM> unmappedStyleList = unmapped.Where(x => x.style == pointStyle).ToList();

                    // titles
                    string title = "";
                    if ((mappedStyleList.Count > 0) || (unmappedStyleList.Count > 0))
                    {
                        // Indexing an empty mappedStyleList throws, so the catch takes the title
                        // from unmappedStyleList instead; the enclosing check guarantees that list
                        // is not empty.
                        try
                        {
                            title = mappedStyleList[0].styleName;
                            s1.AddParagraph("");
                            s1.AddParagraph().AddFormattedText(title, TextFormat.Bold | TextFormat.Underline);
                        }
                        catch
                        {
                            title = unmappedStyleList[0].styleName;
                            s1.AddParagraph("");
                            s1.AddParagraph().AddFormattedText(title, TextFormat.Bold | TextFormat.Underline);
                        }
                    }
                    if (mappedStyleList.Count > 0)
                    {
                        s1.AddParagraph("Mapped " + title + " Points");
                        Table table = CellSetup(document);
                        for (int j = 0; j < mappedStyleList.Count(); j++)
                        {
                            string zoneDescriptions = ZoneDescription(mappedStyleList, j);
                            
                            Row row = table.AddRow();
                            Cell cell = row.Cells[0];
                            cell.AddParagraph((pointSetupVM.points.IndexOf(mappedStyleList[j]) + 1).ToString());
                            cell = row.Cells[1];
                            // In this layout identifiers are printed without the rover asterisk.
                            cell.AddParagraph(mappedStyleList[j].identifier);
                            cell = row.Cells[3];
                            cell.AddParagraph(zoneDescriptions);
                            cell = row.Cells[2];
                            cell.AddParagraph((mappedStyleList[j].description != "" ? mappedStyleList[j].description : "Not Assigned"));
                        }
                        table.SetEdge(0, 0, table.Columns.Count, table.Rows.Count, Edge.Box, BorderStyle.Single, 5, Colors.Transparent);
                        table.SetEdge(0, 0, table.Columns.Count, table.Rows.Count, Edge.Interior, BorderStyle.Single, 5, Colors.Transparent);
                        document.LastSection.Add(table);
                    }
                    if (unmappedStyleList.Count > 0)
                    {
                        s1.AddParagraph("");
                        s1.AddParagraph("Unmapped " + title + " Points");
                        // Only this style's points are passed, so each style gets its own unmapped
                        // table with no page break between styles.
                        document.LastSection.Add(UnmappedPoints(document, mappedStyleList, unmappedStyleList));
                    }
                }
                if (unreg)
                {
                    if (unreg_list.Count > 0)
                    {
                        s1.AddPageBreak();
                        s1.AddParagraph("Unregistered Points");
                        document.LastSection.Add(UnregisteredPoints(document, unreg_list));
                    }
                }
            }

            // adds repeaters
            if (repeaters)
            {
                // A repeater is listed when it has a location or a real identifier. This count and
                // the row loop below use the same test, which keeps the row count passed to
                // SetEdge equal to the rows actually added.
                int numOfRepeaters = 0;
                // determines how many repeaters have an ID or a location
                for (int i = 0; i < RepeatersVM.numOfRepeaters; i++)
                {
                    if ((!repeatersVM.repeaterLocation[i].description.Equals("")) || (!repeatersVM.repeaterLocation[i].identifier.Equals("Unavailable")))
                    {
                        numOfRepeaters++;
                    }
                }
                if (numOfRepeaters > 0)
                {
                    s1.AddParagraph("");
                    Paragraph paragraph3 = s1.AddParagraph();
                    paragraph3.Format.Alignment = ParagraphAlignment.Center;
                    paragraph3.AddFormattedText("Repeaters", f);
                    paragraph3.AddLineBreak();
                    paragraph3.AddLineBreak();

                    // Table data
                    Table table = new Table();
                    table.Borders.Width = 1;
                    Column column = table.AddColumn(75);
                    column = table.AddColumn(125);
                    // The last column takes the page width minus the fixed columns, so together
                    // the columns total DefaultPageSetup.PageWidth.
                    column = table.AddColumn(document.DefaultPageSetup.PageWidth - 200);
                    Row row = table.AddRow();
                    Cell cell = row.Cells[0];
                    cell.AddParagraph().AddFormattedText("Repeater #", TextFormat.Italic);
                    cell = row.Cells[1];
                    cell.AddParagraph().AddFormattedText("Repeater ID", TextFormat.Italic);
                    cell = row.Cells[2];
                    cell.AddParagraph().AddFormattedText("Repeater Location", TextFormat.Italic);
                    for (int i = 0; i < RepeatersVM.numOfRepeaters; i++)
                    {
                        if (repeatersVM.repeaterLocation[i].description.Equals("") && repeatersVM.repeaterLocation[i].identifier.Equals("Unavailable"))
                        {

                        }
                        else
                        {
                            row = table.AddRow();
                            cell = row.Cells[0];
                            cell.AddParagraph((i + 1).ToString());
                            cell = row.Cells[1];
                            cell.AddParagraph(repeatersVM.repeaterLocation[i].identifier);
                            cell = row.Cells[2];
                            cell.AddParagraph(repeatersVM.repeaterLocation[i].description);
                        }
                    }
                    // numOfRepeaters + 1 covers the header row plus one row per listed repeater.
                    table.SetEdge(0, 0, 3, numOfRepeaters + 1, Edge.Box, BorderStyle.Single, 5, Colors.Transparent);
                    table.SetEdge(0, 0, 3, numOfRepeaters + 1, Edge.Interior, BorderStyle.Single, 5, Colors.Transparent);
                    document.LastSection.Add(table);
                }
            }

            // adds network buttons
            if (netButtonSelection.IsChecked == true)
            {
                // Network buttons use the same rule as repeaters: a description or a real
                // identifier gets a button listed.
                int numOfNetPoints = 0;
                // determines how many network buttons are registered
                for (int i = 0; i < PointSetupVM.numOfNetworkPoints; i++)
                {
                    if ((!pointSetupVM.netPoints[i].description.Equals("")) || (!pointSetupVM.netPoints[i].identifier.Equals("Unavailable")))
                    {
                        numOfNetPoints++;
                    }
                }
                if (numOfNetPoints > 0)
                {
                    // Unlike repeaters, which follow on the same page, network buttons always
                    // begin a new page.
                    s1.AddPageBreak();
                    Paragraph paragraph3 = s1.AddParagraph();
                    paragraph3.Format.Alignment = ParagraphAlignment.Center;
                    paragraph3.AddFormattedText("Network Buttons", f);
                    paragraph3.AddLineBreak();
                    paragraph3.AddLineBreak();
                    Table table = new Table();      // table enumerating network buttons
                    table.Borders.Width = 1;
                    Column column = table.AddColumn(50);
                    column = table.AddColumn(125);
                    column = table.AddColumn(50);
                    column = table.AddColumn(document.DefaultPageSetup.PageWidth - 225);
                    Row row = table.AddRow();
                    Cell cell = row.Cells[0];
                    cell.AddParagraph().AddFormattedText("Button # ", TextFormat.Italic);
                    cell = row.Cells[1];
                    cell.AddParagraph().AddFormattedText("Button ID", TextFormat.Italic);
                    cell = row.Cells[2];
                    cell.AddParagraph().AddFormattedText("Zone #", TextFormat.Italic);
                    cell = row.Cells[3];
                    cell.AddParagraph().AddFormattedText("Button Location", TextFormat.Italic);
                    for (int i = 0; i < PointSetupVM.numOfNetworkPoints; i++)
                    {
                        if (pointSetupVM.netPoints[i].description.Equals("") && pointSetupVM.netPoints[i].identifier.Equals("Unavailable"))
                        {

                        }
                        else
                        {
                            row = table.AddRow();
                            cell = row.Cells[0];
                            cell.AddParagraph((i + 1).ToString());
                            cell = row.Cells[1];
                            cell.AddParagraph(pointSetupVM.netPoints[i].identifier);
                            cell = row.Cells[2];
                            // A zone0 of 0 is printed as "None".
                            cell.AddParagraph(pointSetupVM.netPoints[i].zone0 == 0 ? "None" : pointSetupVM.netPoints[i].zone0.ToString());
                            cell = row.Cells[3];
                            cell.AddParagraph(pointSetupVM.netPoints[i].description);
                        }
                    }
                    table.SetEdge(0, 0, table.Columns.Count, table.Rows.Count, Edge.Box, BorderStyle.Single, 5, Colors.Transparent);
                    table.SetEdge(0, 0, table.Columns.Count, table.Rows.Count, Edge.Interior, BorderStyle.Single, 5, Colors.Transparent);
                    document.LastSection.Add(table);
                }
            }

            // give notification before PDF generation
            ScanningDrives alert = new ScanningDrives("Please wait while your PDF document is generated, this may take a few moments.", "Generating PDF Document");
            // Rendering and saving both run inside this block, so any failure is reported through
            // the save error message.
            try
            {
                // show alert resume PDF generation
                alert.Show();
                // The half-second pause blocks the UI thread after the notice window is shown and
                // before rendering starts.
                System.Threading.Thread.Sleep(500);

                // The true argument selects Unicode text encoding for the rendered PDF.
                PdfDocumentRenderer pdfRenderer = new PdfDocumentRenderer(true);
                pdfRenderer.Document = document;

                // create pdf
                pdfRenderer.RenderDocument();
                // Saving fails if the file cannot be written, for example when another program
                // holds it open, and the catch below handles that case.
                pdfRenderer.PdfDocument.Save(filePath);
                String theDate = curDate.Month + "/" + curDate.Day + "/" + curDate.Year;
                // The saved file is recorded with the label "Point/Repeater" and a date in
                // month/day/year form.
                RecentlySaved.addSavedItem(filePath, "Point/Repeater",theDate);
                
                alert.Close();

                MessageBox.Show("Your point/repeater information file has been saved succesfully.", "Point/Repeater Information Saved", MessageBoxButton.OK, MessageBoxImage.Asterisk);

            }
            catch (Exception)
            {
                // The notice window is closed on both the success path and the failure path.
                alert.Close();
                MessageBox.Show("The document failed to save correctly. If you are overwriting an existing document, please verify the document is not currently open in another program or viewer.", "File Save Error", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Returns a three-column table with one row for each point that has at least one zero zone
        /// slot; rover rows list those slots after the point number.
        /// </summary>
        private Table UnmappedPoints(Document document, List<PointVM> mappedPointsList, List<PointVM> unmappedPointsList)
        {
            // Mapped points are merged in so that rover buttons with some zero slots are found,
            // Distinct removes points present in both lists, and rows follow the order of
            // pointSetupVM.points.
            List<PointVM> unmappedPoints = unmappedPointsList.Concat(mappedPointsList).Distinct().OrderBy(x => pointSetupVM.points.IndexOf(x)).ToList();

            Table table = new Table();
            // Table data
            table.Borders.Width = 1;
            Column column = table.AddColumn(125);
            column = table.AddColumn(75);
            column = table.AddColumn(document.DefaultPageSetup.PageWidth - 200);
            Row row = table.AddRow();
            Cell cell = row.Cells[0];
            cell.AddParagraph().AddFormattedText("Point #", TextFormat.Italic);
            cell = row.Cells[1];
            cell.AddParagraph().AddFormattedText("Point ID", TextFormat.Italic);
            cell = row.Cells[2];
            cell.AddParagraph().AddFormattedText("Point Description", TextFormat.Italic);
            for (int i = 0; i < unmappedPoints.Count(); i++) 
            {
                string rover = "";
                bool zMatch = false;
                int zMax = 1;
                if (unmappedPoints[i].style == PointSetupVM.PointStyles.RoverButton)
                    zMax = 4;
                for (int z = 0; z < zMax; z++)
                {
                    // A row is produced if any checked slot is zero, so mapped non-rover points,
                    // whose only slot is nonzero, never appear.
                    zMatch = unmappedPoints[i].zoneArray[z] == 0 ? true : zMatch;
                    // For rovers the zero slots are listed, so zoneArray {5,0,0,7} gives the
                    // suffix " (2) (3)".
                    if (unmappedPoints[i].zoneArray[z] == 0 && zMax > 1)
                    {
                        rover += " (" + (z + 1).ToString() + ")";
                    }
                }
                if (zMatch)
                {
                    int ind = pointSetupVM.points.IndexOf(unmappedPoints[i]);
                    row = table.AddRow();
                    cell = row.Cells[0];
                    cell.AddParagraph((ind + 1).ToString() + rover);
                    cell = row.Cells[1];
                    cell.AddParagraph(unmappedPoints[i].identifier + (unmappedPoints[i].style == PointSetupVM.PointStyles.RoverButton ? '*' : ' '));
                    cell = row.Cells[2];
                    cell.AddParagraph((unmappedPoints[i].description != "" ? unmappedPoints[i].description : "Not Assigned"));
                }
            }
            table.SetEdge(0, 0, table.Columns.Count, table.Rows.Count, Edge.Box, BorderStyle.Single, 5, Colors.Transparent);
            table.SetEdge(0, 0, table.Columns.Count, table.Rows.Count, Edge.Interior, BorderStyle.Single, 5, Colors.Transparent);
            return table;
        }
        
        /// <summary>
        /// Returns a four-column table that lists each given point with its description and zone
        /// text; no rover asterisk is added.
        /// </summary>
        private Table UnregisteredPoints(Document document, List<PointVM> unregisteredPoints)
        {
            // creates cell setup
            Table table = CellSetup(document);

            for (int i = 0; i < unregisteredPoints.Count(); i++)
            {
                string zoneDescriptions = ZoneDescription(unregisteredPoints, i);
                
                Row row = table.AddRow();
                Cell cell = row.Cells[0];
                cell.AddParagraph((pointSetupVM.points.IndexOf(unregisteredPoints[i]) + 1).ToString());
                cell = row.Cells[1];
                cell.AddParagraph(unregisteredPoints[i].identifier);
                cell = row.Cells[2];
                cell.AddParagraph((unregisteredPoints[i].description != "" ? unregisteredPoints[i].description : "Not Assigned"));
                cell = row.Cells[3];
                cell.AddParagraph(zoneDescriptions);
            }
            table.SetEdge(0, 0, table.Columns.Count, table.Rows.Count, Edge.Box, BorderStyle.Single, 5, Colors.Transparent);
            table.SetEdge(0, 0, table.Columns.Count, table.Rows.Count, Edge.Interior, BorderStyle.Single, 5, Colors.Transparent);
            return table;
        }
        
        // sets up table
        private Table CellSetup(Document document)
        {
            // Builds the four-column point table with its italic header row: fixed widths of 50,
            // 75 and 200, with the zone column taking the rest of DefaultPageSetup.PageWidth.
            Table table = new Table();
            table.Borders.Width = 1;
            Column column = table.AddColumn(50);
            column = table.AddColumn(75);
            column = table.AddColumn(200);
            column = table.AddColumn(document.DefaultPageSetup.PageWidth - 325);
            Row row = table.AddRow();
            Cell cell = row.Cells[0];
            cell.AddParagraph().AddFormattedText("Point #", TextFormat.Italic);
            cell = row.Cells[1];
            cell.AddParagraph().AddFormattedText("Point ID", TextFormat.Italic);
            cell = row.Cells[2];
            cell.AddParagraph().AddFormattedText("Point Description", TextFormat.Italic);
            cell = row.Cells[3];
            cell.AddParagraph().AddFormattedText("Zone # - Zone Description", TextFormat.Italic);
            return table;
        }

        /// <summary>
        /// Builds the zone text for one point. A zero slot gives "None  " and zone n gives "n - "
        /// followed by its description, or "None" if that description is empty. For rovers each
        /// slot is prefixed with its slot number and ends with a newline, so {3,0,0,0} gives "(1) 3
        /// - …" on the first line and "(2) None  " through "(4) None  " after it.
        /// </summary>
        private string ZoneDescription(List<PointVM> pointList, int loopIndex)
        {
            // zone number & description
            string zoneDescriptions = "";
            int repeatTimes = 1;
            if (pointList[loopIndex].style == PointSetupVM.PointStyles.RoverButton)
            {
                repeatTimes = 4;
            }
            for(int j = 0; j < repeatTimes; j++)
            {
                string currentZoneDesc = "";
                if (pointList[loopIndex].zoneArray[j] == 0)
                {
                    currentZoneDesc += "None  ";
                }
                else
                {
                    // Zone numbers are 1-based while zoneDesc is zero-based, so zone n reads entry
                    // n - 1.
                    currentZoneDesc = pointList[loopIndex].zoneArray[j] + " - " + (zoneDescVM.zoneDesc[pointList[loopIndex].zoneArray[j] - 1].description != "" ? zoneDescVM.zoneDesc[pointList[loopIndex].zoneArray[j] - 1].description : "None");
                }
                if (pointList[loopIndex].style == PointSetupVM.PointStyles.RoverButton)
                {
                    currentZoneDesc = "(" + (j + 1) + ") " + currentZoneDesc + System.Environment.NewLine;
                }
                zoneDescriptions += currentZoneDesc;
            }
            return zoneDescriptions;
        }
    }
}
