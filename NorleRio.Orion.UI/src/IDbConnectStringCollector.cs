/*
 * Contract for a form that collects data-source settings, loads and returns a DataSourceModel,
 * validates its input and signals changes.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using NorleRio.Orion.Model;


namespace NorleRio.Orion.UI
{
    public interface IDbConnectStringCollector
    {
		#region Public Methods (5) 

        DBMSTypeEnum GetDBMSType();
        DataSourceModel GetData();
        bool SetData(DataSourceModel dataSource);
        bool GetUIData(bool prompt);
        event EventHandler DataChangedEventHandler;

		#endregion Public Methods 
    }
}
