/*
 * Enums for embedding constants and GS1-128 barcode variants, and contracts for data editor and
 * selector dialogs and for a listener logging TCP requests, FTP requests and print
 * acknowledgements.
 */
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;
using System.Windows.Forms;

namespace NorleRio.Orion.Model
{
    public enum EmbedConstantEnum
    {
        NoEmbed = 0,
        DigitsOnly = 1,
        PrintableASCII = 3,
        All = 255
    }

    public enum GS1128BarcodeTypeEnum
    {
        Standard = 0,
        PIATS = 1,
        ConsSmalls = 2,
        UCC128 = 3
    }

    public interface IDataEditorUI : System.IDisposable
    {
        void SetData(object data);

        object GetData();

        /// <summary>
        /// params lets callers pass any number of extra arguments, or none, which arrive as an
        /// array.
        /// </summary>
        bool AddDataUI(IWin32Window parent, params object[] args);

        bool EditDataUI(IWin32Window parent, params object[] args);
    }

    public interface IDataSelectorUI : System.IDisposable
    {
        void SetData(object args);

        object GetData();

        bool SelectDataUI(IWin32Window parent, params object[] args);
    }

    public interface ICommunicationLogListener
    {
        void LogTcpRequesting(TcpRequest tcpRequest, string uiMessage);

        void LogTcpRequestCompleted(TcpRequest request, string uiMessage);

        void LogFtpRequesting(object request, object response, string uiMessage);

        /// <summary>
        /// Gets the FTP result alongside the request and response, which are typed only as object.
        /// </summary>
        void LogFtpRequestCompleted(TcpFtpCommandResultEnum result, object request, object response, string uiMessage);

        void LogPrintAck(TcpRequest request, string uiMessage);

        void Close();
    }
}
