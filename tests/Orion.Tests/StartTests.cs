using System;
using System.Linq;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using Xunit;

namespace NorleRio.Orion.Tests
{
    [Collection("Orion")]
    public class StartTests
    {
        private readonly MainFormFixture _orion;

        public StartTests(MainFormFixture orion)
        {
            _orion = orion;
            _orion.Reset();
        }

        [Fact]
        public void Start_ReadsTheCommandLineAndOpensTheMainWindowInTheTrialState()
        {
            Assert.True(Host.RunningStatusLogEnabled);
            Assert.Equal(OperatorModeEnum.PrintNodesMonitorMode, Host.CommandLineStartOperatorMode);
            Assert.True(Host.CommandLineStartAutoDataServer);
            Assert.False(Host.CommandLineStartDBMessageServer);
            Assert.True(_orion.WizardShown);
            // /Server:ADServer starts the auto data server behind its feature licence, which the stand-in refuses.
            Assert.Contains(_orion.StartPrompts, p => p.Contains("Auto data server"));
            Assert.Throws<Exception>(() => Host.CheckTrialLicenseMode());
        }
    }
}
