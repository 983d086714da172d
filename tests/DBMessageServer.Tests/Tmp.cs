using System;
using System.IO;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using Xunit;
namespace NorleRio.Orion.UIDbMessageServer.Tests
{
    [Collection("DB server")]
    public class TmpTests
    {
        private readonly DbServerFixture _fx;
        public TmpTests(DbServerFixture fx) { _fx = fx; }
        [Fact]
        public void Dbg()
        {
            DatabaseServer server = new DatabaseServer();
            server.Initialize(_fx.Setting, Path.GetTempPath());
            PropertyList props = new PropertyList(); PropertyList db = null; var blobs = new System.Collections.Generic.List<string>();
            MessageModel m = server.GetMessageObjectForDataId("1001", null, props, ref db, ref blobs);
            string s = db.SaveXml() + " Q=" + _fx.Setting.QtyColumn + " rm=" + m.PrintersData[0].RepeatMode + m.PrintersData[0].RepeatQuantity;
            string f = Path.Combine(Path.GetTempPath(), "dbg.orion");
            m.SaveMessage(f, true, false, props);
            s += " afterSave=" + m.PrintersData[0].RepeatMode;
            MessageModel m2 = new MessageModel(); m2.OpenMessage(f);
            s += " reopened=" + m2.PrintersData[0].RepeatMode + m2.PrintersData[0].RepeatQuantity;
            File.WriteAllText("/tmp/dbg.txt", s);
        }
    }
}
