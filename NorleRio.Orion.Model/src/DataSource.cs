/*
 * Keeps a data source's connection settings as string values in one PropertyList, and its typed
 * properties parse, encrypt or join those values on the way in and out. The DBMS value picks a
 * DataSourceDBHelper subclass in GetDBHelper. Connection strings, readiness checks, column
 * retrieval and the display string all go through that helper. Column metadata is stored as XML
 * text under the columns key and rebuilt into an XmlSetting each time it is read. Equality and
 * hashing use the generated connection string plus the table name, without regard to case.
 */
using System;
using System.Text;
using System.Data.Common;
using System.Data.OleDb;
using System.Collections.Generic;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{    
    /// <summary>
    /// Both constructors call Reset, so _properties is never null after construction and every new
    /// instance starts with a freshly generated GUID Id.
    /// </summary>
    public class DataSourceModel
    {
        /// <summary>
        /// Keys under which each setting is stored in _properties; renaming one makes the getters
        /// stop finding values already stored under the old key.
        /// </summary>
        public const string PROP_DBMS = "dbms";
        public const string PROP_DSN = "dsn";
        public const string PROP_DBN = "dbn";
        public const string PROP_UID = "uid";
        public const string PROP_PWD = "pwd";
        public const string PROP_OSAUTH = "osa";
        public const string PROP_TABLE = "table";
        public const string PROP_COLUMNS = "columns";
        public const string PROP_KEYCOLUMN = "keycol";
        public const string PROP_EDITCOLUMNS = "editcols";
        public const string PROP_PREVIEWFILTER = "filter";

        private PropertyList _properties = null;

        public DataSourceModel()
        {
            Reset();
        }

        /// <summary>
        /// DBMS is set after Reset so that the chosen type survives and is stored as its enum name.
        /// </summary>
        public DataSourceModel(DBMSTypeEnum dbms)
        {
            Reset();
            DBMS = dbms;
        }

        public string Id
        {
            get { return _properties.Id; }
            set { _properties.Id = value; }
        }

        public DBMSTypeEnum DBMS
        {
            get 
            {
                // Parses the stored name case-insensitively; a missing, empty or unrecognized
                // value yields Unknown, for which GetDBHelper returns null.
                DBMSTypeEnum dbms = DBMSTypeEnum.Unknown;
                string dbmsString = _properties.GetProperty(PROP_DBMS, String.Empty);
                if (!Enum.TryParse<DBMSTypeEnum>(dbmsString, true, out dbms))
                {
                    dbms = DBMSTypeEnum.Unknown;
                }
                return dbms;
            }

            set
            {
                // Stored as the enum name, for example SqlServer, which the getter parses back.
                _properties.SetProperty(PROP_DBMS, value.ToString());
            }
        }


        //Normally used by all
        //Name of DSN to connect to: Practice, LetMeTest
        //Name of mdb or xls file: Database1.mdb, Worksheet1.xls
        //Type the actual directory is differnt from the current running directory
        public string DataSourceName
        {
            get { return _properties.GetProperty(PROP_DSN, String.Empty); }
            set { _properties.SetProperty(PROP_DSN, value); }
        }

	    //Used by all
        //For MS-SQL, it is effectively a database filter
        public string DBName
        {
            get { return _properties.GetProperty(PROP_DBN, String.Empty); }
            set { _properties.SetProperty(PROP_DBN, value); }
        }

        //Used by all
        public bool OSAuthent
        {
            get { return _properties.GetBoolProperty(PROP_OSAUTH, false); }
            set { _properties.SetProperty(PROP_OSAUTH, value); }
        }

        //Used by all
        public string UserID
        {
            get { return _properties.GetProperty(PROP_UID, String.Empty); }
            set { _properties.SetProperty(PROP_UID, value); }
        }

        public string Password
        {
            get 
            {
                string password = String.Empty;
                // The property holds only ciphertext; an empty stored value returns an empty
                // password without calling the decryptor.
                string encryptedPassword = _properties.GetProperty(PROP_PWD, String.Empty);
                if (!string.IsNullOrEmpty(encryptedPassword))
                {
                    // Getter and setter both derive the key the same way, from
                    // GeneralUtility.GenerateEncryptionKey with a null argument.
                    string encryptionKey = GeneralUtility.GenerateEncryptionKey(null);
                    password = GeneralUtility.DecryptString(encryptedPassword, encryptionKey);
                }
                return password;
            }

            set
            {
                string encryptedPassword = String.Empty;
                // Null or empty input stores an empty string rather than an encrypted empty value,
                // which keeps the getter's empty check meaningful.
                if (!string.IsNullOrEmpty(value))
                {
                    string encryptionKey = GeneralUtility.GenerateEncryptionKey(null);
                    encryptedPassword = GeneralUtility.EncryptString(value, encryptionKey);
                }
                _properties.SetProperty(PROP_PWD, encryptedPassword);
            }
        }

        public string Table
        {
            get { return _properties.GetProperty(PROP_TABLE, String.Empty); }
            set { _properties.SetProperty(PROP_TABLE, value); }
        }

        public string KeyColumn
        {
            get { return _properties.GetProperty(PROP_KEYCOLUMN, String.Empty); }
            set { _properties.SetProperty(PROP_KEYCOLUMN, value); }
        }

        public string PreviewFilter
        {
            get { return _properties.GetProperty(PROP_PREVIEWFILTER, String.Empty); }
            set { _properties.SetProperty(PROP_PREVIEWFILTER, value); }
        }

        public string[] EditableColumns
        {
            get 
            {
                string editableColumns = _properties.GetProperty(PROP_EDITCOLUMNS, String.Empty);
                // Names are stored joined by '|' and empty segments are dropped, so an empty
                // stored value gives an empty array and "a||b" gives two names.
                return editableColumns.Split(new char[]{'|'},StringSplitOptions.RemoveEmptyEntries);
            }

            set
            {
                // Joins with '|' between names and none at the ends, so {"Id","Name"} is stored as
                // "Id|Name".
                StringBuilder sb = new StringBuilder();
                foreach (string column in value)
                {
                    if (sb.Length > 0)
                        sb.Append('|');
                    sb.Append (column);
                }
                _properties.SetProperty(PROP_EDITCOLUMNS, sb.ToString());
            }
        }

        /// <summary>
        /// Raw XML of the column list; it is private, so callers go through GetColumnsInfo and
        /// SetColumnsInfo.
        /// </summary>
        private string Columns
        {
            get { return _properties.GetProperty(PROP_COLUMNS, String.Empty); }
            set { _properties.SetProperty(PROP_COLUMNS, value); }
        }

        /// <summary>
        /// Builds a new XmlSetting from the stored XML on every call, sorted by id unless sorted is
        /// false; returns null when no column XML is stored or when loading or sorting throws.
        /// </summary>
        public XmlSetting GetColumnsInfo(bool sorted = true)
        {
            XmlSetting columns = null;
            if (!string.IsNullOrEmpty(Columns))
            {
                try
                {
                    columns = new XmlSetting(PROP_COLUMNS, "col", "prop", "name");
                    columns.LoadXml(Columns, true);
                    if(sorted)
                        columns.SortSectionsById();
                }
                catch
                {
                    columns = null;
                }
            }
            return columns;
        }

        /// <summary>
        /// Returns -1 when column info is unavailable or the column is not listed, 0 for a listed
        /// column whose oriontype is not s, and otherwise its size property, or 0 if size is
        /// absent. For example, a column with oriontype S and size 50 gives 50.
        /// </summary>
        public int GetColumnMaxLength(string column)
        {
            int maxLen = -1;
            XmlSetting colInfo = GetColumnsInfo();
            if (colInfo != null)
            {
                PropertyList col = colInfo.GetItem(column);
                if (col != null)
                {
                    maxLen = 0;
                    if (col.GetProperty("oriontype", string.Empty).Equals("s", StringComparison.OrdinalIgnoreCase))
                    {
                        maxLen = col.GetIntProperty("size", 0);
                    }
                }
            }
            return maxLen;
        }

        /// <summary>
        /// A null setting stores an empty string, which makes GetColumnsInfo return null
        /// afterwards.
        /// </summary>
        public void SetColumnsInfo(XmlSetting setting)
        {
            string columns = string.Empty;
            if (setting != null)
            {
                columns = setting.SaveXml(false);
            }
            Columns = columns;
        }

        /// <summary>
        /// Does nothing unless the helper reports it is ready; otherwise it asks a fresh helper for
        /// the table's columns and replaces any earlier column info, disposing the helper when
        /// done.
        /// </summary>
        public void RetrieveColumnsInfo()
        {
            if (!IsReadyToConnect())
                return;
            using (DataSourceDBHelper helper = GetDBHelper())
            {
                XmlSetting tableCol = helper.GetTableColumns();
                SetColumnsInfo(tableCol);    
            }
        }

        public PropertyList Properties { get { return _properties; } }

        /// <summary>
        /// Builds a new helper on every read, has it fill a PropertyList with connection keywords,
        /// and serializes them; returns null when DBMS has no helper.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                string conStr = null;
                using (DataSourceDBHelper helper = GetDBHelper())
                {
                    if (helper != null)
                    {
                        PropertyList prop = new PropertyList();
                        helper.GenerateConnectionStringProperties(prop);
                        DbConnectionStringBuilder connectionBuiler = null;
                        // ODBC helpers get a builder created with the ODBC-rules flag, while all
                        // other helpers use an OLE DB style builder.
                        if (helper is ODBCDataSourceDBHelper)
                        {
                            connectionBuiler = new DbConnectionStringBuilder(true); //bettter to use {} format on the right hand side
                        }
                        else
                        {
                            // Mono does not implement OleDbConnectionStringBuilder; the base builder
                            // writes the same OLE DB form.
                            connectionBuiler = (Type.GetType("Mono.Runtime") == null) ? new OleDbConnectionStringBuilder() : new DbConnectionStringBuilder();
                        }
                        if (connectionBuiler != null)
                        {
                            foreach (KeyValuePair<string, string> prpItem in prop.Properties)
                            {
                                connectionBuiler.Add(prpItem.Key, prpItem.Value);
                            }
                            conStr = connectionBuiler.ToString();
                        }
                    }
                }
                return conStr;
            }
        }

        /// <summary>
        /// The PropertyList instance is created only once, so references obtained from Properties
        /// stay valid, but all settings are cleared and a new GUID Id is assigned.
        /// </summary>
        public void Reset()
        {
            if (_properties == null)
            {
                _properties = new PropertyList("datasource");
            }
            
            _properties.Reset();
            _properties.Id = GeneralUtility.GenerateGUID();
        }

        /// <summary>
        /// Saves and restores this model's own Id around Copy, so it keeps its Id whatever Copy
        /// does with the Id of item.
        /// </summary>
        public void CopyProperties(DataSourceModel item)
        {
            string id = _properties.Id;
            this.Properties.Copy(item.Properties);
            _properties.Id = id;
        }

        //this string is used to generate possible binding data name
        public override string ToString()
        {
            // Returns an empty string when DBMS has no helper.
            DataSourceDBHelper helper = GetDBHelper();
            return helper != null ? helper.GenerateDataSourceString() : string.Empty;
        }

        /// <summary>
        /// Uses the same two values as Equals, both compared without regard to case, so equal
        /// models give equal hashes; a null connection string contributes 0.
        /// </summary>
        public override int GetHashCode()
        {
            string conStr = ConnectionString;
            int hash = conStr != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(conStr) : 0;
            return hash ^ StringComparer.OrdinalIgnoreCase.GetHashCode(Table);
        }

        //NOTE: will not to check Id at this point (that might cause problem)
        public override bool Equals(object obj)
        {
            // Compares generated connection strings, so settings that the helper leaves out of the
            // connection string do not affect equality; any object that is not a DataSourceModel
            // is unequal.
            DataSourceModel item = obj as DataSourceModel;
            if (item != null)
            {
                return string.Equals(ConnectionString, item.ConnectionString, StringComparison.OrdinalIgnoreCase) &&
                    Table.Equals(item.Table, StringComparison.OrdinalIgnoreCase);
            }
            return false;
        }

        /// <summary>
        /// Returns false when DBMS has no helper; otherwise it defers to the helper's own readiness
        /// test.
        /// </summary>
        public bool IsReadyToConnect()
        {
            using (DataSourceDBHelper helper = GetDBHelper())
            {
                if (helper != null)
                {
                    return helper.IsReadyToConnect();
                }
            }

            return false;
        }

        /// <summary>
        /// Copies the given settings into the existing list without any checking of the values.
        /// </summary>
        public void LoadData(PropertyList properties)
        {
            _properties.Copy(properties);
        }

        /// <summary>
        /// Assigns a GUID first if Id is empty, so saved data always carries an Id, and returns the
        /// settings copied into a new PropertyList.
        /// </summary>
        public PropertyList SaveData()
        {
            PropertyList attributes = new PropertyList();

            if (string.IsNullOrEmpty(Id))
            {
                Id = GeneralUtility.GenerateGUID();
            }
            attributes.Id = Id;

            attributes.Copy(_properties);

            return attributes;
        }

        /// <summary>
        /// removeId blanks the Id and removeColumnsInfo drops the stored column XML, both on the
        /// list returned by SaveData, so the model itself keeps them; SaveData may still assign an
        /// Id to this model first.
        /// </summary>
        public string SaveXml(bool removeId, bool removeColumnsInfo)
        {
            PropertyList attributes = SaveData();
            if (removeId)
                attributes.Id = string.Empty;
            if (removeColumnsInfo)
                attributes.RemoveProperty(PROP_COLUMNS);
            return attributes.SaveXml();
        }

        public DataSourceDBHelper GetDBHelper()
        {
            return GetDBHelper(DBMS, this);
        }

        /// <summary>
        /// Maps each DBMS value to its helper type, built around the given data source; Unknown or
        /// any unlisted value returns null, which the instance members above check for.
        /// </summary>
        public static DataSourceDBHelper GetDBHelper(DBMSTypeEnum dbms, DataSourceModel dataSource)
        {
            DataSourceDBHelper helper = null;
            switch (dbms)
            {
                case DBMSTypeEnum.SqlServer:
                    helper = new SqlServerDBHelper(dataSource);
                    break;
                case DBMSTypeEnum.Oracle:
                    helper = new OracleDBHelper(dataSource);
                    break;
                case DBMSTypeEnum.Access:
                    helper = new AccessDBHelper(dataSource);
                    break;
                case DBMSTypeEnum.Excel:
                    helper = new ExcelDBHelper(dataSource);
                    break;
                case DBMSTypeEnum.Text:
                    helper = new TextDBHelper(dataSource);
                    break;
                case DBMSTypeEnum.OdbcAccess:
                    helper = new OdbcAccessDBHelper(dataSource);
                    break;
                case DBMSTypeEnum.OdbcSqlServer:
                    helper = new OdbcSqlServerDBHelper(dataSource);
                    break;
                case DBMSTypeEnum.OdbcDSN:
                    helper = new OdbcDSNDBHelper(dataSource);
                    break;
                case DBMSTypeEnum.OdbcDSNFile:
                    helper = new OdbcDSNFileDBHelper(dataSource);
                    break;
                case DBMSTypeEnum.AzureBCAPI:
                    helper = new AzureBCAPIDataSourceDBHelper(dataSource);
                    break;
            }
            return helper;
        }
        
    }

    /// <summary>
    /// Holder linking one column's properties to its data source and printer; the references are
    /// set only in the constructor.
    /// </summary>
    public class DataSourceColumnInfo
    {
        public DataSourceColumnInfo(PrinterModel printer, DataSourceModel dataSource, PropertyList columnInfo)
        {
            Printer = printer;
            DataSource = dataSource;
            ColumnInfo = columnInfo;
        }
        
        public PrinterModel Printer { get; private set; }
        public DataSourceModel DataSource { get; private set; }
        public PropertyList ColumnInfo { get; private set; }
    }

    /// <summary>
    /// Describes one condition operator: its Code, a display Name, and how many parameters it
    /// takes, one by default.
    /// </summary>
    public class DBConditionOpCode
    {
        public DBConditionOpCode(string code, string name, short paramCount = 1)
        {
            Code = code;
            Name = name;
            ParamCount = paramCount;
        }

        public string Code { get; set; }
        public string Name { get; set; }
        public short ParamCount { get; set; }
        
        /// <summary>
        /// Returns Name, so anything that shows the object by its string shows the name rather than
        /// the code.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
