/*
 * Reads a delimited or fixed-width text file as a read-only, single-table data source, with its
 * settings taken from the data source properties once in the constructor. CheckAndLoadTextFile
 * opens the file into a shared StreamReader, derives column names from the first usable line and
 * rewinds. The reading methods then pull lines with GetNextLine, drop the header line when there
 * is one, and split each line with GetDataRowColumns. The reader and the column-name list are
 * shared, so each read call reopens or rewinds before scanning and leaves the reader where it
 * stopped. Add, update, delete and count operations throw NotSupportedException.
 */
namespace NorleRio.Orion.Model
{
    using System;
    using System.Data;
    using System.Data.Common;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Text;
    using System.Collections.Generic;
    using NorleRio.Orion.Utility;

    public class TextDBHelper : DataSourceDBHelper, IDisposable
    {
        /// <summary>
        /// Turns a comma list of widths into ints, dropping empty entries, so "10,,5" gives {10,
        /// 5}; any entry that fails to parse makes the whole result null, and an empty string gives
        /// an empty array.
        /// </summary>
        public static int[] ParseColumnLengthList(string columnLengthList)
        {
            string[] items = columnLengthList.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            int[] retList = new int[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                if (!GeneralUtility.TryParseStringToInt32(items[i], out retList[i]))
                {
                    return null;
                }
            }

            return retList;
        }

        protected DataSourceModel _dataSource = null;
        protected string _columnDelimiter = string.Empty;
        protected bool _columnFixedLength = false;
        /// <summary>
        /// Field widths for fixed-width mode, one per column; null when the file is delimited.
        /// </summary>
        protected int[] _columnLengthList = null;
        /// <summary>
        /// Lines whose left-trimmed text begins with this prefix are skipped; an empty prefix skips
        /// nothing.
        /// </summary>
        protected string _skipLineFlag = string.Empty;
        protected bool _headerRow = false;
        protected bool _trimDataSpace = false;
        protected bool _removeQuotationMarks = false;

        /// <summary>
        /// Shared by every read; opened by CheckAndLoadTextFile and released by Dispose or
        /// CloseTextFile.
        /// </summary>
        protected StreamReader _reader = null;
        /// <summary>
        /// Column names from the first line; their count is the column count that each row is
        /// padded to.
        /// </summary>
        protected List<string> _columnNames = null;

        public TextDBHelper(DataSourceModel dataSource)
        {
            _dataSource = dataSource;
            // With a null data source every field keeps its default.
            if (_dataSource != null)
            {
                _skipLineFlag = _dataSource.Properties.GetProperty("SkipLineFlag", string.Empty);
                _columnFixedLength = _dataSource.Properties.GetBoolProperty("ColumnFixedLength", false);
                _headerRow = _dataSource.Properties.GetBoolProperty("HeaderRow", false);
                _trimDataSpace = _dataSource.Properties.GetBoolProperty("TrimSpace", false);

                _columnDelimiter = _dataSource.Properties.GetProperty("ColumnDelimiter", string.Empty);
                // An empty ColumnDelimiter property falls back to a comma.
                if (string.IsNullOrEmpty(_columnDelimiter))
                    _columnDelimiter = ",";

                _removeQuotationMarks = _dataSource.Properties.GetBoolProperty("RemoveQuotationMarks", false);

                if (_columnFixedLength)
                {
                    string columnLengthList = _dataSource.Properties.GetProperty("ColumnLengthList", string.Empty);
                    _columnLengthList = ParseColumnLengthList(columnLengthList);
                    // A width list that fails to parse is replaced by the single entry -1.
                    if (_columnLengthList == null)
                        _columnLengthList = new int[] { -1 };
                }
                else
                {
                    _columnLengthList = null;
                }
            }
        }

        public void Dispose()
        {
            // A second call does nothing because the reader is set to null, and a failure while
            // closing still drops the reference.
            if (_reader != null)
            {
                try
                {
                    _reader.Close();
                    _reader.Dispose();
                    _reader = null;
                }
                catch { _reader = null; }
            }
        }

