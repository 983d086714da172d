/*
 * Borderless child form that only builds its designer layout of labelled fields.
 */
using System.Windows.Forms;

namespace NorleRio.Orion.UI {
    public partial class DataSourceVoicePickCodeGeneratorChildForm : Form {
        public DataSourceVoicePickCodeGeneratorChildForm() {
            InitializeComponent();
        }
    }
}
