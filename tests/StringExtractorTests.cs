/*
 * Runs the string extractor and key importer end to end over a temporary game folder and reads the
 * results back. Extract writes XML entries, a .bin, a .lan file and a scenario file under Route,
 * then calls ExtractStrings and returns the progress dialog. The export test reopens the workbook
 * through NPOI and checks the header, the placeholder row and one row per string. The import test
 * must run Extract first, because ImportKeys reads the sheet it wrote; it also edits that sheet so
 * the imported key visibly comes from it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using StringExtractor;
using Xunit;

namespace Tests
{
    public class StringExtractorTests
    {
        /// <summary>
        /// K1 keys both an XML entry and the .lan string, so one row shows which German text wins;
        /// K2 keys the .bin entry and the ignored scenario entry.
        /// </summary>
        const string K1 = "11111111-1111-1111-1111-111111111111";
        const string K2 = "22222222-2222-2222-2222-222222222222";
        /// <summary>
        /// Every test file starts with this prefix and is closed by hand with
        /// "&lt;/Record&gt;&lt;/cRecordSet&gt;".
        /// </summary>
        const string Header = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<cRecordSet xmlns:d=\"http://www.brimedor.com/TnT/2003/Delta\" d:version=\"1.0\"><Record>";

        /// <summary>
        /// A null key leaves out the Key element so the extractor must generate one; extra elements
        /// in more go between English and Key, the order the import test later checks.
        /// </summary>
        static string Entry(string english, string key, string more = "")
        {
            return "<Localisation-cUserLocalisedString><English d:type=\"cDeltaString\">" + english + "</English>" + more +
                (key == null ? "" : "<Key d:type=\"cDeltaString\">" + key + "</Key>") + "</Localisation-cUserLocalisedString>";
        }

        // A .lan file: string count, table offset, then per string the offsets of its ASCII key and UTF-16 text.
        static byte[] Lan(string key, string text)
        {
            List<byte> data = new List<byte>();
            data.AddRange(BitConverter.GetBytes(1));
            // Four ints take 16 bytes, so the ASCII key starts at offset 16.
            data.AddRange(BitConverter.GetBytes(8));
            data.AddRange(BitConverter.GetBytes(16));
            // The key plus its terminating zero takes key.Length + 1 bytes, so the UTF-16 text
            // starts at 17 + key.Length; for the 36-character K1 that is 53.
            data.AddRange(BitConverter.GetBytes(17 + key.Length));
            data.AddRange(Encoding.ASCII.GetBytes(key + "\0"));
            data.AddRange(Encoding.Unicode.GetBytes(text + "\0"));
            return data.ToArray();
        }

        static List<string> Messages(ProgressDialog dialog)
        {
            // mMessages is private, so it is read by reflection; renaming the field breaks every
            // test that calls this.
            ListBox list = (ListBox)typeof(ProgressDialog).GetField("mMessages", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            return list.Items.Cast<string>().ToList();
        }

        static List<string[]> Rows(string xls)
        {
            using (FileStream file = File.OpenRead(xls))
            {
                ISheet sheet = new HSSFWorkbook(file).GetSheet("Sheet1");
                List<string[]> rows = new List<string[]>();
                for (int r = 0; r <= sheet.LastRowNum; ++r)
                    rows.Add(Enumerable.Range(0, sheet.GetRow(r).LastCellNum).Select(c => sheet.GetRow(r).GetCell(c) == null ? "" : sheet.GetRow(r).GetCell(c).ToString()).ToArray());
                return rows;
            }
        }

        static ProgressDialog Extract(GameFolder game, string xls)
        {
            // a.xml holds a keyed entry with German and Spanish elements and a keyless entry whose
            // Swedish text sits in an OtherLanguages block.
            game.Write("Route/a.xml", Header + Entry("Hello", K1, "<German d:type=\"cDeltaString\">Hallo</German><Spanish d:type=\"cDeltaString\">Hola</Spanish>") +
                Entry("No key here", null, "<OtherLanguages><Language>sv</Language><String>Ingen nyckel</String></OtherLanguages>") + "</Record></cRecordSet>");
            // The .bin file holds plain XML text; the sheet later names it b.xml, yet no b.xml may
            // be left on disk.
            game.Write("Route/b.bin", Header + Entry("From bin", K2) + "</Record></cRecordSet>");
            File.WriteAllBytes(game.PathOf("Route/de.lan"), Lan(K1, "Hallo aus lan"));
            // Entries under Scenarios must not reach the sheet, so this one is never counted.
            game.Write("Route/Scenarios/s/c.xml", Header + Entry("Ignored", K2) + "</Record></cRecordSet>");
            ProgressDialog dialog = new ProgressDialog();
            // -pulldotlans makes the extractor read the .lan file, which is where the German text
            // of K1 comes from.
            StringExtractor.StringExtractor.ExtractStrings(new[] { "-output", xls, "-languages", "en", "de", "sv", "es", "-input", "Route", "-pulldotlans" }, dialog);
            return dialog;
        }

        [Fact]
        public void ExportsEveryStringOfTheFolderWithItsLanguagesIntoTheTemplate()
        {
            using (GameFolder game = new GameFolder())
            {
                string xls = game.PathOf("out.xls");
                ProgressDialog dialog = Extract(game, xls);
                Assert.Equal("Complete: 3 strings found in 3 files", Messages(dialog).Last());
                List<string[]> rows = Rows(xls);
                Assert.Equal(new[] { "ID", "PATH", "FILENAME", "CONTEXT", "NOTES", "MAXLENGTH", "en", "de", "sv", "es" }, rows[0]);
                // Row 1 is a row of X placeholders rather than a string, and the import test skips
                // it.
                Assert.Equal("XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX", rows[1][0]);
                Assert.Matches("^X{1000,}$", rows[1][8]);
                // Five rows are the header, the placeholder row and the three strings; the
                // scenario string adds none.
                Assert.Equal(5, rows.Count);
                // German comes from the .lan file rather than the German element, Swedish is empty
                // and Spanish comes from the Spanish element; CONTEXT, NOTES and MAXLENGTH stay
                // empty.
                Assert.Equal(new[] { K1, "Route", game.PathOf("Route/a.xml"), "", "", "", "Hello", "Hallo aus lan", "", "Hola" }, rows.Single(r => r[0] == K1));
                string[] keyless = rows.Single(r => r[6] == "No key here");
                // The keyless entry gets a freshly generated GUID in the sheet.
                Assert.True(Guid.TryParse(keyless[0], out Guid unused));
                Assert.Equal(new[] { "", "Ingen nyckel", "" }, keyless.Skip(7));
                // The row for the .bin entry records the path with an .xml name.
                Assert.Equal(new[] { K2, "Route", game.PathOf("Route/b.xml"), "", "", "", "From bin", "", "", "" }, rows.Single(r => r[0] == K2));
                Assert.False(File.Exists(game.PathOf("Route/b.xml")));
            }
        }

        [Fact]
        public void ImportWritesTheSheetsKeysBackAndValidateReportsEntriesWithoutOne()
        {
            using (GameFolder game = new GameFolder())
            {
                string xls = game.PathOf("out.xls");
                Extract(game, xls);
                ProgressDialog validate = new ProgressDialog();
                // With -validate the importer only reports entries that lack a key, so the text
                // after K1 in a.xml must still contain no Key element.
                KeyImporter.ImportKeys(new[] { "-importkeys", xls, "-validate" }, validate);
                Assert.Contains("No key: No key here", Messages(validate));
                Assert.DoesNotContain("<Key d:type=\"cDeltaString\">", File.ReadAllText(game.PathOf("Route/a.xml")).Split(new[] { K1 }, StringSplitOptions.None)[1]);

                HSSFWorkbook book;
                using (FileStream file = File.OpenRead(xls))
                    book = new HSSFWorkbook(file);
                ISheet sheet = book.GetSheet("Sheet1");
                // Starting at row 2 skips the header and placeholder rows; K2 is replaced so that
                // b.bin can only get the new key from the sheet.
                for (int r = 2; r <= sheet.LastRowNum; ++r)
                    if (sheet.GetRow(r).GetCell(0).ToString() == K2)
                        sheet.GetRow(r).GetCell(0).SetCellValue("33333333-3333-3333-3333-333333333333");
                using (FileStream file = File.Create(xls))
                    book.Write(file);
                // The generated GUID is read from the saved sheet so the key written into a.xml
                // can be checked against it.
                string keyless = Rows(xls).Single(r => r[6] == "No key here")[0];

                ProgressDialog import = new ProgressDialog();
                KeyImporter.ImportKeys(new[] { "-importkeys", xls }, import);
                // The importer names files as the sheet records them, so b.bin shows up as b.xml;
                // the messages are sorted because their order is not checked.
                Assert.Equal(new[] { "Importing to file: " + game.PathOf("Route/a.xml"), "Importing to file: " + game.PathOf("Route/b.xml") },
                    Messages(import).Where(m => m.StartsWith("Importing")).OrderBy(m => m));
                string a = File.ReadAllText(game.PathOf("Route/a.xml"));
                // Newlines and tabs are stripped because the importer may reformat the file; the
                // new Key must follow the OtherLanguages block.
                Assert.Contains("No key here</English><OtherLanguages><Language>sv</Language><String>Ingen nyckel</String></OtherLanguages><Key d:type=\"cDeltaString\">" + keyless + "</Key>", a.Replace("\n", "").Replace("\t", ""));
                Assert.Contains("<Key d:type=\"cDeltaString\">33333333-3333-3333-3333-333333333333</Key>", File.ReadAllText(game.PathOf("Route/b.bin")));
                Assert.False(File.Exists(game.PathOf("Route/b.xml")));
            }
        }

        [Fact]
        public void ExportStopsWithTheUsageWithoutAnOutputOrAValidLanguage()
        {
            using (GameFolder game = new GameFolder())
            {
                // A missing -output prints only the usage.
                Assert.StartsWith("Usage:", GameFolder.ConsoleOutput(() =>
                    StringExtractor.StringExtractor.ExtractStrings(new[] { "-languages", "en", "-input", "." }, new ProgressDialog())));
                // "english" is not taken as a language code, so the run stops with an error before
                // the usage.
                Assert.StartsWith("No languages specified" + Environment.NewLine + "Usage:", GameFolder.ConsoleOutput(() =>
                    StringExtractor.StringExtractor.ExtractStrings(new[] { "-output", "x.xls", "-languages", "english", "-input", "." }, new ProgressDialog())));
                // -output as the last argument has no value and counts as missing.
                Assert.StartsWith("Usage:", GameFolder.ConsoleOutput(() =>
                    StringExtractor.StringExtractor.ExtractStrings(new[] { "-input", ".", "-output" }, new ProgressDialog())));
                // None of these failed runs may create the workbook.
                Assert.False(File.Exists(game.PathOf("x.xls")));
            }
        }
    }
}