        /// <summary>
        /// Unlike Dispose, also clears the column names so a reload rebuilds them; _columnNames
        /// already exists whenever a reader was opened, since CheckAndLoadTextFile creates the list
        /// first.
        /// </summary>
        private void CloseTextFile()
        {
            try
            {
                //关闭之前的数据文件
                if (_reader != null)
                {
                    _reader.Close();
                    _reader.Dispose();
                    _reader = null;
                }
            }
            catch
            {
                _reader = null;
            }

            _columnNames.Clear();
        }

        /// <summary>
        /// Ensures a reader is open and, when asked, positioned at the start; forceReload closes
        /// and reopens, and a source that is no longer ready has its reader closed and then throws.
        /// Returns true or throws, never false.
        /// </summary>
        public bool CheckAndLoadTextFile(bool forceReload, bool seekToBegin)
        {
            bool isReady = IsReadyToConnect();
            if (_reader != null)
            {
                if (forceReload || !isReady)
                {
                    CloseTextFile();
                }
            }

            if (_reader == null && isReady)
            {
                if (_columnNames == null)
                    _columnNames = new List<string>();
                else
                    _columnNames.Clear();

                string fileName = _dataSource.DataSourceName;
                if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
                {
                    _reader = File.OpenText(fileName);
                    string line = GetNextLine();
                    // A file holding only empty or skipped lines has no first line to take columns
                    // from.
                    if (string.IsNullOrEmpty(line))
                    {
                        throw new Exception("No valid data line found in text file.");
                    }
                    GetColumnNamesFromFirstLine(line);

                    //解析第一行得到栏位的过程中，数据文件的指针位置被移动到第二行，
                    //因此这里强制设置变量，让数据文件指向最开始一行。
                    seekToBegin = true;
                }
            }

            if (_reader != null && seekToBegin)
            {
                // StreamReader keeps its own buffer, so moving the stream alone would leave stale
                // characters; DiscardBufferedData drops them.
                _reader.BaseStream.Position = 0;
                _reader.DiscardBufferedData();
                // After the seek a byte order mark (Unicode files, such as the random code files)
                // is decoded as a character, so it is skipped.
                if (_reader.Peek() == 0xFEFF) _reader.Read();
            }

            if (_reader == null)
            {
                throw new Exception("Failed to open text data file.");
            }

            return true;
        }

        /// <summary>
        /// Returns the next line that is neither empty nor marked by the skip prefix, or null at
        /// end of file; whitespace-only lines are returned. Needs an open reader.
        /// </summary>
        public string GetNextLine()
        {
            while (!_reader.EndOfStream)
            {
                string line = _reader.ReadLine();
                if (!string.IsNullOrEmpty(line))
                {
                    if (!string.IsNullOrEmpty(_skipLineFlag) && line.TrimStart().StartsWith(_skipLineFlag))
                        continue;
                    else
                        return line;
                }
            }

            return null;
        }

        /// <summary>
        /// Splits on commas with any spaces and an optional quote on each side, so only the quotes
        /// beside a comma go: the input '"a" , "b"' gives '"a' and 'b"'.
        /// </summary>
        public string[] SplitRowIntoColumns(string rowData)
        {
            string splitPattern = "\"?\\s*,\\s*\"?";
            string[] strs = Regex.Split(rowData, splitPattern);
            return strs;
        }

        /// <summary>
        /// Strips matching outer pairs of double or single quotes repeatedly, so a value wrapped in
        /// double then single quotes becomes bare; ends that do not match are left alone.
        /// </summary>
        public string RemoveQuotationMark(string data)
        {
            StringBuilder str = new StringBuilder(data);
            while (str.Length >= 2
                   && ((str[0] == '\"' && str[str.Length - 1] == '\"')
                        || (str[0] == '\'' && str[str.Length - 1] == '\'')))
            {
                str.Remove(0, 1);
                str.Remove(str.Length - 1, 1);
            }

            return str.ToString();
        }

        /// <summary>
        /// With quote removal the quote-aware splitter is used; otherwise a plain split keeps empty
        /// fields, so "a,,b" gives three fields.
        /// </summary>
        private string[] SplitOneLineDataIntoColumns(string line, string delimiter, bool removeQuotationMarks)
        {
            if (removeQuotationMarks)
                return SplitCSVLineIntoColumns(line, delimiter);
            else
                return line.Split(new string[] { delimiter }, StringSplitOptions.None);
        }

