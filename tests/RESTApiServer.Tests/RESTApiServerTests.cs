using System;
using System.Drawing;
using System.Drawing.Imaging;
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
    /// The host with the printer stand-in (127.0.0.42) in the station "Line CP2401042", and the REST API server form
    /// started on a free local port.
    /// </summary>
    public class ApiFixture : ServerHostFixture
    {
        public RESTApiServerForm Form { get; private set; }

        public ApiFixture() : base("127.0.0.42", 4042, "CP2401042")
        {
            Form = Show<RESTApiServerForm>();
            Run(() => Field<Button>(Form, "startServerButton").PerformClick());
        }

        protected override void Prepare()
        {
            Host.Settings.APIServerPort = FreePort();
        }

        /// <summary>
        /// A printer font for the variable texts (dynamic texts take the printer's own fonts; the installation's
        /// Fonts folder holds none): "Arial,Regular", 16 dots, capitals and digits drawn by GDI+.
        /// </summary>
        protected override void Install(string root)
        {
            string fonts = Path.Combine(root, "Fonts");
            Directory.CreateDirectory(Path.Combine(fonts, "Native"));
            File.WriteAllText(Path.Combine(fonts, FontManager.SETTING_FILE), "<setting><section id=\"Native\"><prop name=\"folder\" value=\"Native\" />" +
                "<prop name=\"file\" value=\"*.FNT\" /></section><section id=\"TrueType\"><prop name=\"folder\" value=\"TrueType\" /><prop name=\"file\" value=\"*.ttf|*.ttc\" /></section></setting>");
            NativeFont font = new NativeFont();
            font.Initialize(null, 1, null);
            font.SetFontFaceName("Arial,Regular");
            using (Font gdiFont = new Font(FontFamily.GenericMonospace, 13, GraphicsUnit.Pixel))
                foreach (char ch in "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ")
                    using (Bitmap rgb = new Bitmap(10, 16, PixelFormat.Format24bppRgb))
                    {
                        using (Graphics g = Graphics.FromImage(rgb))
                        {
                            g.Clear(Color.White);
                            g.DrawString(ch.ToString(), gdiFont, Brushes.Black, -1, 0);
                        }
                        using (Bitmap mono = MonoBitmapDotMatrixHelper.ConvertGrayscaleBitmapToBitmap1bpp(rgb, 128))
                        {
                            int w, h;
                            byte[] bits = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(mono, out w, out h, -1);
                            font.GetCharacterDotMatrixList(0).Add(new CharacterDotMatrix { Character = ch, Width = 10, Height = 16, Advance = 10,
                                DotMatrix = MonoBitmapDotMatrixHelper.GetDotMatrixFromBitmapBits(bits, w, h, new Rectangle(0, 0, 10, 16)) });
                        }
                    }
            font.SaveNativeFontToFile(Path.Combine(fonts, "Native", "ARIAL16.FNT"), 0);
        }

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
            using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(120) })
            {
                string url = "http://127.0.0.1:" + (port > 0 ? port : Host.Settings.APIServerPort) + "/bartender" + path;
                HttpResponseMessage response = body == null ? client.GetAsync(url).Result
                    : client.PostAsync(url, new StringContent(body, Encoding.UTF8, "application/json")).Result;
                string text = response.Content.ReadAsStringAsync().Result;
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

        private string Template(string stationId)
        {
            return new JObject(new JProperty("printStationId", stationId), new JProperty("name", "Batch"), new JProperty("templates", new JArray(
                new JObject(new JProperty("name", "Front"), new JProperty("unitOfMeasure", "inches"), new JProperty("size", new JObject(new JProperty("width", 4), new JProperty("height", 0.8))),
                    new JProperty("objects", new JArray(
                        JObject.Parse("{objectType:'text', id:'title', position:{x:0.05, y:0.05}, font:'DejaVu Sans,Book', size:8, defaultValue:'LOT', valueType:'Constant'}"),
                        JObject.Parse("{objectType:'text', id:'code', position:{x:1, y:0.05}, font:'Arial,Regular', size:4, defaultValue:'A0000', valueType:'Dynamic', variableName:'Code'}"))))))).ToString();
        }

        [Fact]
        public void PrintStationsListsTheStationsWithTheirSurfacesAndPrinters()
        {
            var answer = _f.Call("/print-stations");
            Assert.Equal(HttpStatusCode.OK, answer.Item1);
            JObject station = (JObject)JObject.Parse(answer.Item2)["printStations"].Single(s => (string)s["id"] == _f.Station.Id);
            Assert.Equal("Line CP2401042", (string)station["name"]);
            Assert.Equal("Front", (string)station["surfaces"][0]["name"]);
            Assert.Equal(10.16, (double)station["surfaces"][0]["size"]["width"], 2);
            Assert.Equal("CP2401042", (string)station["surfaces"][0]["controllers"][0]["id"]);
        }

        [Fact]
        public void ATemplateIsBuiltOnThePrinterAndItsVariableDataIsSentInSequenceOrder()
        {
            var answer = _f.Call("/printStations/" + Uri.EscapeDataString(_f.Station.Id) + "/templates", Template(_f.Station.Id));
            Assert.True(HttpStatusCode.OK == answer.Item1, answer.Item2);
            Assert.StartsWith("Batch_", _f.StandIn.Printers[0].LastBuiltMessage);

            int sent = _f.Received("D").Count;
            answer = _f.Call("/printStations/" + Uri.EscapeDataString(_f.Station.Id) + "/variabledata",
                "{sequences:[{sequenceId:2, printQty:3, objectData:[{templateName:'front', data:[{variableName:'code', value:'B2'}]}]}," +
                "{sequenceId:1, objectData:[{templateName:'Front', data:[{variableName:'Code', value:'A1'}]}]}]}");
            Assert.True(HttpStatusCode.OK == answer.Item1, answer.Item2 + _f.Run(() => ServerHostFixture.Field<RichTextBox>(_f.Form, "serverLogRichTextBox").Text));
            Assert.Equal(3, (int)JObject.Parse(answer.Item2)["sequenceId"]);
            Assert.Equal(new[] { "DA1~", "DB2~3" }, _f.Received("D").Skip(sent));
        }

        [Fact]
        public void AnUnknownStationBadJsonOrMissingDataGetTheServersErrorStatus()
        {
            string station = "/printStations/" + Uri.EscapeDataString(_f.Station.Id);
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

            Assert.Equal(HttpStatusCode.NotFound, _f.Call("/printStations").Item1);
        }

        [Fact]
        public void ANewPortInTheSettingsRestartsTheServerOnIt()
        {
            int oldPort = Host.Settings.APIServerPort, newPort = ApiFixture.FreePort();
            _f.WhenShown<RESTApiServerSettingForm>(dialog =>
            {
                ServerHostFixture.Field<NumericUpDown>(dialog, "portNumericUpDown").Value = newPort;
                ServerHostFixture.Field<Button>(dialog, "okButton").PerformClick();
            });
            _f.Press(_f.Form, "serverSettingsButton");
            Assert.True(ServerHostFixture.WaitFor(() => Host.Settings.APIServerPort == newPort && _f.Prompts.Any(p => p.Contains("restart"))), "port not changed");
            Assert.True(ServerHostFixture.WaitFor(() => { try { return _f.Call("/print-stations").Item1 == HttpStatusCode.OK; } catch (AggregateException) { return false; } }));
            Assert.Throws<AggregateException>(() => _f.Call("/print-stations", null, oldPort));
        }
    }
}
