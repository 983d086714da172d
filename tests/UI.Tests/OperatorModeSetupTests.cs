/*
 * Shows the operator-mode setup dialog with two modes, with tablet mode preselected. A driver
 * copies the combo box entries and the settings button text, then cancels. The entries must be the
 * modes' localized descriptions in the order given, and the button text must belong to the
 * preselected mode.
 */
using System.Linq;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using Xunit;

namespace NorleRio.Orion.UI.Tests
{
    [Collection("Orion UI")]
    public class OperatorModeSetupTests
    {
        private readonly UiFixture _ui;

        public OperatorModeSetupTests(UiFixture ui)
        {
            _ui = ui;
        }

        [Fact]
        public void ModesAreListedByTheirDescriptions()
        {
            string[] listed = null;
            string settingsText = null;
            // The driver is registered before the dialog opens because the fixture hands it the
            // next OperatorModeSetup shown. Values are copied into locals and asserted after Run
            // returns.
            _ui.WhenShown<OperatorModeSetup>(f =>
            {
                listed = UiFixture.Field<ComboBox>(f, "currentOperatorModeComboBox").Items.Cast<object>().Select(i => i.ToString()).ToArray();
                settingsText = UiFixture.Field<Button>(f, "settingsButton").Text;
                UiFixture.Field<Button>(f, "cancelButton").PerformClick();
            });
            // The modes MainForm.StartOperatorMode offers on a one-printer licence.
            _ui.Run(() =>
            {
                using (OperatorModeSetup setup = new OperatorModeSetup())
                {
                    setup.Initialize(new[] { OperatorModeEnum.TabletOperatorMode, OperatorModeEnum.ScanAndPrintMode }, OperatorModeEnum.TabletOperatorMode);
                    setup.ShowDialog(_ui.MainWindow);
                }
            });

            Assert.Equal(new[] { ThisUtilsText.Get("OPERATORMODE_DESC_TABLETOPERATORMODE"), ThisUtilsText.Get("OPERATORMODE_DESC_SCANANDPRINTMODE") }, listed);
            // An empty description would still equal an empty expected text, so each entry must
            // also be non-empty.
            Assert.All(listed, Assert.NotEmpty);
            Assert.Equal(ThisUtilsText.Get("OPERATORMODE_SETTINGTEXT_TABLETOPERATORMODE"), settingsText);
        }
    }
}