        /// <summary>
        /// Scans from start counting double quotes and returns the index of the first delimiter met
        /// while the count is even, that is outside quotes, or the line length if none; for the
        /// line "a,b",c starting at 0 the inner comma is passed over and 5 is returned.
        /// </summary>
        private int GetPairedQuotationMark(string line, int start, string delimiter)
        {
            int nest = 0;
            int leftQuotationMark = start;
            int dlen = delimiter.Length;
            while (leftQuotationMark < line.Length)
            {
                if (line[leftQuotationMark] == '\"')
                {
                    nest++;
                }
                else if ((nest % 2 == 0) && line.Substring(leftQuotationMark, dlen) == delimiter)
                {
                    break;
                }

                leftQuotationMark++;
            }

            return leftQuotationMark;
        }

        /// <summary>
        /// Same scan as the string overload, comparing single characters; used when the delimiter
        /// is one character long.
        /// </summary>
        private int GetPairedQuotationMark(string line, int start, char delimiter)
        {
            int nest = 0;
            int leftQuotationMark = start;
            while (leftQuotationMark < line.Length)
            {
                if (line[leftQuotationMark] == '\"')
                {
                    nest++;
                }
                else if ((nest % 2 == 0) && line[leftQuotationMark] == delimiter)
                {
                    break;
                }

                leftQuotationMark++;
            }

            return leftQuotationMark;
        }

        /// <summary>
        /// Splits one line into fields while honouring double quotes. A field that begins with a
        /// quote runs to the next delimiter outside quotes, loses its outer quotes and has doubled
        /// quotes collapsed; any other field runs to the next delimiter as it is. A trailing
        /// delimiter adds no empty last field, so "a," gives only "a", and an empty line gives no
        /// fields.
        /// </summary>
        private string[] SplitCSVLineIntoColumns(string line, string delimiter)
        {
            List<string> list = new List<string>();
            int index = 0;
            int endPos = 0;
            StringBuilder str = new StringBuilder();
            while (index < line.Length)
            {
                str.Clear();

                if (line[index] == '\"')
                {
                    if (delimiter.Length == 1)
                        endPos = GetPairedQuotationMark(line, index, delimiter[0]);
                    else
                        endPos = GetPairedQuotationMark(line, index, delimiter);

                    // Takes everything from the opening quote up to, but not including, the
                    // delimiter.
                    str.Append(line.Substring(index, endPos - index));

                    //如果是带有左右双引号，则去掉左右引号
                    if (str.Length >= 2)
                    {
                        //去掉字符串左右的双引号
                        if (str[0] == '\"' && str[str.Length - 1] == '\"')
                        {
                            str.Remove(0, 1);
                            str.Remove(str.Length - 1, 1);
                        }

                        if (str.Length >= 2)
                            str.Replace("\"\"", "\"");
                    }
                }
                else
                {
                    endPos = line.IndexOf(delimiter, index);
                    if (endPos < 0)
                        endPos = line.Length;
                    str.Append(line.Substring(index, endPos - index));
                }

                list.Add(str.ToString());

                // Steps past the delimiter; when endPos is the line length this ends the loop.
                index = endPos + delimiter.Length;
            }

            return list.ToArray();
        }

        /// <summary>
        /// Builds the column names from the first usable line. The line is split even without a
        /// header so its field count can set the column count; fixed-width mode takes the count
        /// from the width list instead. Names are padded with blanks or cut to that count, at least
        /// one is kept, blanks become F1, F2 and so on by position, and given names are unquoted
        /// and trimmed. A header of Name,,Age gives Name, F2, Age; without a header a three-field
        /// line gives F1, F2, F3. Duplicate names are kept as they are.
        /// </summary>
        public void GetColumnNamesFromFirstLine(string line)
        {
            _columnNames.Clear();

            string[] columns = null;
            int maxcols = 0;
            if (_headerRow)
            {
                columns = SplitOneLineDataIntoColumns(line, _columnDelimiter, _removeQuotationMarks);
                _columnNames.AddRange(columns);
            }
            else
            {
                columns = SplitOneLineDataIntoColumns(line, _columnDelimiter, _removeQuotationMarks);
            }

            if (_columnFixedLength)
            {
                maxcols = _columnLengthList.Length;
            }
            else
            {
                maxcols = columns.Length;
            }

            //如果栏位列表中的栏位不够，补足
            while (_columnNames.Count < maxcols)
            {
                _columnNames.Add(string.Empty);
            }

            //如果栏位列表中的栏位太多，删剩下的
            if (_columnNames.Count > maxcols)
            {
                _columnNames.RemoveRange(maxcols, _columnNames.Count - maxcols);
            }

            //如果前面补足或者删剩余的后，栏位数为0， 说明这个列表为空，需要加一个栏位
            if (_columnNames.Count == 0)
                _columnNames.Add(string.Empty);

            for (int i = 0; i < _columnNames.Count; i++)
            {
                if (string.IsNullOrEmpty(_columnNames[i]))
                    _columnNames[i] = "F" + (i + 1).ToString(); //序号从1开始
                else
                    _columnNames[i] = RemoveQuotationMark(_columnNames[i]).Trim();
            }
        }

