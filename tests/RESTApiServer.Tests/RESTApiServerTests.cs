/*
 * Tests the REST API server form over HTTP against a host that has one station with one printer;
 * ApiFixture is shared by every test in the class. Prepare sets the API port to a free one, and
 * the constructor opens the server form and presses its start button. Call sends GET or POST
 * requests under /bartender and unwraps the data field of a JSON answer. The tests post templates
 * and variable data, compare the D commands the printer receives, check error statuses, and move
 * the server to a new port.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using NorleRio.Orion.Model;
using NorleRio.Orion.UIRESTApiServer;
using Xunit;

namespace NorleRio.Orion.Server.Tests
{
    /// <summary>
    /// The host with the printer stand-in (127.0.0.72) in the station "Line CP2401072", and the REST API server form
    /// started on a free local port.
    /// </summary>
    public class ApiFixture : ServerHostFixture
    {
        /// <summary>
        /// The server form opened in the constructor; tests read its log box and press its buttons.
        /// </summary>
        public RESTApiServerForm Form { get; private set; }

        /// <summary>
        /// The serial given here is the id that the station listing reports as the surface's
        /// controller.
        /// </summary>
        public ApiFixture() : base("127.0.0.72", 4072, "CP2401072")
        {
            Form = Show<RESTApiServerForm>();
            Run(() => Field<Button>(Form, "startServerButton").PerformClick());
        }

        protected override void Prepare()
        {
            // The base fixture's preparation hook; it stores a free port for the server to use.
            Host.Settings.APIServerPort = FreePort();
        }

        /// <summary>
        /// Binds loopback port 0 so the OS assigns a free port, reads that port and releases it.
        /// Another process could take the port before it is used.
        /// </summary>
        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>A request to the server; the status and the "data" of its JSON answer.</summary>
        public Tuple<HttpStatusCode, string> Call(string path, string body = null, int port = 0)
        {
            // Both requests block on .Result, so a refused connection surfaces as
            // AggregateException, which the port test relies on.
            using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(120) })
            {
                // A port of 0 means the port currently in the settings.
                string url = "http://127.0.0.1:" + (port > 0 ? port : Host.Settings.APIServerPort) + "/bartender" + path;
                HttpResponseMessage response = body == null ? client.GetAsync(url).Result
                    : client.PostAsync(url, new StringContent(body, Encoding.UTF8, "application/json")).Result;
                string text = response.Content.ReadAsStringAsync().Result;
                // Only bodies starting with { are parsed, and their data field is returned; any
                // other body, such as the answer to an unknown path, comes back as raw text.
                return Tuple.Create(response.StatusCode, text.StartsWith("{") ? (string)JObject.Parse(text)["data"] : text);
            }
        }
    }

    [CollectionDefinition("REST API server")]
    public class ApiCollection : ICollectionFixture<ApiFixture> { }

    [Collection("REST API server")]
    public class RESTApiServerTests
    {
        private readonly ApiFixture _f;

        public RESTApiServerTests(ApiFixture fixture)
        {
            _f = fixture;
        }

        /// <summary>
        /// A one-surface template named Batch for the given station, sized in inches: a constant
        /// title, one dynamic text bound to variable Code, and a Code128 barcode with
        /// human-readable text.
        /// </summary>
        private string Template(string stationId)
        {
            return new JObject(new JProperty("printStationId", stationId), new JProperty("name", "Batch"), new JProperty("templates", new JArray(
                new JObject(new JProperty("name", "Front"), new JProperty("unitOfMeasure", "inches"), new JProperty("size", new JObject(new JProperty("width", 4), new JProperty("height", 0.8))),
                    new JProperty("objects", new JArray(
                        JObject.Parse("{objectType:'text', id:'title', position:{x:0.05, y:0.05}, font:'DejaVu Sans,Book', size:8, defaultValue:'LOT', valueType:'Constant'}"),
                        JObject.Parse("{objectType:'text', id:'code', position:{x:1, y:0.05}, font:'DejaVu Sans Mono', size:4, defaultValue:'A0000', valueType:'Dynamic', variableName:'Code'}"),
                        JObject.Parse("{objectType:'barcode', id:'lot', position:{x:2, y:0.05}, barcodeType:'Code128', size:{width:1.2, height:0.3}, xDimension:0.01, defaultValue:'LOT42', valueType:'Constant', " +
                            "humanReadable:{font:'DejaVu Sans', size:6, enabled:true, position:{x:2.1, y:0.4}}}"))))))).ToString();
        }

        [Fact]
        public void PrintStationsListsTheStationsWithTheirSurfacesAndPrinters()
        {
            var answer = _f.Call("/print-stations");
            Assert.Equal(HttpStatusCode.OK, answer.Item1);
            // Picks the fixture's station out of the listing; the surface width is compared to two
            // decimals.
            JObject station = (JObject)JObject.Parse(answer.Item2)["printStations"].Single(s => (string)s["id"] == _f.Station.Id);
            Assert.Equal("Line CP2401072", (string)station["name"]);
            Assert.Equal("Front", (string)station["surfaces"][0]["name"]);
            Assert.Equal(10.16, (double)station["surfaces"][0]["size"]["width"], 2);
            Assert.Equal("CP2401072", (string)station["surfaces"][0]["controllers"][0]["id"]);
        }

        [Fact]
        public void ATemplateIsBuiltOnThePrinterAndItsVariableDataIsSentInSequenceOrder()
        {
            var answer = _f.Call("/printStations/" + Uri.EscapeDataString(_f.Station.Id) + "/templates", Template(_f.Station.Id));
            Assert.True(HttpStatusCode.OK == answer.Item1, answer.Item2);
            // The printer's last built message starts with the template name followed by an
            // underscore.
            Assert.StartsWith("Batch_", _f.StandIn.Printers[0].LastBuiltMessage);

            // Counts the D commands received so far, so only those caused by this request are
            // compared.
            int sent = _f.Received("D").Count;
            // Sequence 2 asks for 3 copies and uses lower-case names, while sequence 1 has no
            // quantity. The expected DA1~ then DB2~3 means sequences go out in sequenceId order,
            // template and variable names match regardless of case, and the quantity follows ~
            // only when given.
            answer = _f.Call("/printStations/" + Uri.EscapeDataString(_f.Station.Id) + "/variabledata",
                "{sequences:[{sequenceId:2, printQty:3, objectData:[{templateName:'front', data:[{variableName:'code', value:'B2'}]}]}," +
                "{sequenceId:1, objectData:[{templateName:'Front', data:[{variableName:'Code', value:'A1'}]}]}]}");
            // On failure the assertion message also carries the server log box text.
            Assert.True(HttpStatusCode.OK == answer.Item1, answer.Item2 + _f.Run(() => ServerHostFixture.Field<RichTextBox>(_f.Form, "serverLogRichTextBox").Text));
            // The answer's sequenceId is 3, one more than the highest sequence sent, 2.
            Assert.Equal(3, (int)JObject.Parse(answer.Item2)["sequenceId"]);
            Assert.Equal(new[] { "DA1~", "DB2~3" }, _f.Received("D").Skip(sent));
        }

        [Fact]
        public void DynamicTextInAFontTheInstallationLacksIsPrintedInTheFallbackPrinterFont()
        {
            string station = "/printStations/" + Uri.EscapeDataString(_f.Station.Id);
            // The dynamic field asks for Courier New; the build must still succeed and must write
            // ARIAL16.FNT to the printer's FLASH0 folder.
            string template = new JObject(new JProperty("printStationId", _f.Station.Id), new JProperty("name", "Lot"), new JProperty("templates", new JArray(
                new JObject(new JProperty("name", "Front"), new JProperty("unitOfMeasure", "inches"), new JProperty("size", new JObject(new JProperty("width", 4), new JProperty("height", 0.8))),
                    new JProperty("objects", new JArray(
                        JObject.Parse("{objectType:'text', id:'title', position:{x:0.05, y:0.05}, font:'DejaVu Sans', size:8, defaultValue:'LOT', valueType:'Constant'}"),
                        JObject.Parse("{objectType:'text', id:'sku', position:{x:1, y:0.05}, font:'Courier New', size:4, defaultValue:'SKU000', valueType:'Dynamic', variableName:'Sku'}"))))))).ToString();
            var answer = _f.Call(station + "/templates", template);
            Assert.True(HttpStatusCode.OK == answer.Item1, answer.Item2);
            Assert.True(File.Exists(Path.Combine(_f.Folder, "printer", "FLASH0", "ARIAL16.FNT")), "fallback font not sent to the printer");

            int sent = _f.Received("D").Count;
            answer = _f.Call(station + "/variabledata", "{sequences:[{sequenceId:1, objectData:[{templateName:'Front', data:[{variableName:'Sku', value:'SKU042'}]}]}]}");
            Assert.True(HttpStatusCode.OK == answer.Item1, answer.Item2);
            // The value arrives as one D command with no quantity after ~.
            Assert.Equal(new[] { "DSKU042~" }, _f.Received("D").Skip(sent));
        }

        [Fact]
        public void AnUnknownStationBadJsonOrMissingDataGetTheServersErrorStatus()
        {
            string station = "/printStations/" + Uri.EscapeDataString(_f.Station.Id);
            // An unknown station id gives 500 with a not-found message, and truncated JSON gives
            // 500 with Invalid JSON data.
            var answer = _f.Call("/printStations/nosuch/templates", Template("nosuch"));
            Assert.Equal(HttpStatusCode.InternalServerError, answer.Item1);
            Assert.Contains("can't be found - id=nosuch", answer.Item2);

            answer = _f.Call(station + "/templates", "{printStationId:");
            Assert.Equal(HttpStatusCode.InternalServerError, answer.Item1);
            Assert.StartsWith("Invalid JSON data", answer.Item2);

            // After a failed template no variable data is taken for the station.
            answer = _f.Call(station + "/variabledata", "{sequences:[{sequenceId:1, objectData:[]}]}");
            Assert.Equal(HttpStatusCode.InternalServerError, answer.Item1);
            Assert.StartsWith("ERROR: Failed to generate message", answer.Item2);

            // A path without a station id answers 404.
            Assert.Equal(HttpStatusCode.NotFound, _f.Call("/printStations").Item1);
        }

        [Fact]
        public void ANewPortInTheSettingsRestartsTheServerOnIt()
        {
            // The old port is kept so that it can be checked as closed afterwards.
            int oldPort = Host.Settings.APIServerPort, newPort = ApiFixture.FreePort();
            _f.WhenShown<RESTApiServerSettingForm>(dialog =>
            {
                // Once the dialog appears, the new port is set and OK is clicked.
                ServerHostFixture.Field<NumericUpDown>(dialog, "portNumericUpDown").Value = newPort;
                ServerHostFixture.Field<Button>(dialog, "okButton").PerformClick();
            });
            _f.Press(_f.Form, "serverSettingsButton");
            // Waits until the setting holds the new port and a prompt mentions the restart.
            Assert.True(ServerHostFixture.WaitFor(() => Host.Settings.APIServerPort == newPort && _f.Prompts.Any(p => p.Contains("restart"))), "port not changed");
            // Requests throw AggregateException until the server listens on the new port, so those
            // count as not ready yet.
            Assert.True(ServerHostFixture.WaitFor(() => { try { return _f.Call("/print-stations").Item1 == HttpStatusCode.OK; } catch (AggregateException) { return false; } }));
            // The old port must no longer accept requests.
            Assert.Throws<AggregateException>(() => _f.Call("/print-stations", null, oldPort));
        }
    }
}
