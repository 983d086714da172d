using System.Windows.Forms;
using NorleRio.Orion.Model;

namespace NorleRio.Orion.UI
{
    public partial class MessageViewChildForm : Form, IPluginPanelChild, IZoomView
    {
    }
}
