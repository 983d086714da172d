/*
 * Runs one TCP print listener per configured port and hands each received print file to the print
 * stations bound to that port. UpdateTcpPrintServerList brings the listener set in line with a
 * port list, and AddTcpPrintServer and RemoveTcpPrintServer change it one port at a time; every
 * listener gets its file-received event hooked to server_TcpPrintFileReceived. That handler copies
 * the received file into a per-printer folder and queues the copy on the document manager. The
 * managers are static, so all instances share them.
 */
using NorleRio.PrintMonitor.Model;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;
using System;
using System.Collections.Generic;
using System.IO;

namespace NorleRio.PrintMonitor.Model
{
    class TcpPrintServerManager
    {
        private static PrintDocManager _docManager;
        private static PrinterManager _printerManager;
        private static PrintStationManager _printStationManager;
        private List<TcpPrintServer> _list = new List<TcpPrintServer>();

        /// <summary>
        /// Only the first instance that finds no printer manager stores the three managers; later
        /// constructions keep the existing ones, although SetDocManager can still replace the
        /// document manager.
        /// </summary>
        public TcpPrintServerManager(PrinterManager printerManager, PrintStationManager printStationManager, PrintDocManager docManager)
        {
            if (_printerManager == null)
            {
                _printerManager = printerManager;
                _printStationManager = printStationManager;
                _docManager = docManager;
            }
        }
        public void SetDocManager(PrintDocManager docManager)
        {
            _docManager = docManager;
        }

        private TcpPrintServer GetTcpPrintServer(int port)
        {
            foreach (TcpPrintServer item in _list)
            {
                if (item.TcpPort == port)
                {
                    return item;
                }
            }
            return null;
        }
        public void UpdateTcpPrintServerList(IList<int> portList)
        {
            // Walks backwards so that RemoveAt does not shift the indexes still to be visited.
            for (int i = _list.Count - 1; i >= 0; i--)
            {
                if (portList.IndexOf(_list[i].TcpPort) < 0)
                {
                    RemoveTcpPrintServer(i);
                }
            }
            TcpPrintServer server;
            foreach (int port in portList)
            {
                server = GetTcpPrintServer(port);
                if (server == null)
                {
                    server = new TcpPrintServer(port);
                    server.TcpPrintFileReceived += new EventHandler(server_TcpPrintFileReceived);
                    _list.Add(server);
                }
                // StartServer is called for ports that already had a listener as well as for new
                // ones.
                server.StartServer();
            }
        }
        public void AddTcpPrintServer(int port)
        {
            TcpPrintServer server = GetTcpPrintServer(port);
            if (server == null)
            {
                server = new TcpPrintServer(port);
                server.TcpPrintFileReceived += new EventHandler(server_TcpPrintFileReceived);
                _list.Add(server);
            }
            server.StartServer();
        }
        /// <summary>
        /// An index outside the list is ignored; otherwise the listener is stopped, unhooked and
        /// dropped.
        /// </summary>
        public void RemoveTcpPrintServer(int i)
        {
            if (i >= 0 && i < _list.Count)
            {
                TcpPrintServer server = _list[i];
                server.StopServer();
                server.TcpPrintFileReceived -= server_TcpPrintFileReceived;
                _list.RemoveAt(i);
            }
        }
        public void ClearAllServers()
        {
            foreach (TcpPrintServer server in _list)
            {
                server.TcpPrintFileReceived -= server_TcpPrintFileReceived;
                server.StopServer();
            }
            _list.Clear();
        }
        private void server_TcpPrintFileReceived(object sender, EventArgs e)
        {
            DataEventArgs dataEvent = e as DataEventArgs;

            // The event data is an object array whose slot 2 holds the port, slot 3 the received
            // file path and slot 4 its size.
            Object[] data = dataEvent.Data as Object[];
            int tcpPort = (int)data[2];
            String file = data[3] as String;
            long fileSize = (long)data[4];
            // Empty files, blank paths and files no longer on disk produce no print job.
            if (fileSize > 0 && !String.IsNullOrEmpty(file) && File.Exists(file))
            {
                List<PrintStationModel> prepareForTcpPrintControlList = new List<PrintStationModel>();
                // Collects every printer station whose TCP print port matches the port that
                // received the file.
                foreach (PrintStationModel station in _printStationManager.PrintStations)
                {
                    if (station.TcpPrintPort == tcpPort && station.IsPrinter)
                    {
                        prepareForTcpPrintControlList.Add(station);
                    }
                }

                foreach (PrintStationModel station in prepareForTcpPrintControlList)
                {
                    // Only the station's first printer decides the target folder.
                    PrinterModel printer = station.GetPrinter(0);
                    try
                    {
                        String tcpPrintFileFolder = Host.TcpPrintFolder + printer.SerialNo + "\\";
                        // For example, a received file ending in job.zpl for printer serial S1 is
                        // copied to TcpPrintFolder + "S1\job.zpl".
                        String tcpPrintFilePath = tcpPrintFileFolder + FileIOUtility.GetFileNameFromFullPath(file);
                        FileIOUtility.CreateFolder(tcpPrintFileFolder);
                        FileIOUtility.SafeCopyFile(file, tcpPrintFilePath);

                        if (station != null)
                        {
                            _docManager.AddItem_ZplFile(tcpPrintFilePath, station);
                        }
                    }
                    catch (Exception exp)
                    {
                        // A failure is logged and the loop moves on, so one station's error does
                        // not stop the file reaching the other stations.
                        Host.LogRunningStatus(String.Format("    Failed to prepare received file {0} for printer {1}\n{2}", 
                            FileIOUtility.GetFileNameFromFullPath(file), printer.SerialNo, exp.ToString()));                  
                    }
                }
            }
        }
    }
}
