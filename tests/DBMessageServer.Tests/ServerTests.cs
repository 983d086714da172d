using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace NorleRio.Orion.UIDbMessageServer.Tests
{
    [Collection("DB server")]
    public class ServerTests
    {
        private readonly DbServerFixture _fx;

        public ServerTests(DbServerFixture fx)
        {
            _fx = fx;
        }

        [Fact]
        public void PrinterRequestGetsTheRowsMessage()
        {
            DBServerForm form = _fx.OpenServerForm();
            try
            {
                _fx.Run(() => DbServerFixture.Field<Button>(form, "startServerButton").PerformClick());
                string reply = _fx.PrinterCommands("READ_REMOTE_MESSAGE 1 1001")[0];
                Assert.True(reply.EndsWith(" sent"), reply + " | " + string.Join(";", _fx.Prompts));
            }
            finally
            {
                _fx.Run(() => { DbServerFixture.Field<Button>(form, "stopServerButton").PerformClick(); form.Close(); });
            }
        }
    }
}