        /// <summary>
        /// Splits a data line into at least one value per column name. Fixed-width mode cuts
        /// consecutive slices by width, so widths {3,2,4} on abcde give abc, de and an empty
        /// string. Delimited mode pads short rows with empty strings but keeps extra fields, so the
        /// result can be longer than the name count; quote removal and trimming touch only the
        /// first name-count values.
        /// </summary>
        public string[] GetDataRowColumns(string line)
        {
            string[] columns = null;

            int maxcols = _columnNames.Count;
            if (_columnFixedLength)
            {
                columns = new string[maxcols];
                int pos = 0;
                for (int i = 0; i < columns.Length; i++)
                {
                    columns[i] = string.Empty;

                    if (pos < line.Length)
                    {
                        // A line shorter than the width gives this column the rest of the line.
                        if (_columnLengthList[i] > (line.Length - pos))
                            columns[i] = line.Substring(pos);
                        else
                            columns[i] = line.Substring(pos, _columnLengthList[i]);

                        pos += _columnLengthList[i];
                    }
                }
            }
            else
            {
                string[] items = SplitOneLineDataIntoColumns(line, _columnDelimiter, _removeQuotationMarks);
                if (items.Length >= maxcols)
                    columns = items;
                else
                {
                    //如果某行的文本列的数量不够，补足
                    columns = new string[maxcols];
                    for (int i = 0; i < items.Length; i++)
                    {
                        columns[i] = items[i];
                    }

                    for (int i = items.Length; i < columns.Length; i++)
                    {
                        columns[i] = string.Empty;
                    }
                }

                if (_removeQuotationMarks)
                {
                    for (int i = 0; i < maxcols; i++)
                    {
                        columns[i] = RemoveQuotationMark(columns[i]);
                    }
                }
            }

            if (_trimDataSpace)
            {
                for (int i = 0; i < maxcols; i++)
                {
                    columns[i] = columns[i].Trim();
                }
            }

            return columns;
        }

        public string GetTitle()
        {
            return "Text";
        }

        public string GetDescription()
        {
            return "Text File";
        }

        public bool IsReadyToConnect()
        {
            return !string.IsNullOrEmpty(_dataSource.DataSourceName) && File.Exists(_dataSource.DataSourceName);
        }

        public virtual bool AllowManuallyInputTableName()
        {
            return false;
        }

        public string GenerateDataSourceString()
        {
            return string.Format("{0}: [{1}]", GetTitle(), _dataSource.DataSourceName);
        }

        public void GenerateConnectionStringProperties(PropertyList props)
        {
            //文本文件没有连接字符串(Text文件可能被当作表头等的数据源，只能宜接使用)
            props.Reset();
        }

        /// <summary>
        /// A single-item list with the file name taken from the data source path, or an empty array
        /// when there is no data source.
        /// </summary>
        public string[] GetDatabaseList(bool filterSystemDatabases)
        {
            if (_dataSource != null)
            {
                string fileName = FileIOUtility.GetFileNameFromFullPath(_dataSource.DataSourceName);
                return new string[] { fileName };
            }

            return new string[] { };
        }

        /// <summary>
        /// Same single-item list as GetDatabaseList, with no table pre-selected.
        /// </summary>
        public string[] GetTableList(bool filterSystemTables, out string defaultSelectedTable)
        {
            defaultSelectedTable = string.Empty;
            if (_dataSource != null)
            {
                string fileName = FileIOUtility.GetFileNameFromFullPath(_dataSource.DataSourceName);
                return new string[] { fileName };
            }

            return new string[] { };
        }

