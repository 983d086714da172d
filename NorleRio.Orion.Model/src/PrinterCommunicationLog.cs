/*
 * Writes printer TCP and FTP traffic to rolling log files as one of the communication log
 * listeners. Each TCP event first goes through CommandDataLogFilter, which, at the KeyCommandsOnly
 * level, holds back repeats of listed commands and remembers each command's last response and when
 * it was stored. Events that pass are formatted with a timestamp and a direction arrow and written
 * straight to the file through the one-argument FileLog.LogData. FTP events log only their UI
 * message and, at KeyCommandsOnly, skip preview image transfers unless the result forces logging.
 * The level is static, so it applies to every instance at once.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion.Model {
    public class PrinterCommunicationLog : BufferedFileLog, ICommunicationLogListener {
        /// <summary>
        /// Static and shared by all instances: NoLog stops TCP and FTP logging, KeyCommandsOnly
        /// turns the filters on, and any other value logs every event.
        /// </summary>
        private static CommunicationLogEnum _logCommunication = CommunicationLogEnum.NoLog;
        public static CommunicationLogEnum LogCommunication {
            get {
                return _logCommunication;
            }
            set {
                _logCommunication = value;
            }
        }

        public PrinterCommunicationLog(PrinterModel printer, string fileNameMacro) :
            base(fileNameMacro, 1048576, 50) {
            SetPrinter(printer);
            _commandDataLogFilter = new CommandDataLogFilter();
        }

        protected PrinterModel _printer = null;

        public void SetPrinter(PrinterModel printer) {
            _printer = printer;
        }

        /// <summary>
        /// Per-instance state that decides which TCP events are written at the KeyCommandsOnly
        /// level. A command is matched by its position in one of two static arrays, and the same
        /// position in the matching list holds the last stored response and when it was stored.
        /// </summary>
        private class CommandDataLogFilter {

            /// <summary>
            /// Pairs a command's last stored response bytes with the time they were stored.
            /// </summary>
            private class CommandOutputData {
                private TcpCommandEnum _tcpCommand;
                private byte[] _outputData;
                private DateTime _logTime;

                /// <summary>
                /// True for the same reference (both null included), false if only one is null,
                /// otherwise compares the lengths and then each byte.
                /// </summary>
                private static bool CompareByteArray(byte[] b1, byte[] b2) {
                    if (b1 == b2) return true;
                    if (b1 == null || b2 == null) return false;
                    if (b1.Length != b2.Length) return false;
                    for (int i = 0; i < b1.Length; ++i) {
                        if (b1[i] != b2[i]) return false;
                    }
                    return true;
                }

                public CommandOutputData(TcpCommandEnum tcpCommand) {
                    _tcpCommand = tcpCommand;
                    _outputData = null;
                    // MinValue makes the first NeedLog() true, since the gap to the current time
                    // is far over 150 seconds.
                    _logTime = DateTime.MinValue;
                }

                public byte[] OutputData {
                    get {
                        return _outputData;
                    }
                    // Any assignment, null included, restarts the 150-second window.
                    set {
                        _outputData = value;
                        _logTime = DateTime.Now;
                    }
                }

                public CommandOutputData(TcpCommandEnum tcpCommand, byte[] outputData) {
                    _tcpCommand = tcpCommand;
                    _outputData = outputData;
                    _logTime = DateTime.Now;
                }

                /// <summary>
                /// True once more than 150 seconds have passed since the output was last set, for
                /// example 151 seconds after a stored response.
                /// </summary>
                public bool NeedLog() {
                    //output need to be logged every 150 seconds
                    return (DateTime.Now - _logTime).TotalSeconds > 150;
                }

                /// <summary>
                /// Also true when the new response differs from the stored one, so changed values
                /// are logged at once.
                /// </summary>
                public bool NeedLog(byte[] outputData) {
                    return NeedLog() || !CompareByteArray(_outputData, outputData);
                }
            }

            /// <summary>
            /// Commands whose responses are logged at most once per 150 seconds, whatever they
            /// contain.
            /// </summary>
            private static TcpCommandEnum[] _commandsToFilter = {
                TcpCommandEnum.QueryInformation,
                TcpCommandEnum.QueryStatus,
                TcpCommandEnum.CleanNozzle,
                TcpCommandEnum.ReadErrorCounter,
                TcpCommandEnum.MarkHalftoneError
            };

            private List<CommandOutputData> _filteredCommandOutputDataList = null;
            


            /// <summary>
            /// Commands whose responses are logged when the content changes or when 150 seconds
            /// have passed.
            /// </summary>
            private static TcpCommandEnum[] _commandsToCheck = {
                TcpCommandEnum.ReadUsageCounter,
                TcpCommandEnum.QueryInkPoint,
                TcpCommandEnum.QuerySensitivity,
                TcpCommandEnum.QueryInkSystemDate,
                TcpCommandEnum.ReadInkLevel2,
                TcpCommandEnum.ReadIdInformation,
                TcpCommandEnum.ReadRipVersion,
                TcpCommandEnum.ReadEngineLog,
                TcpCommandEnum.ReadInkValue,
                TcpCommandEnum.ReadNozzleFireEvery5MinuteValueData,
                TcpCommandEnum.ReadHeaterRunningTime
            };

            private List<CommandOutputData> _checkedCommandOutputDataList = null;

            /// <summary>
            /// Builds one entry per command in the same order as its array, so an index from
            /// Array.IndexOf on an array also indexes the matching list.
            /// </summary>
            public CommandDataLogFilter() {
                _filteredCommandOutputDataList = new List<CommandOutputData>();
                for (int i = 0; i < _commandsToFilter.Length; ++i) {
                    _filteredCommandOutputDataList.Add(new CommandOutputData(_commandsToFilter[i]));
                }

                _checkedCommandOutputDataList = new List<CommandOutputData>();
                for (int i = 0; i < _commandsToCheck.Length; ++i) {
                    _checkedCommandOutputDataList.Add(new CommandOutputData(_commandsToCheck[i]));
                }
            }

            /// <summary>
            /// Only the checked list is cleared; after this, the next request for a checked command
            /// is logged and its next response counts as changed.
            /// </summary>
            public void Reset() {
                //call on every new communication to printer
                foreach (CommandOutputData cod in _checkedCommandOutputDataList) {
                    cod.OutputData = null;
                }
            }

            /// <summary>
            /// Returns whether the event is written; outputInputAgain tells the caller to also
            /// write the request input when a response is logged after a response for that command
            /// was already stored.
            /// </summary>
            public bool NeedToLogRequest(TcpRequest request, bool toPrinter, out bool outputInputAgain) {
                outputInputAgain = false;
                //check level
                if (_logCommunication == CommunicationLogEnum.NoLog) {
                    return false;
                }

                //for level 3, need then to check filter
                if (_logCommunication == CommunicationLogEnum.KeyCommandsOnly) {
                    int i = -1;

                    i = Array.IndexOf<TcpCommandEnum>(_commandsToFilter, request.Command);
                    if (i >= 0) {
                        //for need-to-filter command array, only the first is printed
                        if (toPrinter) {
                            // A request is logged only while no response is stored; after that,
                            // outgoing requests for this command are skipped.
                            if (_filteredCommandOutputDataList[i].OutputData == null) return true;
                            else return false;
                        } else {
                            if (!_filteredCommandOutputDataList[i].NeedLog()) {
                                return false;
                            } else {
                                if (_filteredCommandOutputDataList[i].OutputData != null) {
                                    // A stored response means the check above has been skipping
                                    // requests for this command, so the caller writes the input
                                    // again next to this response.
                                    outputInputAgain = true;
                                }
                                if (!toPrinter) {
                                    // Storing the response restarts the timer, so a QueryStatus
                                    // reply logged now holds back further replies for the next 150
                                    // seconds.
                                    _filteredCommandOutputDataList[i].OutputData = request.Output;
                                }
                                return true;
                            }
                        }
                    }

                    // Reached only for commands not in the filter list; when an event is logged
                    // here, control falls through to the final return true.
                    i = Array.IndexOf<TcpCommandEnum>(_commandsToCheck, request.Command);
                    if (i >= 0) {
                        if (toPrinter) {
                            if (_checkedCommandOutputDataList[i].OutputData == null) return true;
                            else return false;
                        } else {
                            // An unchanged response within 150 seconds is skipped; a differing
                            // byte or an elapsed window logs it.
                            if (!_checkedCommandOutputDataList[i].NeedLog(request.Output)) {
                                return false;
                            } else {
                                if (_checkedCommandOutputDataList[i].OutputData != null) {
                                    outputInputAgain = true;
                                }
                                if (!toPrinter) {
                                    _checkedCommandOutputDataList[i].OutputData = request.Output;
                                }
                            }
                        }
                    }
                }

                // Commands in neither array, and every command at levels other than NoLog and
                // KeyCommandsOnly, are always logged.
                return true;
            }
        }
        /// <summary>
        /// Created in the constructor; its stored responses last as long as this log.
        /// </summary>
        private CommandDataLogFilter _commandDataLogFilter = null;

        /// <summary>
        /// Builds one block per event in this order: UI message (requests only), input written
        /// again, data line with arrow and elapsed time, UI message (responses only), then a blank
        /// line after responses.
        /// </summary>
        private void AddTcpRequestLogToFileStream(TcpRequest request, string uiMessage, bool toPrinter) {
            bool needToLogRequestOutput = false;
            // Nothing is written when the filter rejects the event.
            if (!_commandDataLogFilter.NeedToLogRequest(request, toPrinter, out needToLogRequestOutput)) return;
            
            string logHeader = DateTime.Now.ToString("[MM/dd HH:mm:ss TCP] ");
            StringBuilder log = new StringBuilder();
            if (toPrinter && uiMessage != null && uiMessage.Length > 0) {
                log.Append(logHeader);
                log.Append("    ");
                log.Append(uiMessage);
                log.Append("\r\n");
            }
            if (needToLogRequestOutput) {
                log.Append(logHeader);
                log.Append(">>  ");
                StringBuilder sb = new StringBuilder();
                // Bytes are decoded as UTF-8, and CR and LF become visible markers so each data
                // record stays on one log line; "OK\r\n" becomes "OK<CR><LF>".
                sb.Append(ASCIIEncoding.UTF8.GetString(request.Input));
                sb.Replace("\n", "<LF>");
                sb.Replace("\r", "<CR>");
                log.Append(sb.ToString());
                log.Append("\r\n");
            }

            // Requests log their input bytes and responses their output bytes; null or empty data
            // adds no data line.
            byte[] data = toPrinter ? request.Input : request.Output;
            if (data != null && data.Length > 0) {
                log.Append(logHeader);
                log.Append(toPrinter ? ">>  " : "<<  ");
                StringBuilder sb = new StringBuilder();
                sb.Append(ASCIIEncoding.UTF8.GetString(data));
                sb.Replace("\n", "<LF>");
                sb.Replace("\r", "<CR>");
                log.Append(sb.ToString());
                if (!toPrinter && request.TickCount > 0) {
                    // TickCount is divided by TimeSpan.TicksPerMillisecond (10000), so 123456
                    // ticks prints as " (12.346 ms)".
                    log.Append(" (" + (request.TickCount * 1.0 / TimeSpan.TicksPerMillisecond).ToString("0.0##") + " ms)");
                }
                log.Append("\r\n");
            }
            if (!toPrinter && uiMessage != null && uiMessage.Length > 0) {
                log.Append(logHeader);
                log.Append("    ");
                log.Append(uiMessage);
                log.Append("\r\n");
            }
            if (!toPrinter) log.Append("\r\n");

            // This one-argument call goes to FileLog.LogData, so TCP entries skip the
            // BufferedFileLog list and reach the file at once.
            LogData(log.ToString());
        }

        /// <summary>
        /// Static list built on first use, holding the preview image file names for indexes 0 and
        /// 1.
        /// </summary>
        private static IList<string> _filterFtpMessageFlags = null;

        private void AddFtpRequestLogToFileStream(object requestObject, object responseObject, string uiMessage,
            bool toPrinter, bool forceLog) {
            if (_filterFtpMessageFlags == null) {
                _filterFtpMessageFlags = new List<string>();
                _filterFtpMessageFlags.Add(String.Format(NorleRio.Orion.Communication.TcpProtocolBase.PREVIEW_IMAGE_FILE, 0));
                _filterFtpMessageFlags.Add(String.Format(NorleRio.Orion.Communication.TcpProtocolBase.PREVIEW_IMAGE_FILE, 1));
            }
            
            //check level
            if (_logCommunication == CommunicationLogEnum.NoLog) {
                return;
            }

            //for level 3, need then to check filter
            if (_logCommunication == CommunicationLogEnum.KeyCommandsOnly && !forceLog) {
                foreach (string s in _filterFtpMessageFlags) {
                    // At KeyCommandsOnly, an unforced event is skipped when its message names a
                    // preview image and it carries a response object; this test runs for requests
                    // and completions alike.
                    if (uiMessage != null && uiMessage.Contains(s) && responseObject != null) return;
                }
            }

            string logHeader = DateTime.Now.ToString("[MM/dd HH:mm:ss") + " FTP] ";
            StringBuilder log = new StringBuilder();
            // Only the UI message is written, not the request or response objects; with no
            // message, a request writes nothing and a completion writes just a blank line.
            if (uiMessage != null && uiMessage.Length > 0) {
                log.Append(logHeader + "    ");
                log.Append(uiMessage);
                log.Append("\r\n");
            }

            if (!toPrinter) log.Append("\r\n");

            LogData(log.ToString());
        }

        #region ICommunicationLogListener Members

        public void LogTcpRequesting(TcpRequest tcpRequest, string uiMessage) {
            AddTcpRequestLogToFileStream(tcpRequest, uiMessage, true);
        }

        public void LogTcpRequestCompleted(TcpRequest tcpRequest, string uiMessage) {
            AddTcpRequestLogToFileStream(tcpRequest, uiMessage, false);
        }

        public void LogFtpRequesting(object request, object response, string uiMessage) {
            AddFtpRequestLogToFileStream(request, response, uiMessage, true, false);
        }

        public void LogFtpRequestCompleted(TcpFtpCommandResultEnum result, object request, object response, string uiMessage) {
            bool forceLog = true;
            // Results from success through noNeedToRun, by enum order, count as normal and stay
            // subject to the preview filter; any other result is forced into the log.
            if (result >= TcpFtpCommandResultEnum.success && result <= TcpFtpCommandResultEnum.noNeedToRun) {
                //normal successful, no need to print
                forceLog = false;
            }

            AddFtpRequestLogToFileStream(request, response, uiMessage, false, forceLog);
        }

        #endregion

        #region ICommunicationLogListener Members


        /// <summary>
        /// Print acknowledgements are logged as responses from the printer, using the same filter
        /// and formatting as completed TCP requests.
        /// </summary>
        public void LogPrintAck(TcpRequest request, string uiMessage) {
            AddTcpRequestLogToFileStream(request, uiMessage, false);
        }

        #endregion
    }
}
