/*
 * Collects localisable strings from data folders and writes them to a spreadsheet, one column per
 * language. ExtractStrings parses the arguments and has CountFiles total the files for the
 * progress bar. It then gives each input path its own SetOfStrings and walks it with
 * ParseDirectoryRecursive. That reads .xml files directly, .bin files through an XML made by
 * serz.exe, and, with -pulldotlans, binary .lan files. ReadXML and LoadLanguageFile add to
 * mCurrentStringSet, so it must be set before each walk. WriteXLS then fills a copy of
 * template.xls, taking each language's text from a .lan entry when present and from the XML
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Globalization;

namespace StringExtractor
{
    public class StringExtractor
    {
        /// <summary>
        /// Subdirectories whose name equals one of these exactly are skipped, with everything below
        /// them, by both CountFiles and ParseDirectoryRecursive.
        /// </summary>
        private string[] IGNORE_DIRS = { "MixMap", "ProceduralScenery", "Terrain", "Road Tiles", "Loft Tiles", "Track Tiles", "RouteInformation", "Scenarios" };
        /// <summary>
        /// Filler put in every language column of the dummy first row that WriteXLS inserts.
        /// </summary>
        private const string XXX_STR = "XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX";
        
        /// <summary>
        /// Resolved against the current working directory. It must exist, and its Sheet1 must
        /// already have ID, PATH and FILENAME heading columns.
        /// </summary>
        private const string TEMPLATE_XLS = "template.xls";

        /// <summary>
        /// Used as a set of language codes, with values always null. Its key order gives both the
        /// order of the added columns and the INSERT column order.
        /// </summary>
        private Dictionary<string, HashSetNull> mLanguages;
        /// <summary>
        /// One entry per -input path, in argument order.
        /// </summary>
        private List<SetOfStrings> mStrings;
        /// <summary>
        /// The set that ReadXML and LoadLanguageFile add to; ExtractStrings replaces it before
        /// walking each input path.
        /// </summary>
        private SetOfStrings mCurrentStringSet;
        private ProgressDialog mProgressDialog;
        /// <summary>
        /// Set by -pulldotlans; it makes CountFiles count .lan files and ParseDirectoryRecursive
        /// load them.
        /// </summary>
        private bool PullDotLans { get; set; }
        /// <summary>
        /// Number of strings read across all sets; WriteXLS uses it as the progress denominator.
        /// </summary>
        private int StringCount { get; set; }
        
        public static void ExtractStrings(string[] args, ProgressDialog progressDialog)
        {
            // Finds the first "-output", whose following argument is the spreadsheet path. A
            // missing value or a missing switch prints usage and stops.
            int n = 0;
            string outputFilename = null;
            foreach (string arg in args)
            {
                if (arg == "-output")
                {
                    if (n == args.Length - 1)
                    {
                        Usage();
                        return;
                    }
                    outputFilename = args[n + 1].Trim();
                    break;
                }
                n++;
            }
            if (outputFilename == null)
            {
                Usage();
                return;
            }

            StringExtractor extractor = new StringExtractor();
            extractor.mProgressDialog = progressDialog;

            // Codes after "-languages" are collected until the next argument starting with "-";
            // for example, "-languages en de -input Data" adds "en" and "de".
            bool isLangSwitch = false;
            foreach (string arg in args)
            {
                if (arg == "-languages")
                {
                    isLangSwitch = true;
                }
                else if (isLangSwitch)
                {
                    if (arg.StartsWith("-"))
                    {
                        break;
                    }
                    extractor.AddLanguage(arg.Trim());
                }
            }

            // At least one language that passed AddLanguage is required, since each language
            // becomes a column.
            if (extractor.mLanguages.Count == 0)
            {
                System.Console.WriteLine("No languages specified");
                Usage();
                return;
            }

            // Read before the counting pass, because CountFiles counts .lan files only when
            // PullDotLans is set.
            foreach (string arg in args)
            {
                if (arg.CompareTo("-pulldotlans") == 0)
                {
                    extractor.PullDotLans = true;
                }
            }

            // The first pass over the -input paths only adds to the file count, so that progress
            // can be shown during the second pass; missing directories add nothing.
            bool isInputSwitch = false;
            extractor.mProgressDialog.AddMessage("Estimating Timings");
            foreach (string arg in args)
            {
                if (arg == "-input")
                {
                    isInputSwitch = true;
                }
                else if (isInputSwitch)
                {
                    if (arg.StartsWith("-"))
                    {
                        break;
                    }
                    DirectoryInfo inputDirectory = new DirectoryInfo(arg.Trim());
                    extractor.CountFiles(inputDirectory);                    
                }
            }
            
            isInputSwitch = false;
            foreach (string arg in args)
            {
                if (arg == "-input")
                {
                    isInputSwitch = true;
                }
                else if (isInputSwitch)
                {
                    if (arg.StartsWith("-"))
                    {
                        break;
                    }
                    DirectoryInfo inputDirectory = new DirectoryInfo(arg.Trim());
                    // Each input path gets its own set, so .lan files apply only to strings found
                    // under the same path.
                    extractor.mCurrentStringSet = new SetOfStrings(arg.Trim());
                    extractor.mStrings.Add(extractor.mCurrentStringSet);
                    extractor.ParseDirectoryRecursive(inputDirectory);
                }
            }
            
            extractor.WriteXLS(outputFilename);
        }

        private static void Usage()
        {
            Console.WriteLine("Usage:");
            Console.WriteLine("StringExtractor <options> -output [output_filename] -languages [language1] <language2> ... -input [input_path1] <input_path2> ...");
            Console.WriteLine("options:");
            Console.WriteLine("    -pulldotlans - pull in translations from existing .lan files");
        }

        /// <summary>
        /// Runs serz.exe on the quoted path with no window and waits for it to exit. Returns true
        /// only for exit code 0; a start failure is logged and gives false.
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

        public StringExtractor()
        {
            mLanguages = new Dictionary<string,HashSetNull>();
            mStrings = new List<SetOfStrings>();
            PullDotLans = false;
        }
        
        /// <summary>
        /// Adds this directory's .xml and .bin files, plus .lan files when PullDotLans is set, to
        /// the dialog's FileCount. It then recurses into subdirectories not named in IGNORE_DIRS.
        /// The total accumulates across calls and input paths.
        /// </summary>
        private void CountFiles(DirectoryInfo dir)
        {
            if (!dir.Exists)
            {
                return;
            }

            int numFiles = mProgressDialog.FileCount;
            FileInfo[] files;
            if (PullDotLans)
            {
                files = dir.GetFiles("*.lan");
                numFiles += files.Length;
            }
            files = dir.GetFiles("*.xml");
            numFiles += files.Length;
            files = dir.GetFiles("*.bin");
            numFiles += files.Length;
            mProgressDialog.FileCount = numFiles;
            mProgressDialog.UpdateProgress();

            DirectoryInfo[] dirs = dir.GetDirectories();
            foreach (DirectoryInfo subDir in dirs)
            {
                bool ignore = false;
                foreach (string ignoreDir in IGNORE_DIRS)
                {
                    if (ignoreDir.CompareTo(subDir.Name) == 0)
                    {
                        ignore = true;
                        break;
                    }
                }
                if (!ignore)
                {
                    CountFiles(subDir);
                }
            }
        }

        private void WriteXLS(string outputFilename)
        {
            OleDbConnection xls = null;
            int curString = 0;
            try
            {
                mProgressDialog.AddMessage("Writing spreadsheet: " + outputFilename);
                mProgressDialog.SetCurrentFile(outputFilename);
                mProgressDialog.SetProgress(0.9f);

                FileInfo file = new FileInfo(TEMPLATE_XLS);
                // The template is copied over any existing output file, and the copy's read-only
                // flag is cleared so that Jet can write to it.
                file.CopyTo(outputFilename, true);
                FileInfo outputFile = new FileInfo(outputFilename);
                outputFile.Attributes &= ~FileAttributes.ReadOnly;
                string cs = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + outputFilename + @";" + 
                    "Extended Properties=\"Excel 8.0;HDR=YES;\"";
                xls = new OleDbConnection(cs);
                xls.Open();

                // Each language code becomes a LONGCHAR column headed by that code.
                foreach (string lang in mLanguages.Keys)
                {
                    string addColumnStatement = "ALTER TABLE [Sheet1$] ADD COLUMN \"" + lang + "\" LONGCHAR";
                    OleDbCommand addColumnCommand = new OleDbCommand(addColumnStatement, xls);
                    addColumnCommand.ExecuteNonQuery();
                }

                // For languages en and de this builds INSERT INTO [Sheet1$] (ID, PATH, FILENAME,
                // "en", "de") VALUES (, which is reused as the prefix of every row.
                string stmt = "INSERT INTO [Sheet1$] (ID, PATH, FILENAME";
                foreach (string lang in mLanguages.Keys)
                {
                    stmt += ", ";
                    stmt += "\"" + lang + "\"";
                }
                stmt += ") VALUES (";
                // The dummy row's placeholder ID is the key that KeyImporter.ReadXLS skips. A
                // failure to insert this row is logged and writing continues.
                string dummyStatement = stmt;
                dummyStatement += "\"XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX\", ";
                dummyStatement += "\"XXXXXXXX\", ";
                dummyStatement += "\"XXXXXXXX\"";
                foreach (string lang in mLanguages.Keys)
                {
                    dummyStatement += ", \"" + XXX_STR + "\"";
                }
                dummyStatement += ")";
                

                try
                {
                    OleDbCommand insertCommand = new OleDbCommand(dummyStatement, xls);
                    insertCommand.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    mProgressDialog.AddMessage(e.ToString());
                }

                foreach (SetOfStrings strings in mStrings)
                {
                    // Values are passed as positional ? parameters in the order they are added:
                    // key, input path, source file, then one per language in mLanguages key order.
                    foreach (UserLocalisedString userString in strings.Strings)
                    {
                        bool isNonEmpty = false;
                        string sql = stmt;
                        List<string> values = new List<string>();
                        sql += "?, ";
                        values.Add(userString.Key);
                        sql += "?, ";
                        values.Add(strings.Path);
                        sql += "?";
                        // Source is the full path of the XML the string came from; for a .bin it
                        // is the path of the XML with the same base name.
                        values.Add(userString.Source);
                        foreach (string lang in mLanguages.Keys)
                        {
                            string localisedString = GetLocalisedString(strings, userString, lang);
                            // Double quotes inside the text are turned into single quotes.
                            if (localisedString != null && localisedString != "")
                            {
                                isNonEmpty = true;
                                localisedString = localisedString.Replace('"', '\'');
                                if (localisedString.StartsWith("\""))
                                {
                                    localisedString = localisedString.Substring(1);
                                }
                                if (localisedString.EndsWith("\""))
                                {
                                    localisedString = localisedString.Substring(0, localisedString.Length - 1);
                                }
                            }
                            sql += ", ?";
                            values.Add(localisedString);
                        }
                        sql += ")";
                        // A string with no text in any language is counted but not written.
                        if (isNonEmpty)
                        {
                            try
                            {
                                OleDbCommand insertCommand = new OleDbCommand(sql, xls);
                                foreach (string value in values)
                                {
                                    // Null values, such as a language with no text, are sent as
                                    // empty strings.
                                    insertCommand.Parameters.AddWithValue("?", value ?? "");
                                }
                                insertCommand.ExecuteNonQuery();
                            }
                            catch (Exception e)
                            {
                                mProgressDialog.AddMessage(e.ToString());
                            }
                        }
                        curString++;
                        // Writing takes the progress range 0.9 to 1.0; string 200 of 400 gives 0.9
                        // + 0.1 * 200 / 400 = 0.95. This line only runs when StringCount is at
                        // least 1.
                        mProgressDialog.SetProgress(0.9f + 0.1f * curString / StringCount);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure stops writing and is logged, and the connection is still closed
                // below.
                mProgressDialog.AddMessage(e.ToString());
            }
            finally
            {
                if (xls != null)
                {
                    xls.Close();
                }
            }

            mProgressDialog.SetProgress(1.0f);
            // curString counts every string visited, including those not written, and FileCount is
            // the estimate made by CountFiles.
            mProgressDialog.AddMessage("Complete: " + curString + " strings found in " + mProgressDialog.FileCount + " files");
        }

        /// <summary>
        /// Codes longer than five characters are dropped silently, so "en-gb" is kept and "zh-Hans"
        /// is not. CultureInfo rejects unknown codes by throwing, and a repeated code makes
        /// Dictionary.Add throw. Both are logged, and the code is not added.
        /// </summary>
        private void AddLanguage(string langCode)
        {
            try
            {
                if (langCode.Length > 5)
                {
                    return;
                }
                CultureInfo culture = new CultureInfo(langCode);
                mLanguages.Add(langCode, null);
            }
            catch (Exception e)
            {
                mProgressDialog.AddMessage(e.ToString());
            }
        }

        /// <summary>
        /// Processes each file in this directory by extension, then recurses into subdirectories
        /// not named in IGNORE_DIRS. Every .xml, .bin and .lan file that reaches its branch
        /// advances FileProgress, even when reading it fails.
        /// </summary>
        private void ParseDirectoryRecursive(DirectoryInfo dir)
        {
            if (!dir.Exists)
            {
                return;
            }

            mProgressDialog.AddMessage("Parsing directory: " + dir.FullName);
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                if (file.Extension == ".xml")
                {
                    mProgressDialog.SetCurrentFile(file.Name);
                    try
                    {
                        // External DTDs and entities are not resolved. Read errors are logged, and
                        // processing moves to the next file.
                        using (XmlTextReader reader = new XmlTextReader(file.FullName))
                        {
                            reader.XmlResolver = null;
                            ReadXML(reader, file.FullName);
                        }
                    }
                    catch (Exception e)
                    {
                        mProgressDialog.AddMessage(e.ToString());
                    }
                    mProgressDialog.FileProgress++;
                    mProgressDialog.UpdateProgress();
                }
                else if (file.Extension == ".bin")
                {
                    mProgressDialog.SetCurrentFile(file.Name);
                    if (SerzFile(file.FullName))
                    {
                        try
                        {
                            // The XML with the .bin's base name is read after serz.exe succeeds,
                            // so "Engine.bin" gives "Engine.xml". That XML then has its read-only
                            // flag cleared and is deleted.
                            string xmlFilename = file.FullName.Substring(0, file.FullName.LastIndexOf('.')) + ".xml";
                            FileInfo xmlFile = new FileInfo(xmlFilename);
                            using (XmlTextReader reader = new XmlTextReader(xmlFilename))
                            {
                                reader.XmlResolver = null;
                                ReadXML(reader, xmlFilename);
                                reader.Close();
                            }
                            xmlFile.Attributes = file.Attributes & ~FileAttributes.ReadOnly;
                            xmlFile.Delete();
                        }
                        catch (Exception e)
                        {
                            mProgressDialog.AddMessage(e.ToString());
                        }
                    }
                    mProgressDialog.FileProgress++;
                    mProgressDialog.UpdateProgress();
                }
                else if (PullDotLans && file.Extension == ".lan")
                {
                    mProgressDialog.SetCurrentFile(file.Name);
                    // A .lan file is loaded only when its name without extension is a configured
                    // code, such as "de.lan" for "de".
                    if (mLanguages.ContainsKey(file.Name.Substring(0, file.Name.LastIndexOf('.'))))
                    {
                        LoadLanguageFile(file.FullName, file.Name.Substring(0, file.Name.LastIndexOf('.')));
                    }
                    mProgressDialog.FileProgress++;
                    mProgressDialog.UpdateProgress();
                }
            }

            DirectoryInfo[] dirs = dir.GetDirectories();
            foreach (DirectoryInfo subDir in dirs)
            {
                bool ignore = false;
                foreach (string ignoreDir in IGNORE_DIRS)
                {
                    if (ignoreDir.CompareTo(subDir.Name) == 0)
                    {
                        ignore = true;
                        break;
                    }
                }
                if (!ignore)
                {
                    ParseDirectoryRecursive(subDir);
                }
            }
        }

        /// <summary>
        /// Streams the file and builds one UserLocalisedString per
        /// Localisation-cUserLocalisedString element. elementName holds the most recent start tag,
        /// and each text node is stored in the field for that tag. Inside OtherLanguages, a
        /// Language text is held until the next String text pairs with it.
        /// </summary>
        private void ReadXML(XmlTextReader reader, string filename)
        {
            try
            {
                bool isCandidateClass = false;
                bool isOtherLanguages = false;
                string elementName = null;
                string language = null;
                UserLocalisedString localisedString = null;
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            elementName = reader.Name;
                            if (elementName == "Localisation-cUserLocalisedString")
                            {
                                isCandidateClass = true;
                                localisedString = new UserLocalisedString();
                            }
                            else if (elementName == "OtherLanguages")
                            {
                                isOtherLanguages = true;
                            }
                            break;
                        case XmlNodeType.Text:
                            if (isCandidateClass)
                            {
                                if (elementName == "Key")
                                {
                                    localisedString.Key = reader.Value;
                                }
                                else if (elementName == "English")
                                {
                                    localisedString.English = reader.Value;
                                }
                                else if (elementName == "German")
                                {
                                    localisedString.German = reader.Value;
                                }
                                else if (elementName == "Italian")
                                {
                                    localisedString.Italian = reader.Value;
                                }
                                else if (elementName == "French")
                                {
                                    localisedString.French = reader.Value;
                                }
                                else if (elementName == "Spanish")
                                {
                                    localisedString.Spanish = reader.Value;
                                }
                                else if (elementName == "Dutch")
                                {
                                    localisedString.Dutch = reader.Value;
                                }
                                else if (elementName == "Polish")
                                {
                                    localisedString.Polish = reader.Value;
                                }
                                else if (elementName == "Russian")
                                {
                                    localisedString.Russian = reader.Value;
                                }
                                else if (isOtherLanguages)
                                {
                                    if (elementName == "Language")
                                    {
                                        language = reader.Value;
                                    }
                                    else if (elementName == "String" && language != null)
                                    {
                                        // A second String for a language already stored throws
                                        // ArgumentException. That exception is not caught here, so
                                        // the caller logs it and the rest of the file is
                                        // abandoned.
                                        localisedString.OtherLanguages.Add(language, reader.Value);
                                        language = null;
                                    }
                                }
                            }
                            break;
                        case XmlNodeType.EndElement:
                            if (reader.Name == "Localisation-cUserLocalisedString")
                            {
                                // A string with no Key element gets a fresh GUID, so that it still
                                // has a key in the spreadsheet.
                                if (localisedString.Key == null)
                                {
                                    localisedString.Key = Guid.NewGuid().ToString();
                                }
                                localisedString.Source = filename;
                                // StringCount grows with every string added to the current set.
                                mCurrentStringSet.Strings.Add(localisedString);
                                StringCount++;
                                localisedString = null;
                                isCandidateClass = false;
                            }
                            else if (reader.Name == "OtherLanguages")
                            {
                                isOtherLanguages = false;
                            }
                            break;
                        case XmlNodeType.Attribute:
                            break;
                    }
                }
            }
            catch (XmlException e)
            {
                // Strings completed before a parse error stay in the set.
                mProgressDialog.AddMessage(e.ToString());
            }
        }

        /// <summary>
        /// Texts of one localisation element: fixed fields for eight languages, OtherLanguages for
        /// codes read from Language/String pairs, and Source for the file the element came from.
        /// </summary>
        private class UserLocalisedString
        {
            public UserLocalisedString()
            {
                OtherLanguages = new Dictionary<string, string>();
            }
            public string Key { get; set; }
            public string English { get; set; }
            public string German { get; set; }
            public string French { get; set; }
            public string Italian { get; set; }
            public string Spanish { get; set; }
            public string Dutch { get; set; }
            public string Polish { get; set; }
            public string Russian { get; set; }
            public string Source { get; set; }
            public Dictionary<string, string> OtherLanguages { get; set; }
        }

        /// <summary>
        /// Contents of one .lan file: NumStrings from its header, and Entries mapping each key to
        /// its text.
        /// </summary>
        private class LanFile
        {
            public LanFile(string language)
            {
                Language = language;
                Entries = new Dictionary<string,string>();
            }
            public string Language { get; set; }
            public int NumStrings { get; set; }
            public Dictionary<string, string> Entries { get; set; }
        }

        /// <summary>
        /// Strings found under one input path. Path holds that argument and LanguageStrings holds
        /// the loaded .lan files by language code.
        /// </summary>
        private class SetOfStrings
        {
            public SetOfStrings(string path)
            {
                Path = path;
                Strings = new List<UserLocalisedString>();
                LanguageStrings = new Dictionary<string, LanFile>();
            }
            public string Path { get; set; }
            public List<UserLocalisedString> Strings { get; set; }
            public Dictionary<string, LanFile> LanguageStrings { get; set; }
        }

        /// <summary>
        /// Returns the .lan entry for this key and language when one exists and is non-empty;
        /// otherwise it returns the XML text for that language. "en" and "en-gb" both map to
        /// English, and other codes fall back to OtherLanguages. The result can be null when the
        /// XML had no text for that language, and "" when nothing matches.
        /// </summary>
        private string GetLocalisedString(SetOfStrings strings, UserLocalisedString localisedString, string language)
        {
            string result = "";
            if (strings.LanguageStrings.ContainsKey(language) && 
                strings.LanguageStrings[language].Entries.ContainsKey(localisedString.Key))
            {
                result = strings.LanguageStrings[language].Entries[localisedString.Key];
            }
            if (result == "")
            {
                if (language == "en" || language == "en-gb")
                {
                    result = localisedString.English;
                }
                else if (language == "de")
                {
                    result = localisedString.German;
                }
                else if (language == "it")
                {
                    result = localisedString.Italian;
                }
                else if (language == "fr")
                {
                    result = localisedString.French;
                }
                else if (language == "es")
                {
                    result = localisedString.Spanish;
                }
                else if (language == "nl")
                {
                    result = localisedString.Dutch;
                }
                else if (language == "pl")
                {
                    result = localisedString.Polish;
                }
                else if (language == "ru")
                {
                    result = localisedString.Russian;
                }
                else if (localisedString.OtherLanguages.ContainsKey(language))
                {
                    result = localisedString.OtherLanguages[language];
                }
            }
            return result;
        }

        /// <summary>
        /// Parses a little-endian .lan file: bytes 0 to 3 give the entry count and bytes 4 to 7 the
        /// table offset. Each 8-byte table entry holds the offset of a NUL-terminated ASCII key and
        /// the offset of a UTF-16 text ending in two zero bytes. For a count of 2 and an offset of
        /// 16, entries sit at 16 and 24.
        /// </summary>
        private void LoadLanguageFile(string filename, string language)
        {
            try
            {
                byte[] data = File.ReadAllBytes(filename);
                LanFile lanFile = new LanFile(language);
                lanFile.NumStrings = data[0] + (data[1] << 8) + (data[2] << 16) + (data[3] << 24);
                int offset = data[4] + (data[5] << 8) + (data[6] << 16) + (data[7] << 24);

                int cursor = offset;
                for (int n = 0; n < lanFile.NumStrings; n++)
                {
                    int strOffset = data[cursor] + (data[cursor + 1] << 8) + (data[cursor + 2] << 16) + (data[cursor + 3] << 24);
                    int strWideOffset = data[cursor + 4] + (data[cursor + 5] << 8) + (data[cursor + 6] << 16) + (data[cursor + 7] << 24);
                    string key = GetStringAtOffset(data, strOffset);
                    string str = GetWideStringAtOffset(data, strWideOffset);
                    try
                    {
                        lanFile.Entries.Add(key, str);
                    }
                    catch (ArgumentException)
                    {
                        // For a repeated key, the first text is kept.
                        mProgressDialog.AddMessage(filename + " contains duplicate key: " + key);
                    }
                    cursor += 8;
                }

                // The file is attached only after every entry has parsed; an out-of-range offset
                // throws, and the whole file is logged and dropped. A second .lan for the same
                // language under one input path makes this Add throw, so the first one loaded
                // stays.
                mCurrentStringSet.LanguageStrings.Add(language, lanFile);
            }
            catch (Exception e)
            {
                mProgressDialog.AddMessage(e.ToString());
            }
        }

        /// <summary>
        /// Counts bytes from offset up to the first zero byte or the end of the array, and decodes
        /// them as ASCII.
        /// </summary>
        private string GetStringAtOffset(byte[] data, int offset)
        {
            int len = 0;
            for (int i = offset; i < data.GetLength(0); i++)
            {
                if (data[i] == 0)
                {
                    break;
                }
                len++;
            }
            return Encoding.ASCII.GetString(data, offset, len);
        }

        /// <summary>
        /// Steps through 2-byte units from offset and stops at the first unit of two zero bytes, or
        /// when fewer than two bytes remain. It then decodes the bytes as little-endian UTF-16.
        /// </summary>
        private string GetWideStringAtOffset(byte[] data, int offset)
        {
            int len = 0;
            for (int i = offset; i < data.GetLength(0) - 1; i += 2)
            {
                if (data[i] == 0 && data[i + 1] == 0)
                {
                    break;
                }
                len += 2;
            }
            return Encoding.Unicode.GetString(data, offset, len);
        }
    }
}
