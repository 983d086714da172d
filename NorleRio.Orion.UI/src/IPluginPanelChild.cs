/*
 * Contract for a child panel that attaches its controls to a host's control collection and later
 * detaches them.
 */
using System.Xml.Serialization;
using System.Windows.Forms;
using NorleRio.Orion.Model;


namespace NorleRio.Orion.UI
{
    public interface IPluginPanelChild
    {
		#region Public Methods (2) 

        // 插入子窗口的对象
        // args: 扩展参数
        void PlugIn(Control.ControlCollection controls, params object[] args);


        // 释放子窗口的对象
        void UnPlugIn();


		#endregion Public Methods 
    }
}
