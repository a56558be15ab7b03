/*
 * Reads a spreadsheet of string/key rows and writes each key back into the matching localisation
 * elements of the XML files it names. ReadXLS groups rows by their filename column into StrKeySet
 * lists held in mStringSets. WriteXML then opens each set's file through ReadXml. Matching is
 * sequential: mEnumerator, mStr and mKey hold one pending pair, and ParseNode compares only that
 * pair's text against each element in document order. A match advances to the next pair, so rows
 * must appear in the same order as the elements. ReadXLS must run before WriteXML, as ImportKeys
 * does.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;


namespace StringExtractor
{
    class KeyImporter
    {
        /// <summary>
        /// One spreadsheet row: the text to look for in an element's English child, and the key to
        /// write beside it.
        /// </summary>
        private class StrKeyPair
        {
            public StrKeyPair(string str, string key)
            {
                Str = str;
                Key = key;
            }
            public string Str { get; set; }
            public string Key { get; set; }
        }

        /// <summary>
        /// The rows for one XML file, in spreadsheet order; Entries holds StrKeyPair objects.
        /// </summary>
        private class StrKeySet
        {
            public StrKeySet(string filename)
            {
                Filename = filename;
                Entries = new System.Collections.ArrayList();
            }
            public string Filename { get; set; }
            public System.Collections.ArrayList Entries { get; set; }
        }

        /// <summary>
        /// Text of the pending pair; it becomes null once the current set is used up, which tells
        /// ReadXml and ParseNode to stop walking.
        /// </summary>
        private string mStr;
        /// <summary>
        /// Key of the pending pair; NextString sets and clears it together with mStr.
        /// </summary>
        private string mKey;
        /// <summary>
        /// One StrKeySet per run of consecutive rows naming the same file, in spreadsheet order.
        /// </summary>
        private System.Collections.ArrayList mStringSets;
        /// <summary>
        /// Cursor over the Entries of the set being written; WriteXML replaces it for each file and
        /// NextString advances it.
        /// </summary>
        private System.Collections.IEnumerator mEnumerator;
        private ProgressDialog mProgressDialog;

        private KeyImporter(ProgressDialog progressDialog)
        {
            mProgressDialog = progressDialog;
            mStringSets = new System.Collections.ArrayList();
        }

        /// <summary>
        /// args[1] is the spreadsheet path; any further argument switches to validation mode, in
        /// which keys are checked rather than written.
        /// </summary>
        public static void ImportKeys(string[] args, ProgressDialog progressDialog)
        {
            KeyImporter importer = new KeyImporter(progressDialog);
            importer.ReadXLS(args[1]);
            importer.WriteXML(args.Length > 2);
        }

        private void ReadXLS(string filename)
        {
            try
            {
                Console.WriteLine("Opening XLS: " + filename);

                mProgressDialog.AddMessage("Loading spreadsheet: " + filename);
                mProgressDialog.SetCurrentFile(filename);
                // HDR=NO makes the first sheet row come back as data, which is why the row loop
                // below skips it.
                string cs = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filename + @";" +
                    "Extended Properties=\"Excel 8.0;HDR=NO;\"";
                OleDbConnection xls = new OleDbConnection(cs);
                xls.Open();
                mProgressDialog.SetProgress(0.01f);

                DataSet ds = new DataSet();
                OleDbCommand command = new OleDbCommand("SELECT * FROM [Sheet1$]", xls);
                OleDbDataAdapter adapter = new OleDbDataAdapter();
                adapter.SelectCommand = command;
                // The connection is closed as soon as the sheet is copied into the DataSet, even
                // if Fill throws.
                try
                {
                    adapter.Fill(ds);
                }
                finally
                {
                    xls.Close();
                }
                mProgressDialog.SetProgress(0.05f);

                IEnumerator tableEnum = ds.Tables.GetEnumerator();
                // Only the first table is read.
                tableEnum.MoveNext();
                DataTable table = (DataTable)tableEnum.Current;
                IEnumerator rowEnumerator = table.Rows.GetEnumerator();
                // The first MoveNext lands on the heading row and the second on the first data
                // row. With fewer than two rows, Current throws and the outer catch logs it.
                rowEnumerator.MoveNext();
                rowEnumerator.MoveNext();
                string currentFilename = null;
                StrKeySet currentKeySet = null;
                int curRow = 0;
                do
                {
                    DataRow row = (DataRow)rowEnumerator.Current;
                    // Column 0 holds the key, column 2 the target XML file and column 6 the text
                    // to match.
                    string key = row.ItemArray[0].ToString().Trim();
                    string xmlFilename = row.ItemArray[2].ToString().Trim();
                    string str = row.ItemArray[6].ToString().Trim();

                    // A new set starts whenever the filename differs from the previous row's. Rows
                    // for one file that are split by rows for other files therefore form separate
                    // sets, and that file is processed once per run.
                    if (xmlFilename != currentFilename)
                    {
                        currentKeySet = new StrKeySet(xmlFilename);
                        currentFilename = xmlFilename;
                        mStringSets.Add(currentKeySet);
                    }
                    // This placeholder key is the one StringExtractor.WriteXLS writes in its dummy
                    // first row. Such rows are dropped, leaving their set empty, so WriteXML skips
                    // it.
                    if (key != "XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX")
                    {
                        currentKeySet.Entries.Add(new StrKeyPair(str, key));
                    }

                    curRow++;
                    // Reading takes the progress range 0.05 to 0.10; for example, row 50 of 100
                    // gives 0.05 + 0.05 * 50 / 100 = 0.075.
                    mProgressDialog.SetProgress(0.05f + 0.05f * curRow / table.Rows.Count);
                } while (rowEnumerator.MoveNext());
                mProgressDialog.Importing = true;
                mProgressDialog.FileCount = mStringSets.Count;
                mProgressDialog.FileProgress = 0;
                mProgressDialog.UpdateProgress();
            }
            catch (Exception e)
            {
                // Any failure is only logged; sets read before it stay in mStringSets, and
                // WriteXML still processes them.
                mProgressDialog.AddMessage(e.ToString());
            }
        }

        private void WriteXML(bool validateOnly)
        {
            foreach (StrKeySet keySet in mStringSets)
            {
                // NextString below loads the first pair; for a set with no entries it returns
                // false, and that file is left untouched.
                mEnumerator = keySet.Entries.GetEnumerator();

                if (NextString())
                {
                    mProgressDialog.AddMessage("Importing to file: " + keySet.Filename);
                    mProgressDialog.SetCurrentFile(keySet.Filename);
                    ReadXml(keySet.Filename, validateOnly);
                    mProgressDialog.FileProgress++;
                    mProgressDialog.UpdateProgress();
                }
            }
            // The count includes sets that were skipped for having no entries.
            mProgressDialog.AddMessage("Complete: " + mStringSets.Count + " files written");
        }

        /// <summary>
        /// Advances mEnumerator and copies the pair into mStr and mKey. At the end both become
        /// null, which is the stop signal checked by ReadXml and ParseNode.
        /// </summary>
        private bool NextString()
        {
            if (mEnumerator.MoveNext())
            {
                StrKeyPair pair = (StrKeyPair)mEnumerator.Current;
                mStr = pair.Str;
                mKey = pair.Key;
                return true;
            }
            else
            {
                mStr = mKey = null;
                return false;
            }
        }

        private void ReadXml(string filename, bool validateOnly)
        {
            // Replaces the last four characters with ".bin", so "Cab.xml" gives "Cab.bin"; the
            // name is assumed to end in a four-character extension.
            string binFilename = filename.Substring(0, filename.Length - 4) + ".bin";
            FileInfo binFile = new FileInfo(binFilename);
            FileInfo file = new FileInfo(filename);
            if (file.Exists)
            {
                // Read-only flags are cleared so that the save below, and serz.exe, can overwrite
                // the files.
                file.Attributes &= ~FileAttributes.ReadOnly;
            }

            bool reconstruct = false;
            if (binFile.Exists)
            {
                binFile.Attributes &= ~FileAttributes.ReadOnly;
                // When a .bin exists, serz.exe is run on it before the XML is loaded; the .bin is
                // rebuilt afterwards only if this run exited with 0.
                reconstruct = SerzFile(binFilename);
            }

            XmlDocument document = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while loading.
            document.XmlResolver = null;
            document.Load(filename);
            // Top-level nodes are walked in order. Once mStr is null, every pair for this file has
            // been applied and the rest of the document is skipped.
            foreach (XmlNode node in document)
            {
                ParseNode(node, validateOnly);
                if (mStr == null)
                {
                    break;
                }
            }

            // Output is UTF-8 without a byte-order mark and tab-indented, with newlines inside
            // text left as they are.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.NewLineHandling = NewLineHandling.None;
            settings.Indent = true;
            settings.IndentChars = "\t";
            settings.Encoding = new UTF8Encoding(false);
            using (XmlWriter writer = XmlWriter.Create(filename, settings))
            {
                document.Save(writer);
                writer.Close();
            }

            if (reconstruct)
            {
                // serz.exe is run on the saved XML. The XML is deleted only when that run exits
                // with 0; otherwise it stays on disk beside the .bin.
                if (SerzFile(filename))
                {
                    File.Delete(filename);
                }
            }
        }

        /// <summary>
        /// Recursively visits elements. A Localisation-cUserLocalisedString element is never
        /// descended into, while any other element's children are visited in order until mStr
        /// becomes null. Non-element nodes are ignored.
        /// </summary>
        private void ParseNode(XmlNode node, bool validateOnly)
        {
            if (node.NodeType == XmlNodeType.Element)
            {
                if (node.Name == "Localisation-cUserLocalisedString")
                {
                    // In validation mode nothing is written and the pending pair never advances.
                    // mStr therefore stays set, the whole document is walked, and each element
                    // with non-empty English text and no Key child is reported.
                    if (validateOnly)
                    {
                        XmlNode keyNode = node.SelectSingleNode("Key");
                        XmlNode stringNode = node.SelectSingleNode("English");
                        if (keyNode == null && stringNode != null && stringNode.InnerText.Length > 0)
                        {
                            mProgressDialog.AddMessage("No key: " + stringNode.InnerText);
                            return;
                        }
                    }
                    else if (IsMatchingNode(node, mStr))
                    {
                        // An existing Key has its content replaced with the trimmed key. Otherwise
                        // a new Key element with a d:type attribute is appended as markup after
                        // the element's current children.
                        XmlNode keyNode = node.SelectSingleNode("Key");
                        if (keyNode != null)
                        {
                            keyNode.InnerXml = mKey.Trim();
                        }
                        else
                        {
                            node.InnerXml += @"<Key d:type=""cDeltaString"">" + mKey.Trim() + @"</Key>";
                        }
                        // Only a match consumes a pair. An element whose English text differs is
                        // left unchanged, and the pending pair stays for later elements.
                        NextString();
                        return;
                    }
                }
                else
                {
                    foreach (XmlNode child in node)
                    {
                        ParseNode(child, validateOnly);
                        if (mStr == null)
                        {
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Compares the first English child element with the pending string mStr, both trimmed and
        /// cut to 255 characters. Two 300-character strings that share their first 255 characters
        /// therefore count as equal. Returns false when there is no English child.
        /// </summary>
        private bool IsMatchingNode(XmlNode node, string strVal)
        {
            foreach (XmlNode child in node)
            {
                XmlNodeType childType = child.NodeType;
                if (childType == XmlNodeType.Element && child.Name == "English")
                {
                    string childStr = child.InnerText.Trim();
                    string str = mStr.Trim();
                    return childStr.Substring(0, System.Math.Min(255, childStr.Length)).Equals(
                        str.Substring(0, System.Math.Min(255, str.Length)));
                }
            }
            return false;
        }

        /// <summary>
        /// Runs serz.exe on the quoted file name with no window and waits for it to exit. Returns
        /// true only for exit code 0; any start failure is logged and gives false.
        /// </summary>
        private bool SerzFile(string filename)
        {
            try
            {
                ProcessStartInfo processInfo = new ProcessStartInfo();
                processInfo.FileName = "serz.exe";
                processInfo.Arguments = "\"" + filename + "\"";
                processInfo.CreateNoWindow = true;
                processInfo.WindowStyle = ProcessWindowStyle.Hidden;
                using (Process serz = Process.Start(processInfo))
                {
                    if (serz != null)
                    {
                        serz.WaitForExit();
                        if (serz.ExitCode == 0)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                mProgressDialog.AddMessage(e.ToString());
            }
            return false;
        }
    }
}
