/*
 * Keeps a list of at most ten recently saved files in recentlySavedFiles.xml under a Lookout
 * folder in the user's application data folder. Every method rebuilds the path and reloads the
 * file, so nothing is held in memory between calls. addSavedItem creates the folder and file on
 * first use, then either updates the date of a matching entry or puts a new entry first and trims
 * the last one. removeEntry and removeAll edit the root's children, and getSavedItems reads them
 * back in document order. New entries go first, while a date update leaves an entry where it is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using System.Xml;
using ZalvaVio.ViewModel;
using System.Windows;
using System.IO;
using ZalvaVio.General;


namespace ZalvaVio.General
{
    /// <summary>
    /// Plain holder for the three attributes of one savedFile element.
    /// </summary>
    class SavedItem
    {
        public String fileName;
        public String type;
        public String date;
    }

    class RecentlySaved
    {
        public static void addSavedItem(String fileName, String type, String date)
        {
            //First possible update the xml document
            String[] appData = { Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Lookout" };
            // The folder must exist before the XML file can be saved into it.
            if (!Directory.Exists(Path.Combine(appData)))
            {
                Directory.CreateDirectory(Path.Combine(appData));
            }
            String[] path = 
                { Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Lookout", "recentlySavedFiles.xml" };
            String filePath = Path.Combine(path);
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external resources referenced by the file are not fetched while
            // loading.
            xmlDoc.XmlResolver = null;

            // On first use the file holds only an empty root, so the Load below always has a file
            // to read.
            if (!File.Exists(filePath))
            {
                
                xmlDoc.AppendChild(xmlDoc.CreateElement("recentlySavedFiles"));
                xmlDoc.Save(filePath);
            }

            xmlDoc.Load(filePath);

            XmlNodeList nodeList = xmlDoc.SelectNodes("//recentlySavedFiles/savedFile");
            foreach (XmlNode node in nodeList)
            {
                // A match needs both the file name and the type to be equal with case-sensitive
                // comparison, so the same file saved under another type gets its own entry.
                if (node.Attributes["fileName"].Value.Equals(fileName))
                {
                    if (node.Attributes["type"].Value.Equals(type))
                    {
                        // An identical entry is left as it is, and nothing is written.
                        if (node.Attributes["date"].Value.Equals(date))
                        {
                            return;
                        }
                        else
                        {
                            // Only the date changes, and the entry keeps its place in the list.
                            node.Attributes["date"].Value = date;
                            xmlDoc.Save(filePath);
                            return;
                        }
                    }
                }
            }

            //if here no duplicated was found so just add
            XmlNode newNode = xmlDoc.CreateElement("savedFile");

            XmlAttribute newFileNameAttribute = xmlDoc.CreateAttribute("fileName");
            newFileNameAttribute.Value = fileName;
            XmlAttribute newTypeAttribute = xmlDoc.CreateAttribute("type");
            newTypeAttribute.Value = type;
            XmlAttribute newDateAttribute = xmlDoc.CreateAttribute("date");
            newDateAttribute.Value = date;

            newNode.Attributes.Append(newFileNameAttribute);
            newNode.Attributes.Append(newTypeAttribute);
            newNode.Attributes.Append(newDateAttribute);
            // FirstChild is used as the root, and PrependChild puts the new entry at index 0.
            xmlDoc.FirstChild.PrependChild(newNode);


            //Makes sure there are only 10 items
            XmlNodeList newNodeList = xmlDoc.SelectNodes("//recentlySavedFiles/savedFile");
            // Each call adds at most one entry, so removing one last child is enough: ten entries
            // plus the new one gives eleven, and the last is dropped.
            if (newNodeList.Count > 10)
            {
                xmlDoc.FirstChild.RemoveChild(xmlDoc.FirstChild.LastChild);
            }
            xmlDoc.Save(filePath);
           

           
        }

        /// <summary>
        /// id is a zero-based index into the root's children, which matches the positions in the
        /// list from getSavedItems while the root holds only savedFile elements.
        /// </summary>
        public static void removeEntry(int id)
        {
            String[] path = 
                { Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Lookout", "recentlySavedFiles.xml" };
            String filePath = Path.Combine(path);

            // With no file there are no entries to remove.
            if (!File.Exists(filePath))
            {
                return;
            }


            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(filePath);

            XmlNode root = xmlDoc.FirstChild;
            root.RemoveChild(root.ChildNodes.Item(id));
            xmlDoc.Save(filePath);
        }

        public static void removeAll()
        {

            String[] path = 
                { Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Lookout", "recentlySavedFiles.xml" };
            String filePath = Path.Combine(path);

            if (!File.Exists(filePath))
            {
                return;
            }


            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(filePath);

            XmlNode root = xmlDoc.FirstChild;
            // RemoveAll clears the root's children and attributes but keeps the root, so the file
            // still loads for the other methods.
            root.RemoveAll();
            xmlDoc.Save(filePath);
        }

        //This function returns a list of the saved items
        public static List<SavedItem> getSavedItems()
        {
            String[] path = 
                { Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Lookout", "recentlySavedFiles.xml" };
            String filePath = Path.Combine(path);

            List<SavedItem> items = new List<SavedItem>();

            // A missing file means nothing has been saved yet, so an empty list is returned
            // instead of creating the file.
            if (!File.Exists(filePath))
            {
                return items;
            }

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(filePath);

            XmlNodeList nodeList = xmlDoc.SelectNodes("//recentlySavedFiles/savedFile");
            foreach (XmlNode node in nodeList)
            {
                SavedItem item = new SavedItem();
                // Items are added in document order, so index i here is the id that removeEntry
                // expects for the same entry.
                item.fileName = node.Attributes["fileName"].Value;
                item.type = node.Attributes["type"].Value;
                item.date = node.Attributes["date"].Value;

                items.Add(item);
            }
            return items;
        }
    }
}