        /// <summary>
        /// Describes each column as a string with oriontype S; size is the column width in
        /// fixed-width mode and 256 otherwise. An open reader is reused and rewound, and the file
        /// is loaded first if needed.
        /// </summary>
        public XmlSetting GetTableColumns()
        {
            XmlSetting xmlCols = new XmlSetting("columns", "col", "prop", "name");
            if (CheckAndLoadTextFile(false, true))
            {
                for (int i = 0; i < _columnNames.Count; i++)
                {
                    PropertyList columnMetaData = new PropertyList();
                    columnMetaData.Id = _columnNames[i];
                    columnMetaData.SetProperty("type", typeof(string).ToString());
                    columnMetaData.SetProperty("oriontype", "S");

                    if (_columnFixedLength)
                        columnMetaData.SetProperty("size", _columnLengthList[i]);
                    else
                        columnMetaData.SetProperty("size", 256);


                    xmlCols.AddItem(columnMetaData);
                }
            }

            return xmlCols;
        }

        public string[] GetAutoNumberColumns(DbConnection connection, string table)
        {
            return new string[] { };
        }

        /// <summary>
        /// Matches the trimmed name ignoring case; when names repeat the first one wins, and -1
        /// means no match.
        /// </summary>
        private int GetColumnIndexFromColumnName(string columnName)
        {
            for (int i = 0; i < _columnNames.Count; i++)
            {
                if (_columnNames[i].Equals(columnName.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Reopens the file so reading starts at its first line, then returns up to topRowCount
        /// rows, or all when it is 0 or less, as string columns. Requested names are mapped to
        /// positions, and an unknown name throws before any row is read.
        /// </summary>
        public DataTable GetDataSourceDataTable(string[] columnNames, int topRowCount)
        {
            DataTable dt = new DataTable();
            if (CheckAndLoadTextFile(true, false))
            {
                bool useDefault = (columnNames == null || columnNames.Length == 0);
                int[] colsIndexList;
                int colCount = _columnNames.Count;
                if (useDefault)
                {
                    colsIndexList = new int[colCount];
                    for (int i = 0; i < colCount; i++)
                    {
                        colsIndexList[i] = i;
                    }
                }
                else
                {
                    colsIndexList = new int[columnNames.Length];
                    for (int i = 0; i < columnNames.Length; i++)
                    {
                        colsIndexList[i] = GetColumnIndexFromColumnName(columnNames[i]);
                        if (colsIndexList[i] < 0 || colsIndexList[i] >= colCount)
                        {
                            throw new Exception("Invalid column specified - " + columnNames[i]);
                        }
                    }
                }

                for (int i = 0; i < colsIndexList.Length; i++)
                {
                    dt.Columns.Add(_columnNames[colsIndexList[i]].ToString(), typeof(string));
                }

                int maxRows = int.MaxValue;
                if (topRowCount > 0)
                    maxRows = topRowCount;

                DataRow dr = null;
                // The first line read is the one used for column names; with a header it is
                // dropped by reading again.
                string line = GetNextLine();
                if (_headerRow)
                    line = GetNextLine();

                string[] cols;
                string[] newLineCols = new string[colsIndexList.Length];
                for (int rowcount = 0; line != null && rowcount < maxRows; line = GetNextLine())
                {
                    cols = GetDataRowColumns(line);
                    // When all columns are wanted and the row has exactly that many values, the
                    // split array is used directly; otherwise values are picked by index and extra
                    // fields are dropped.
                    if (useDefault && cols.Length == colsIndexList.Length)
                    {
                        newLineCols = cols;
                    }
                    else
                    {
                        for (int i = 0; i < colsIndexList.Length; i++)
                        {
                            newLineCols[i] = cols[colsIndexList[i]];
                        }
                    }

                    dr = dt.NewRow();
                    dr.ItemArray = newLineCols;
                    dt.Rows.Add(dr);
                    rowcount++;
                }
            }

            return dt;
        }

        /// <summary>
        /// Returns this column's value from each data row in file order, after reopening the file.
        /// </summary>
        public List<string> GetAllRowsForColumn(string columnName)
        {
            List<string> list = new List<string>();
            if (CheckAndLoadTextFile(true, false))
            {
                int index = GetColumnIndexFromColumnName(columnName);
                if (index < 0 || index > _columnNames.Count)
                {
                    throw new Exception("Invalid column specified - " + columnName);
                }

                string line = GetNextLine();
                if (_headerRow)
                    line = GetNextLine();

                while (line != null)
                {
                    string[] lineva = GetDataRowColumns(line);
                    list.Add(lineva[index]);
                    line = GetNextLine();
                }
            }

            return list;
        }

        /// <summary>
        /// Joins the chosen columns of each row with columnDelimiter, not the file's delimiter:
        /// names A and C with | turn the row a,b,c into a|c.
        /// </summary>
        public List<string> GetAllRowsForColumns(string[] columnNames, string columnDelimiter)
        {
            List<string> list = new List<string>();
            if (CheckAndLoadTextFile(true, false))
            {
                int[] indexes = new int[columnNames.Length];
                for (int i = 0; i < columnNames.Length; i++)
                {
                    int index = GetColumnIndexFromColumnName(columnNames[i]);
                    if (index < 0 || index > _columnNames.Count)
                    {
                        throw new Exception("Invalid column specified - " + columnNames[i]);
                    }

                    indexes[i] = index;
                }

                StringBuilder str = new StringBuilder();
                string line = GetNextLine();
                if (_headerRow)
                    line = GetNextLine();

                while (line != null)
                {
                    string[] lineva = GetDataRowColumns(line);
                    str.Clear();
                    for (int i = 0; i < indexes.Length; i++)
                    {
                        if (i > 0)
                            str.Append(columnDelimiter);
                        str.Append(lineva[indexes[i]].ToString());
                    }

                    list.Add(str.ToString());
                    line = GetNextLine();
                }
            }

            return list;
        }

        public Type GetDataIDColumnType(string idColumn)
        {
            return typeof(string);
        }

        /// <summary>
        /// Finds the first data row whose id column equals idData, with both trimmed and case
        /// ignored, and returns all its columns by name, or null when no row matches; a null idData
        /// throws on ToString. The existing reader is rewound rather than reopened.
        /// </summary>
        public PropertyList GetDataRecord(string idColumn, object idData, List<string> blobFiles)
        {
            PropertyList record = null;
            if (CheckAndLoadTextFile(false, true))
            {
                int idcolIndex = GetColumnIndexFromColumnName(idColumn);
                if (idcolIndex < 0 || idcolIndex > _columnNames.Count)
                {
                    throw new Exception("Invalid column specified - " + idColumn);
                }

                string line = GetNextLine();
                if (_headerRow)
                    line = GetNextLine();

                string[] cols;
                string id = idData.ToString().Trim();
                while (line != null)
                {
                    cols = GetDataRowColumns(line);
                    if (id.Equals(cols[idcolIndex].Trim(), StringComparison.OrdinalIgnoreCase))
                    {
                        record = new PropertyList();
                        for (int i = 0; i < _columnNames.Count; i++)
                        {
                            record.SetProperty(_columnNames[i], cols[i]);
                        }
                        break;
                    }

                    line = GetNextLine();
                }
            }

            return record;
        }

        public int GetDataRecordCount(string idColumn, object idData)
        {
            throw new NotSupportedException("GetDataRecordCount not supported by Text file.");
        }

        /// <summary>
        /// The overloads without a table pass the configured table to the overloads that throw
        /// NotSupportedException.
        /// </summary>
        public void AddDataRecord(PropertyList rowData)
        {
            AddDataRecord(_dataSource.Table, rowData);
        }

        public void AddDataRecord(string table, PropertyList rowData)
        {
            throw new NotSupportedException("AddDataRecord not supported by Text file.");
        }

        public void UpdateDataRecord(string idColumn, object idData, PropertyList rowData)
        {
            UpdateDataRecord(_dataSource.Table, idColumn, idData, rowData);
        }

        public void UpdateDataRecord(string table, string idColumn, object idData, PropertyList rowData)
        {
            throw new NotSupportedException("UpdateDataRecord not supported by Text file.");
        }

        public void DeleteDataRecord(string idColumn, object idData)
        {
            DeleteDataRecord(_dataSource.Table, idColumn, idData);
        }

        public void DeleteDataRecord(string table, string idColumn, object idData)
        {
            throw new NotSupportedException("DeleteDataRecord not supported by Text file.");
        }
    }
}
