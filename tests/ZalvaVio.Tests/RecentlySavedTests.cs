/*
 * Checks the recent-documents list kept by RecentlySaved: newest first, one entry per file name
 * and type, capped at ten, removable by position or all at once. XDG_CONFIG_HOME points at a fresh
 * temporary folder so the list starts empty, and the folder is deleted afterwards.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using ZalvaVio.General;

namespace ZalvaVio.Tests
{
    public class RecentlySavedTests
    {
        [Fact]
        public void RecentlySavedKeepsTheTenNewestDocuments()
        {
            // A random name gives each run its own config folder; the empty assertion below relies
            // on it.
            string config = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            try
            {
                Assert.Empty(RecentlySaved.getSavedItems());

                RecentlySaved.addSavedItem("a.txt", "configuration", "1/1/2026");
                RecentlySaved.addSavedItem("b.txt", "configuration", "1/1/2026");
                // Newest first: b.txt, added last, comes before a.txt.
                Assert.Equal(new[] { "b.txt", "a.txt" }, RecentlySaved.getSavedItems().Select(item => item.fileName));

                // Re-adding a.txt as configuration updates that entry's date in place without
                // moving it; the same name with another type is a new entry, giving [a.txt event
                // history, b.txt, a.txt configuration 2/2], so the last date is 2/2/2026.
                RecentlySaved.addSavedItem("a.txt", "configuration", "2/2/2026");
                RecentlySaved.addSavedItem("a.txt", "event history", "2/2/2026");
                Assert.Equal(3, RecentlySaved.getSavedItems().Count);
                Assert.Equal("2/2/2026", RecentlySaved.getSavedItems().Last().date);

                // Eight more make 11; the cap keeps ten and drops the oldest, the a.txt
                // configuration entry at the end.
                for (int i = 0; i < 8; i++)
                    RecentlySaved.addSavedItem("new" + i + ".txt", "configuration", "3/3/2026");
                Assert.Equal(10, RecentlySaved.getSavedItems().Count);
                Assert.DoesNotContain(RecentlySaved.getSavedItems(), item => item.fileName == "a.txt" && item.type == "configuration");

                // The index is 0-based: removing 1 takes out new6, leaving new7 then new5.
                RecentlySaved.removeEntry(1);
                Assert.Equal(new[] { "new7.txt", "new5.txt" }, RecentlySaved.getSavedItems().Take(2).Select(item => item.fileName));

                RecentlySaved.removeAll();
                Assert.Empty(RecentlySaved.getSavedItems());
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
                if (Directory.Exists(config))
                    Directory.Delete(config, true);
            }
        }
    }
}
