/*
 * Checks how a TCP connection chooses its protocol object from the product id, how that protocol
 * answers feature queries by software version, and how it parses printer replies. Every test gets
 * its protocol through ProtocolFor, which initializes a TcpConnection on the loopback address with
 * only a Version property and reads back its Protocol.
 */
using System;
using System.Text;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;
using Xunit;

namespace NorleRio.Orion.Communication.Tests
{
    public class ProtocolTests
    {
        /// <summary>
        /// The protocol is read only after Initialize, so the product id and the Version property
        /// given here are what it is chosen and set up from.
        /// </summary>
        private static ITcpProtocol ProtocolFor(string productId, string version)
        {
            PropertyList properties = new PropertyList();
            properties.SetProperty("Version", version);
            TcpConnection connection = new TcpConnection();
            connection.Initialize("Printer", productId, "127.0.0.1", 4000, properties);
            return connection.Protocol;
        }

        [Fact]
        public void TheProductIdChoosesTheCommandSet()
        {
            // The lowercase id is expected to yield the same set as "CoPilot".
            Assert.IsType<TcpProtocolCoPilot>(ProtocolFor("copilot", "2.2.70"));
            Assert.Equal("TcpProtocolCoPilotDOD", ProtocolFor("CoPilotDOD", "1.0.0").GetType().Name);
            Assert.Equal("TcpProtocolSoloPilot", ProtocolFor("SoloPilot", "1.0.0").GetType().Name);
            // The CIJ set is matched on the end of the id.
            Assert.IsType<TcpProtocolCIJ>(ProtocolFor("SmartCIJ", "10.1.7.13"));
            // Assert.Throws needs the exact Exception type, so a derived exception type would fail
            // this check.
            Assert.Throws<Exception>(() => ProtocolFor("Unknown", "1.0.0"));
        }

        [Fact]
        public void FeaturesFollowTheSoftwareVersionUnderTheCallersNames()
        {
            ITcpProtocol older = ProtocolFor("CoPilot", "2.2.8");
            ITcpProtocol newer = ProtocolFor("CoPilot", "3.2.9");
            // With the major number ignored, 2.2.8 and 3.2.9 differ only in their last part, and
            // the test expects only the newer one to build messages by name.
            Assert.False(older.IsFeatureSupported(PrinterFeatureEnum.Build_message_with_name, false));
            // The major number is not compared.
            Assert.True(newer.IsFeatureSupported(PrinterFeatureEnum.Build_message_with_name, false));
            // With the second argument true, even the older version reports this option.
            Assert.True(older.IsFeatureSupported(PrinterFeatureEnum.RepeatNoBlockedOption, true));
        }

        [Fact]
        public void AReplyWithoutAckOrInAnUnknownFormIsRejected()
        {
            ITcpProtocol protocol = ProtocolFor("CoPilot", "2.2.70");
            TcpFtpCommandResultEnum result;
            string[] results;

            TcpRequest noAck = new TcpRequest(TcpCommandEnum.ReadProductionCounter, null, null, Encoding.UTF8.GetBytes("PRODUCTION_COUNTER=3\n"));
            // A reply without the ACK prefix makes parsing throw instead of setting a result.
            Assert.Throws<Exception>(() => protocol.ParseCommandOutput(TcpCommandEnum.ReadProductionCounter, noAck, out result, out results));

            // ACK-Busy has the prefix but no known form, so parsing returns normally with an
            // Unknown result.
            TcpRequest unknown = new TcpRequest(TcpCommandEnum.ReadProductionCounter, null, null, Encoding.UTF8.GetBytes("ACK-Busy\n"));
            protocol.ParseCommandOutput(TcpCommandEnum.ReadProductionCounter, unknown, out result, out results);
            Assert.Equal(TcpFtpCommandResultEnum.Unknown, result);
            // The Unknown result turns into an exception whose message carries the text after the
            // prefix, here Busy.
            Exception error = Assert.Throws<Exception>(() => protocol.GenerateCommandOutputUIMessage(TcpCommandEnum.ReadProductionCounter, result, results));
            Assert.Contains("Busy", error.Message);
        }
    }
}
