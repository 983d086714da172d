/*
 * Tracks a printer's message counters, production counter and lifetime counter during an
 * operator-mode session, and saves snapshots to an XML file chosen by printer serial number and
 * message name. InitializeSession binds a printer, flushing any previous session first, and clears
 * state. GetActiveCountersJobList queues one job per head, and their completions fill
 * _counterInfoList. GetCounterInfoJobList then reads each listed counter and, optionally, the
 * lifetime counter. Completion handlers run on the owner form's UI thread; when the job recorded
 * as last finishes, the production counter is read and a save is attempted, appending a ".Start"
 * and a running section for a new session or updating the running section afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using static NorleRio.Orion.Model.PrinterConnectionModel;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIOperatorTablet
{
    internal class OpModeCounterInfoModel
    {
        /// <summary>
        /// Public and mutable; when a loaded file has more sections than this, the oldest are
        /// removed before new ones are appended, so a save can leave up to two more than the limit
        /// (103 loaded becomes 100, then a new session adds 2, giving 102).
        /// </summary>
        public static int MAX_RECORD_COUNT = 100;
        private Form _ownerForm = null;
        private PrinterModel _printer = null;
        private PropertyList _printerInfo = null;
        /// <summary>
        /// -1 means nothing has been saved for this session yet; the first save assigns a Ticks
        /// value, which then identifies the running section in the file.
        /// </summary>
        private long _sessionId = 0;
        private string _serialNo = null;
        private string _messageName = string.Empty;
        private int _printheadCount = 1;
        private List<CounterInfo> _counterInfoList = new List<CounterInfo>();
        /// <summary>
        /// -1 means not read yet, and long.MinValue means the read failed; only non-negative values
        /// are compared or written.
        /// </summary>
        private long _lifetimeCounter = -1;
        /// <summary>
        /// Stays -1 until the last counter job of a cycle completes; while negative,
        /// IsCounterDataReady blocks every save.
        /// </summary>
        private int _productionCounter = -1;
        private DateTime _lastGetCounterDateTime = DateTime.MinValue;
        private int _lastGetActiveCountersJobId = -1;
        /// <summary>
        /// Id of the final job in the latest GetCounterInfoJobList batch; the completion handler
        /// compares against it to close the read cycle.
        /// </summary>
        private int _lastGetCounterInfoJobId = -1;
        private DateTime _lastSaveDateTime = DateTime.MinValue;

        /// <summary>
        /// The model starts unbound; nothing is queued or saved until InitializeSession supplies a
        /// printer.
        /// </summary>
        public OpModeCounterInfoModel(Form ownerForm, PropertyList printerInfo)
        {
            _ownerForm = ownerForm;
            _printerInfo = printerInfo;

            _printer = null;
            _serialNo = string.Empty;
            _printheadCount = 1;
            _messageName = string.Empty;

            Reset();
        }

        /// <summary>
        /// Saving before the fields are overwritten writes the old session under the old serial
        /// number and message name. The new message name is read once here, so later saves stay
        /// keyed to it until the next call. Passing null unbinds the model.
        /// </summary>
        public void InitializeSession(PrinterModel printer)
        {
            if (_printer != null)
            {
                // save data of the active session first
                SaveCounterInfo();
            }

            _printer = printer;
            if (printer != null)
            {
                _serialNo = _printer.SerialNo;
                _printheadCount = _printer.Heads;
                _messageName = _printerInfo.GetProperty("PrintingMessage", string.Empty);
            }
            else
            {
                _serialNo = string.Empty;
                _printheadCount = 1;
                _messageName = string.Empty;
            }

            // Clearing _sessionId here makes the next save start a new session with a fresh id
            // instead of extending the previous one.
            Reset();
        }

        /// <summary>
        /// Clears read results and session tracking only; the bound printer, serial number, head
        /// count and message name are kept.
        /// </summary>
        public void Reset()
        {
            _sessionId = -1;
            _counterInfoList.Clear();
            _lifetimeCounter = -1;
            _productionCounter = -1;
            _lastGetCounterDateTime = DateTime.MinValue;
            _lastGetActiveCountersJobId = -1;
            _lastGetCounterInfoJobId = -1;
            _lastSaveDateTime = DateTime.MinValue;
        }

        /// <summary>
        /// Each job carries its head number as input; the handler appends one CounterInfo per
        /// active counter index. Entries are not cleared here, so only Reset empties the list
        /// between cycles.
        /// </summary>
        public void GetActiveCountersJobList()
        {
            if (_printer == null) return;

            List<PrinterJob> jobList = new List<PrinterJob>();

            for (int head = 1; head <= _printheadCount; head++)
            {
                var getActiveCountersJob = new PrinterJob(PrinterJobTypeEnum.GetActiveCounters, head);
                getActiveCountersJob.JobCompletedEvent += GetActiveCountersJob_JobCompletedEvent;
                jobList.Add(getActiveCountersJob);

                if (head == _printer.Heads) _lastGetActiveCountersJobId = getActiveCountersJob.JobId;
            }

            if (jobList.Count > 0 && _printer != null)
            {
                _printer.PrinterConnection.AddJobs(jobList);
                _printer.PrinterConnection.ExecutePrinterJob(null, true);
            }
        }

        /// <summary>
        /// Iterates _counterInfoList as it is at call time, so it must run after the active-counter
        /// jobs have completed, or their counters are not read in this cycle.
        /// </summary>
        public void GetCounterInfoJobList()
        {
            if (_printer == null) return;

            _lastGetCounterInfoJobId = -1;
            OpModeTrackCounterEnum trackCounter = Host.Settings.OpModeTrackCounter;
            List<PrinterJob> jobList = new List<PrinterJob>();

            // file-based message counters
            if (trackCounter.HasFlag(OpModeTrackCounterEnum.MessageCounter))
            {
                // loop thru all active message counters to read their current values
                // we can't assume the element with (head,index) exists in the current message
                for (int i = 0; i < _counterInfoList.Count; i++)
                {
                    // The {head, index} input is what the completion handler uses to find the
                    // matching CounterInfo.
                    int[] counter = new int[2] { _counterInfoList[i].Head, _counterInfoList[i].Index };
                    PrinterJob job = new PrinterJob(PrinterJobTypeEnum.GetCounterValue, counter);
                    job.JobCompletedEvent += GetCounterInfoJob_JobCompletedEvent;
                    jobList.Add(job);
                }
            }

            // lifetime counter, only for printers that support this feature
            if (trackCounter.HasFlag(OpModeTrackCounterEnum.LifetimeCounter) && _printer != null && _printer.IsFeatureSupported(PrinterFeatureEnum.LifetimeCounter))
            {
                PrinterJob job = new PrinterJob(PrinterJobTypeEnum.GetLifetimeCounter, null);
                job.JobCompletedEvent += GetCounterInfoJob_JobCompletedEvent;
                jobList.Add(job);
            }

            // With an empty batch the id stays -1, so no completion reaches the save step in this
            // cycle.
            if (jobList.Count > 0) _lastGetCounterInfoJobId = jobList[jobList.Count - 1].JobId;
            if (jobList.Count > 0 && _printer != null)
            {
                _printer.PrinterConnection.AddJobs(jobList);
                _printer.PrinterConnection.ExecutePrinterJob(null, true);
            }
        }

        /// <summary>
        /// Invoke moves the work onto the form's thread because _counterInfoList is also read and
        /// changed from that thread. The handler unsubscribes itself so a job never reports twice.
        /// </summary>
        private void GetActiveCountersJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (_ownerForm.InvokeRequired)
            {
                _ownerForm.Invoke(new EventHandler(GetActiveCountersJob_JobCompletedEvent), sender, e);
            }
            else
            {
                PrinterJob job = sender as PrinterJob;
                if (job != null)
                {
                    job.JobCompletedEvent -= GetActiveCountersJob_JobCompletedEvent;
                    if (job.Succeeded)
                    {
                        try
                        {
                            // Input is the head number given when the job was built; any cast or
                            // parse exception is swallowed and the head just adds no counters.
                            int head = (int)job.Input;
                            int[] counters = job.Output as int[];
                            if (counters != null && counters.Length > 0)
                            {
                                for (int i = 0; i < counters.Length; i++)
                                {
                                    // Only positive indices are kept, so zeros act as empty slots:
                                    // output {3,0,5} for head 2 adds (2,3) and (2,5).
                                    if (counters[i] > 0)
                                    {
                                        CounterInfo counterInfoRecord = new CounterInfo(head, counters[i]);
                                        _counterInfoList.Add(counterInfoRecord);
                                    }
                                }
                            }
                        }
                        catch
                        {
                            // try/catch here might stop crashes in some cases because only the UI thread will be impacted
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores one job's result, then finishes the read cycle if this job carries the recorded
        /// last id.
        /// </summary>
        private void GetCounterInfoJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (_ownerForm.InvokeRequired)
            {
                _ownerForm.Invoke(new EventHandler(GetCounterInfoJob_JobCompletedEvent), sender, e);
            }
            else
            {
                PrinterJob job = sender as PrinterJob;
                if (job != null)
                {
                    job.JobCompletedEvent -= GetCounterInfoJob_JobCompletedEvent;

                    if (job.JobType == PrinterJobTypeEnum.GetLifetimeCounter)
                    {
                        // A failed read sets long.MinValue, which is below zero, so the lifetime
                        // value is skipped by the change check and by UpdateSessionSectionData.
                        if (job.IsCommandResultSuccess)
                            _lifetimeCounter = (long)job.Output;
                        else
                            _lifetimeCounter = long.MinValue;
                    }
                    else if (job.JobType == PrinterJobTypeEnum.GetCounterValue)
                    {
                        // Linear search on (head, index); a job whose counter is no longer listed
                        // changes nothing.
                        int[] counterKeys = job.Input as int[];
                        CounterInfo counterInfoRecord = null;
                        foreach (CounterInfo item in _counterInfoList)
                        {
                            if (item.Head == counterKeys[0] && item.Index == counterKeys[1])
                            {
                                counterInfoRecord = item;
                                break;
                            }
                        }

                        if (counterInfoRecord != null && job.IsCommandResultSuccess)
                        {
                            // The setter parses the comma-separated reply; a malformed reply
                            // resets the record, leaving Current null, which keeps
                            // IsCounterDataReady false.
                            counterInfoRecord.CounterSetting = job.Output as string;
                        }
                        else if (counterInfoRecord != null)
                        {
                            // "Error" blocks saving through IsCounterDataReady, and any saved
                            // section holding it is skipped by GetSavedCounterInfoForMessage.
                            counterInfoRecord.Current = "Error";
                        }
                    }

                    if (job.JobId == _lastGetCounterInfoJobId)
                    {
                        // The production counter comes from the shared printer property list
                        // rather than a job; a missing value gives -1 and prevents the save.
                        _productionCounter = _printerInfo.GetIntProperty("ProductionCounter", -1);
                        _lastGetCounterDateTime = DateTime.Now;
                        CheckAndSaveCounterInfo();
                    }
                }
            }
        }

        /// <summary>
        /// Saves at once while no session section exists, otherwise only when more than
        /// CounterInfoSaveInterval seconds have passed since _lastSaveDateTime.
        /// </summary>
        private void CheckAndSaveCounterInfo()
        {
            if (_sessionId < 0 ||
                (DateTime.Now - _lastSaveDateTime).TotalSeconds > CommunicationTimeout.CounterInfoSaveInterval)
            {
                SaveCounterInfo();
            }
        }

        /// <summary>
        /// Get last saved valid session data of this message
        /// </summary>
        public PropertyList GetSavedCounterInfoForMessage(string messageName)
        {
            // Scans sections newest to oldest and returns the first whose values contain no
            // "Error" (case-insensitive); ".Start" sections qualify too. Returns null when the
            // file is missing or no section qualifies. The file name uses the currently bound
            // serial number.
            PropertyList value = null;

            string counterInfoFile = Host.GetOpModeCounterTrackFilename(_serialNo, messageName);
            if (File.Exists(counterInfoFile))
            {
                XmlSetting xml = new XmlSetting("CounterInfo", "Session");
                xml.Load(counterInfoFile);
                if (xml.Sections.Count > 0)
                {
                    for (int i = xml.Sections.Count - 1; i >= 0; i--)
                    {
                        bool isValid = true;
                        foreach (var item in xml.Sections[i].Properties)
                        {
                            if (item.Value.Equals("Error", StringComparison.OrdinalIgnoreCase))
                            {
                                isValid = false;
                                break;
                            }
                        }

                        if (isValid)
                        {
                            value = xml.Sections[i];
                            break;
                        }
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// Returns false when data is incomplete or unchanged since the running section; otherwise
        /// it writes and returns true, since write exceptions are caught.
        /// </summary>
        private bool SaveCounterInfo()
        {
            if (!IsCounterDataReady()) return false;  // don't save if we still waiting a response

            // prepare data needed in case we'll save
            string counterInfoFile = Host.GetOpModeCounterTrackFilename(_serialNo, _messageName);
            // An existing session keeps its id; a new one takes the current Ticks, and that string
            // becomes the section Id.
            long sessionId = (_sessionId < 0) ? DateTime.Now.Ticks : _sessionId;
            string sessionIdStr = sessionId.ToString();

            XmlSetting xmlSetting = new XmlSetting("CounterInfo", "Session");
            PropertyList currentSessionData = null;
            if (File.Exists(counterInfoFile))
            {
                try
                {
                    // If loading throws, the exception is ignored and the method continues as
                    // though no section for this session was found.
                    xmlSetting.Load(counterInfoFile);

                    // trim records if needed
                    while (xmlSetting.Sections.Count > MAX_RECORD_COUNT)
                    {
                        xmlSetting.Sections.RemoveAt(0);
                    }

                    // see if last saved data is for the current session
                    if (xmlSetting.Sections.Count > 0 && xmlSetting.Sections[xmlSetting.Sections.Count - 1].Id == sessionIdStr)
                    {
                        currentSessionData = xmlSetting.Sections[xmlSetting.Sections.Count - 1];
                    }
                }
                catch
                {
                }
            }

            // Skipping unchanged data keeps repeated reads from rewriting the file.
            if (currentSessionData != null && !IsCounterDataChanged(currentSessionData)) return false;

            // if no recorded data for current session, save the first 2 records ("Start" and current)
            if (currentSessionData == null)
            {
                // Both new sections get the same values; the ".Start" one is never matched again,
                // so it keeps the session's first reading while the bare-id section is overwritten
                // on later saves.
                var newSessionData = new PropertyList();
                newSessionData.Id = sessionIdStr + ".Start";
                xmlSetting.Sections.Add(newSessionData);
                UpdateSessionSectionData(newSessionData);

                currentSessionData = new PropertyList();
                currentSessionData.Id = sessionIdStr;
                xmlSetting.Sections.Add(currentSessionData);
            }

            UpdateSessionSectionData(currentSessionData);

            // save changes
            try
            {
                // keep a backup in case disk error happened while writing
                string counterInfoBak = counterInfoFile + ".bak";
                // The copy is deleted only after Save returns, so if writing throws the ".bak"
                // file remains next to the partly written file.
                if (File.Exists(counterInfoFile)) FileIOUtility.TrySafeCopyFile(counterInfoFile, counterInfoBak);

                xmlSetting.Save(counterInfoFile);

                FileIOUtility.TryDeleteFile(counterInfoBak);
            }
            catch
            {
            }

            // Adopting the id only here means a save that stopped early leaves the next call still
            // treating the session as new.
            if (_sessionId < 0)
            {
                _sessionId = sessionId;
            }

            return true;
        }

        /// <summary>
        /// Check if we can save counter info to file
        /// </summary>
        private bool IsCounterDataReady()
        {
            // we must have a valid value for production counter
            if (_productionCounter < 0) return false;

            // we must have a result from GetCounterValue command for each combination of head and counter index
            if (_counterInfoList.Count > 0)
            {
                // An empty list counts as ready; otherwise every counter needs a parsed, non-error
                // current value.
                foreach (CounterInfo item in _counterInfoList)
                {
                    if (string.IsNullOrEmpty(item.Current) || item.Current.Equals("Error", StringComparison.OrdinalIgnoreCase)) return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Check if any value of current session data has changed so we need to save to file
        /// </summary>
        private bool IsCounterDataChanged(PropertyList sessionData)
        {
            // we need to save to file if any value has changed from the last record
            if (_productionCounter != sessionData.GetIntProperty("ProdCounter", -1) ||
                (_lifetimeCounter >= 0 && _lifetimeCounter != sessionData.GetLongProperty("LifetimeCounter", -1)))
            {
                return true;
            }

            if (_counterInfoList.Count > 0)
            {
                foreach (CounterInfo item in _counterInfoList)
                {
                    // Keys combine head and index, e.g. head 2 index 3 gives "MsgCounter.2.3", the
                    // same format UpdateSessionSectionData writes.
                    string key = "MsgCounter." + item.Head + "." + item.Index;
                    if (item.Current != sessionData.GetProperty(key, string.Empty))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Convert data from printer to our file
        /// </summary>
        private void UpdateSessionSectionData(PropertyList sessionSection)
        {
            // The "u" pattern writes the local read time with a trailing "Z" and no conversion to
            // UTC.
            sessionSection.SetProperty("ReadTime", _lastGetCounterDateTime.ToString("u"));
            if (_productionCounter >= 0) sessionSection.SetProperty("ProdCounter", _productionCounter);
            if (_lifetimeCounter >= 0) sessionSection.SetProperty("LifetimeCounter", _lifetimeCounter);

            if (_counterInfoList.Count > 0)
            {
                // Values are written in list order under keys built from head and index, so the
                // count lets readers know how many counter keys to expect.
                sessionSection.SetProperty("MsgCounterCount", _counterInfoList.Count);
                foreach (CounterInfo item in _counterInfoList)
                {
                    string key = "MsgCounter." + item.Head + "." + item.Index;
                    sessionSection.SetProperty(key, item.Current);
                }
            }
        }
    }

    /// <summary>
    /// Class that holds head, index and current/start/stop value of a message counter element
    /// </summary>
    public class CounterInfo
    {
        /// <summary>
        /// Static, so the name list set by SetElementNames is shared by every CounterInfo for
        /// GetCounterName and ToString.
        /// </summary>
        private static IList<PropertyList> _elementNameList = null;

        private int _head;
        private int _index;
        private string _start;
        private string _stop;
        private string _current;

        private CounterElementDirectionEnum _direction;
        private CounterElementDataFormatEnum _dataType;

        /// <summary>
        /// Reset leaves Start, Stop and Current null, so a new record is neither IsReady nor ready
        /// for saving until its value is parsed.
        /// </summary>
        public CounterInfo(int head, int index)
        {
            this.Head = head;
            this.Index = index;
            this.Reset();
        }

        public int Head
        {
            get { return _head; }
            private set { _head = value; }
        }

        public int Index
        {
            get { return _index; }
            private set { _index = value; }
        }

        public string Start
        {
            get { return _start; }
            private set { _start = value; }
        }

        public string Stop
        {
            get { return _stop; }
            private set { _stop = value; }
        }

        public string Current
        {
            get { return _current; }
            set { _current = value; }
        }

        public CounterElementDirectionEnum Direction
        {
            get { return _direction; }
            private set { _direction = value; }
        }

        public CounterElementDataFormatEnum DataType
        {
            get { return _dataType; }
            private set { _dataType = value; }
        }

        /// <summary>
        /// Check if the counter setting has been retrieved from printer
        /// </summary>
        public bool IsReady
        {
            get
            {
                // Start is set only by a parse that succeeded, so a non-null Start means a full
                // setting was read.
                return (Start != null);
            }
        }

        /// <summary>
        /// Save xml element name list for display
        /// </summary>
        public static void SetElementNames(IList<PropertyList> elementNameList)
        {
            _elementNameList = elementNameList;
        }

        /// <summary>
        /// Get message counter notification name
        /// </summary>
        public static string GetCounterName(int head, int index)
        {
            // Looks for an entry whose "_head_" equals head and whose "_id_" equals "counter "
            // plus index, ignoring case; head 1 index 2 matches id "Counter 2". Returns the first
            // match's "_name_", or empty when none matches or no list has been set.
            string value = string.Empty;
            if (_elementNameList != null)
            {
                string targetId = "counter " + index;
                foreach (PropertyList item in _elementNameList)
                {
                    if (item.GetIntProperty("_head_", -1) == head &&
                        targetId.Equals(item.GetProperty("_id_", string.Empty), StringComparison.OrdinalIgnoreCase))
                    {
                        value = item.GetProperty("_name_", string.Empty);
                        break;
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// Message counter settings and last value string, ready for saving to file
        /// </summary>
        public string CounterSetting
        {
            get
            {
                // Null until both Start and Stop are set; otherwise five fields, e.g.
                // "1,999,42,Up,Numeric".
                if (Start == null ||  Stop == null) return null;

                return string.Format("{0},{1},{2},{3},{4}", Start, Stop, Current, Direction.ToString(), DataType.ToString());
            }

            set
            {
                try
                {
                    // Needs at least five comma-separated fields, and extra ones are ignored. A
                    // null value, fewer fields or unknown enum names throw, and Reset puts every
                    // field back to its default.
                    string[] settings = value.Split(',');
                    Start = settings[0];
                    Stop = settings[1];
                    Current = settings[2];
                    Direction = (CounterElementDirectionEnum)Enum.Parse(typeof(CounterElementDirectionEnum), settings[3]);
                    DataType = (CounterElementDataFormatEnum)Enum.Parse(typeof(CounterElementDataFormatEnum), settings[4]);
                }
                catch
                {
                    Reset();
                }
            }
        }

        public void Reset()
        {
            Start = null;
            Stop = null;
            Current = null;
            Direction = CounterElementDirectionEnum.Up;
            DataType = CounterElementDataFormatEnum.Numeric;
        }

        public override string ToString()
        {
            string value = GetCounterName(Head, Index);
            if (!string.IsNullOrEmpty(value)) value += " - ";
            // The resource text is formatted with head and index, and prefixed with the element
            // name and " - " when a name is known.
            return value + ThisUtils.GetResourceString("OPERATOR_COUNTER_NO", Head, Index);
        }
    }
}
