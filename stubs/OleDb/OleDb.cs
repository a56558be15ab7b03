// Stand-in for the Jet OLE DB provider ("Microsoft.Jet.OLEDB.4.0", Excel 8.0), whose System.Data.OleDb
// classes throw NotImplementedException under Mono. Only the members that StringExtractor and
// KeyImporter call are here. A connection opens the .xls named by "Data Source" through NPOI; a
// command runs the three statements those classes send (ALTER TABLE ... ADD COLUMN, INSERT INTO,
// SELECT *) on the named sheet, and the workbook is written back when the connection closes.
// "HDR=YES" takes the sheet's first row as column names; with "HDR=NO" the columns are F1, F2, ...
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection
    {
        private readonly string mDataSource;
        private HSSFWorkbook mWorkbook;

        public OleDbConnection(string connectionString)
        {
            mDataSource = Regex.Match(connectionString, @"Data Source=([^;]*)", RegexOptions.IgnoreCase).Groups[1].Value;
            HasHeader = !Regex.IsMatch(connectionString, @"HDR=NO", RegexOptions.IgnoreCase);
        }

        internal bool HasHeader { get; private set; }

        internal bool Modified { get; set; }

        /// <summary>
        /// Opening a connection that is already open reads the file again here and drops any
        /// unsaved changes, where System.Data.OleDb throws InvalidOperationException for a
        /// connection that is already open.
        /// </summary>
        public void Open()
        {
            using (FileStream file = File.OpenRead(mDataSource))
            {
                mWorkbook = new HSSFWorkbook(file);
            }
        }

        public void Close()
        {
            if (mWorkbook != null && Modified)
            {
                using (FileStream file = File.Create(mDataSource))
                {
                    mWorkbook.Write(file);
                }
            }
            mWorkbook = null;
            Modified = false;
        }

        internal ISheet Sheet(string name)
        {
            if (mWorkbook == null)
                throw new InvalidOperationException("The connection is not open.");
            ISheet sheet = mWorkbook.GetSheet(name);
            if (sheet == null)
                throw new InvalidOperationException("No such sheet: " + name);
            return sheet;
        }
    }

    public sealed class OleDbParameterCollection
    {
        internal readonly List<object> Values = new List<object>();

        /// <summary>
        /// Returns nothing here, where System.Data.OleDb returns the added OleDbParameter. The name
        /// is ignored, and the values fill the ? marks by position, as OleDb also does.
        /// </summary>
        public void AddWithValue(string parameterName, object value)
        {
            Values.Add(value);
        }
    }

    public sealed class OleDbCommand
    {
        private static readonly Regex AddColumn = new Regex(@"^ALTER TABLE \[(?<sheet>[^\]]+)\$\] ADD COLUMN (?<column>""[^""]+""|\w+) \w+$", RegexOptions.IgnoreCase);
        private static readonly Regex Insert = new Regex(@"^INSERT INTO \[(?<sheet>[^\]]+)\$\] \((?<columns>[^)]*)\) VALUES \((?<values>.*)\)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex Value = new Regex(@"\G\s*(?:(?<parameter>\?)|""(?<text>(?:[^""]|"""")*)"")\s*(?:,|$)");
        private static readonly Regex Select = new Regex(@"^SELECT \* FROM \[(?<sheet>[^\]]+)\$\]$", RegexOptions.IgnoreCase);

        private readonly string mCommandText;
        private readonly OleDbConnection mConnection;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            mCommandText = cmdText.Trim();
            mConnection = connection;
            Parameters = new OleDbParameterCollection();
        }

        public OleDbParameterCollection Parameters { get; private set; }

        public int ExecuteNonQuery()
        {
            Match match = AddColumn.Match(mCommandText);
            if (match.Success)
            {
                IRow header = HeaderRow(mConnection.Sheet(match.Groups["sheet"].Value));
                int column = Math.Max((int)header.LastCellNum, 0);
                header.CreateCell(column).SetCellValue(Unquote(match.Groups["column"].Value));
                mConnection.Modified = true;
                return 0;
            }
            match = Insert.Match(mCommandText);
            if (match.Success)
            {
                ISheet sheet = mConnection.Sheet(match.Groups["sheet"].Value);
                IRow header = HeaderRow(sheet);
                string[] columns = match.Groups["columns"].Value.Split(',');
                List<string> values = ParseValues(match.Groups["values"].Value);
                if (values.Count != columns.Length)
                    throw new InvalidOperationException("Number of query values and destination fields are not the same.");
                IRow row = sheet.CreateRow(sheet.PhysicalNumberOfRows == 0 ? 0 : sheet.LastRowNum + 1);
                for (int i = 0; i < columns.Length; ++i)
                {
                    row.CreateCell(ColumnIndex(header, Unquote(columns[i].Trim()))).SetCellValue(values[i]);
                }
                mConnection.Modified = true;
                return 1;
            }
            throw new InvalidOperationException("Statement not supported: " + mCommandText);
        }

        /// <summary>SELECT * into a table: the columns named by the header row, or F1, F2, ... without one.</summary>
        internal DataTable Query()
        {
            Match match = Select.Match(mCommandText);
            if (!match.Success)
                throw new InvalidOperationException("Statement not supported: " + mCommandText);
            ISheet sheet = mConnection.Sheet(match.Groups["sheet"].Value);
            int width = 0;
            for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; ++r)
            {
                IRow row = sheet.GetRow(r);
                if (row != null)
                    width = Math.Max(width, (int)row.LastCellNum);
            }
            DataTable table = new DataTable("Table");
            int first = sheet.FirstRowNum;
            for (int c = 0; c < width; ++c)
            {
                ICell name = mConnection.HasHeader && sheet.GetRow(first) != null ? sheet.GetRow(first).GetCell(c) : null;
                table.Columns.Add(name != null ? name.ToString() : "F" + (c + 1));
            }
            for (int r = mConnection.HasHeader ? first + 1 : first; r <= sheet.LastRowNum; ++r)
            {
                IRow row = sheet.GetRow(r);
                if (row == null)
                    continue;
                DataRow data = table.NewRow();
                for (int c = 0; c < width; ++c)
                {
                    ICell cell = row.GetCell(c);
                    // Every cell comes back as its text here, where the Jet provider guesses a
                    // type for each column from its first rows.
                    data[c] = cell == null ? (object)DBNull.Value : cell.ToString();
                }
                table.Rows.Add(data);
            }
            return table;
        }

        private List<string> ParseValues(string text)
        {
            List<string> values = new List<string>();
            int parameter = 0;
            Match match = Value.Match(text);
            while (match.Success && match.Length > 0)
            {
                if (match.Groups["parameter"].Success)
                {
                    if (parameter >= Parameters.Values.Count)
                        throw new InvalidOperationException("No value given for one or more required parameters.");
                    values.Add(Convert.ToString(Parameters.Values[parameter++]));
                }
                else
                {
                    values.Add(match.Groups["text"].Value.Replace("\"\"", "\""));
                }
                match = match.NextMatch();
            }
            return values;
        }

        private IRow HeaderRow(ISheet sheet)
        {
            if (!mConnection.HasHeader)
                throw new InvalidOperationException("Named columns need HDR=YES.");
            return sheet.GetRow(sheet.FirstRowNum) ?? sheet.CreateRow(0);
        }

        private static int ColumnIndex(IRow header, string name)
        {
            for (int c = 0; c < header.LastCellNum; ++c)
            {
                ICell cell = header.GetCell(c);
                if (cell != null && string.Equals(cell.ToString(), name, StringComparison.OrdinalIgnoreCase))
                    return c;
            }
            throw new InvalidOperationException("Unknown field name: " + name);
        }

        private static string Unquote(string name)
        {
            return name.Trim('"', '[', ']', '`');
        }
    }

    public sealed class OleDbDataAdapter
    {
        public OleDbCommand SelectCommand { get; set; }

        public int Fill(DataSet dataSet)
        {
            DataTable table = SelectCommand.Query();
            dataSet.Tables.Add(table);
            return table.Rows.Count;
        }
    }
}
