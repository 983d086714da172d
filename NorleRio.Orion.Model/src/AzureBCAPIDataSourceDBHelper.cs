using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Data source read from a web API (Azure / Business Central, OData): the rows come from the
    /// API end point as JSON, found at the data JsonPath; the columns come from the entity set of
    /// the metadata document named like the table. The settings are the ones the Azure connection
    /// form stores: auth_method, auth_url, client_id, client_secret, scope, metadata_url, api_url,
    /// data_filter (%DATAIDCOL% and %DATAID%), preview_data (%TOP%) and data_jsonpath. The API is
    /// read only.
    /// </summary>
    public class AzureBCAPIDataSourceDBHelper : DataSourceDBHelper, IDisposable
    {
        private DataSourceModel _dataSource = null;
        private HttpClient _client = null;
        private string _authorization = null;
        private long _authorizationExpiresAt = 0;

        public AzureBCAPIDataSourceDBHelper(DataSourceModel dataSource)
        {
            _dataSource = dataSource;
        }

        /// <summary>
        /// The table is the last part of the API end point's path: ".../companies(1)/salesOrders?$x=1"
        /// gives "salesOrders".
        /// </summary>
        public static string GetTableNameFromApiURL(string apiURL)
        {
            if (string.IsNullOrEmpty(apiURL)) return string.Empty;
            string path = apiURL.Split('?')[0].TrimEnd('/');
            string name = path.Substring(path.LastIndexOf('/') + 1);
            int key = name.IndexOf('(');
            return (key > 0) ? name.Substring(0, key) : name;
        }

        private string GetSetting(string name)
        {
            return _dataSource.Properties.GetProperty(name, string.Empty);
        }

        public void Dispose()
        {
            if (_client != null)
            {
                _client.Dispose();
                _client = null;
            }
        }

        #region Web API

        /// <summary>
        /// GET of a URL with the authorization of the data source; an OAuth2 token is pulled once and
        /// used until it expires. A refused request throws with the service's status and answer.
        /// </summary>
        private string GetResponse(string url, string mediaType)
        {
            if (_client == null) _client = new HttpClient();

            AuthMethodEnum authMethod;
            if (Enum.TryParse(GetSetting("auth_method"), out authMethod) && authMethod == AuthMethodEnum.OAuth2
                && (_authorization == null || _authorizationExpiresAt <= DateTimeOffset.UtcNow.ToUnixTimeSeconds()))
            {
                string accessToken, tokenType;
                long expiresIn;
                OAuth2Data.PullAccessToken(GetSetting("auth_url"), GetSetting("client_id"), GetSetting("client_secret"), GetSetting("scope"),
                    out accessToken, out expiresIn, out _authorizationExpiresAt, out tokenType);
                _authorization = (string.IsNullOrEmpty(tokenType) ? "Bearer" : tokenType) + " " + accessToken;
            }

            using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, url))
            {
                request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue(mediaType));
                if (_authorization != null) request.Headers.TryAddWithoutValidation("Authorization", _authorization);

                using (HttpResponseMessage response = _client.SendAsync(request).GetAwaiter().GetResult())
                {
                    string result = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode)
                        throw new Exception(string.Format("{0} {1}\n{2}", (int)response.StatusCode, response.ReasonPhrase, result));
                    return result;
                }
            }
        }

        /// <summary>
        /// The rows (JSON objects) the API end point returns for the query ("" for all rows).
        /// </summary>
        private List<JObject> GetRows(string query)
        {
            string url = GetSetting("api_url");
            if (!string.IsNullOrEmpty(query)) url += (url.IndexOf('?') < 0 ? "?" : "&") + query;

            JToken root;
            using (JsonTextReader reader = new JsonTextReader(new StringReader(GetResponse(url, "application/json"))))
            {
                reader.DateParseHandling = DateParseHandling.None;
                root = JToken.Load(reader);
            }

            JToken data = root.SelectToken(GetSetting("data_jsonpath"));
            if (data is JObject) return new List<JObject> { (JObject)data };
            return (data == null) ? new List<JObject>() : data.OfType<JObject>().ToList();
        }

        private List<JObject> GetRowsOfId(string idColumn, object idData)
        {
            // The id stands inside an OData string literal: quotes are doubled, the text is URL-escaped.
            string id = Uri.EscapeDataString(Convert.ToString(idData, CultureInfo.InvariantCulture).Replace("'", "''"));
            return GetRows(GetSetting("data_filter").Replace("%DATAIDCOL%", idColumn).Replace("%DATAID%", id));
        }

        private static string GetValue(JObject row, string column)
        {
            JToken value = row[column];
            if (value == null || value.Type == JTokenType.Null) return null;
            if (value is JValue) return Convert.ToString(((JValue)value).Value, CultureInfo.InvariantCulture);
            return value.ToString(Formatting.None);
        }

        #endregion

        #region Data Source DB Helper Implementation

        public string GetTitle()
        {
            return "Azure BC API";
        }

        public string GetDescription()
        {
            return "Azure Cloud API Database";
        }

        public bool IsReadyToConnect()
        {
            return _dataSource != null && !string.IsNullOrEmpty(GetSetting("api_url"));
        }

        public bool AllowManuallyInputTableName()
        {
            return false;
        }

        public string GenerateDataSourceString()
        {
            return string.Format("{0}: [{1}]", GetTitle(), _dataSource.DataSourceName);
        }

        /// <summary>
        /// The API end point stands for the connection, so two sources of one end point are the same.
        /// </summary>
        public void GenerateConnectionStringProperties(PropertyList props)
        {
            props.Reset();
            props.SetProperty("api_url", GetSetting("api_url"));
        }

        public string[] GetDatabaseList(bool filterSystemDatabases)
        {
            return new string[] { };
        }

        /// <summary>
        /// The only table is the one of the API end point, and it is the default.
        /// </summary>
        public string[] GetTableList(bool filterSystemTables, out string defaultSelectedTable)
        {
            defaultSelectedTable = GetTableNameFromApiURL(GetSetting("api_url"));
            return new string[] { defaultSelectedTable };
        }

        /// <summary>
        /// The properties of the entity type of the metadata's entity set named like the table, with
        /// their .NET type, Orion type and MaxLength. An unknown table throws.
        /// </summary>
        public XmlSetting GetTableColumns()
        {
            XmlSetting xml = new XmlSetting("columns", "col", "prop", "name");
            string table = _dataSource.Table;

            XDocument metadata = XDocument.Parse(GetResponse(GetSetting("metadata_url"), "application/xml"));
            XElement entitySet = metadata.Descendants().FirstOrDefault(e => e.Name.LocalName == "EntitySet"
                && table.Equals((string)e.Attribute("Name"), StringComparison.OrdinalIgnoreCase));
            if (entitySet == null)
                throw new Exception("Table not found in the API metadata - " + table);

            string entityType = (string)entitySet.Attribute("EntityType");
            entityType = entityType.Substring(entityType.LastIndexOf('.') + 1);
            XElement type = metadata.Descendants().First(e => e.Name.LocalName == "EntityType" && (string)e.Attribute("Name") == entityType);

            foreach (XElement property in type.Elements().Where(e => e.Name.LocalName == "Property"))
            {
                string edmType = (string)property.Attribute("Type");
                Type dotNetType;
                switch (edmType)
                {
                    case "Edm.Date":
                    case "Edm.DateTimeOffset":
                        dotNetType = typeof(DateTime);
                        break;
                    case "Edm.TimeOfDay":
                    case "Edm.Duration":
                        dotNetType = typeof(TimeSpan);
                        break;
                    case "Edm.Binary":
                    case "Edm.Stream":
                        dotNetType = typeof(byte[]);
                        break;
                    default:
                        dotNetType = (edmType.StartsWith("Edm.") ? Type.GetType("System." + edmType.Substring(4)) : null) ?? typeof(string);
                        break;
                }

                PropertyList prop = new PropertyList();
                prop.Id = (string)property.Attribute("Name");
                prop.SetProperty("type", dotNetType.ToString());
                prop.SetProperty("oriontype", DataSourceDBHelperUtils.DotNetDataTypeToOrionDataType(dotNetType.Name));
                prop.SetProperty("size", (string)property.Attribute("MaxLength") ?? "0");
                xml.AddItem(prop);
            }

            return xml;
        }

        /// <summary>
        /// With a row count above 0 the preview query asks the API for that many rows; the values are
        /// strings. Without columns, every property found in the rows is a column.
        /// </summary>
        public DataTable GetDataSourceDataTable(string[] columns, int topRowCount)
        {
            List<JObject> rows = GetRows(topRowCount > 0 ? GetSetting("preview_data").Replace("%TOP%", topRowCount.ToString()) : string.Empty);

            DataTable table = new DataTable();
            table.Locale = CultureInfo.InvariantCulture;
            IEnumerable<string> names = (columns != null && columns.Length > 0) ? columns
                : rows.SelectMany(row => row.Properties().Select(p => p.Name)).Distinct();
            foreach (string name in names)
                table.Columns.Add(name, typeof(string));

            foreach (JObject row in rows)
            {
                if (topRowCount > 0 && table.Rows.Count >= topRowCount) break;
                DataRow dataRow = table.NewRow();
                foreach (DataColumn column in table.Columns)
                    dataRow[column] = (object)GetValue(row, column.ColumnName) ?? DBNull.Value;
                table.Rows.Add(dataRow);
            }

            return table;
        }

        /// <summary>
        /// Empty and missing values are left out, as the database helpers do.
        /// </summary>
        public List<string> GetAllRowsForColumn(string columnName)
        {
            return GetRows(string.Empty).Select(row => GetValue(row, columnName)).Where(v => !string.IsNullOrEmpty(v)).ToList();
        }

        public List<string> GetAllRowsForColumns(string[] columnNames, string delimiter)
        {
            return GetRows(string.Empty).Select(row => string.Join(delimiter, columnNames.Select(c => GetValue(row, c)))).ToList();
        }

        public Type GetDataIDColumnType(string idColumn)
        {
            PropertyList column = GetTableColumns().GetItem(idColumn);
            return (column == null) ? typeof(string) : (Type.GetType(column.GetProperty("type", string.Empty)) ?? typeof(string));
        }

        public int GetDataRecordCount(string idColumn, object idData)
        {
            return GetRowsOfId(idColumn, idData).Count;
        }

        /// <summary>
        /// The first row the data filter returns for the id, or null.
        /// </summary>
        public PropertyList GetDataRecord(string idColumn, object idData, List<string> blobFiles)
        {
            JObject row = GetRowsOfId(idColumn, idData).FirstOrDefault();
            if (row == null) return null;

            PropertyList rowData = new PropertyList("row");
            foreach (JProperty property in row.Properties())
                rowData.SetProperty(property.Name, GetValue(row, property.Name));
            return rowData;
        }

        public void AddDataRecord(PropertyList rowData)
        {
            throw new NotSupportedException("AddDataRecord not supported by the API data source.");
        }

        public void UpdateDataRecord(string idColumn, object idData, PropertyList rowData)
        {
            throw new NotSupportedException("UpdateDataRecord not supported by the API data source.");
        }

        public void DeleteDataRecord(string idColumn, object idData)
        {
            throw new NotSupportedException("DeleteDataRecord not supported by the API data source.");
        }

        public string[] GetAutoNumberColumns(DbConnection connection, string table)
        {
            return new string[] { };
        }

        #endregion
    }
}
