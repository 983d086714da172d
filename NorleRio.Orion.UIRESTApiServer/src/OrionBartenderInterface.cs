using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Threading;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using Nancy;

using Neodynamic.WinControls.BarcodeProfessional;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Linq;

namespace NorleRio.Orion.UIRESTApiServer
{
    public static class OrionBartenderInterface
    {
        private static PrintNodeModel _lastPrintNode;
        private static bool _lastMessageReady;
        private static readonly object _lastMessageLock = new object();
        private static RESTApiServerForm _guiForm;
        private static RESTApiServer _hostServer;

        public static string SendAutoData(long index, string id, string jsonData, out HttpStatusCode statusCode)
        {
            statusCode = HttpStatusCode.OK;
            string endPoint = "/printStations/{id}/variabledata".Replace("{id}", id);
            string reqStr = GenerateRequestString(endPoint, true);
            HostServer.PublishProgressInfo(index, reqStr, Color.Black, true, 0);

            HostServer.PublishProgressInfo(-1, jsonData, Color.BlueViolet, false, DATA_INDENT);

            string result;
            PrintNodeModel targetPrintNode = Host.PrintNodeManagerInstance.GetItem(id);
            bool requestStarted = false;
            try
            {
                if (targetPrintNode == null)
                {
                    throw new Exception(string.Format("ERROR: Requested Print Station not found - id={0}", id));
                }

                // Only one request per print station runs at a time. A second request is rejected
                // at once rather than made to wait.
                if (!BeginProcessRequestForPrintNdoe(targetPrintNode))
                {
                    throw new Exception("ERROR: Previous request has not been completed yet.");
                }
                requestStarted = true;

                // _lastPrintNode, _lastMessageReady and _variableToAutoDataDict are single static
                // values shared by all stations. Variable data is accepted only for the station
                // that received the most recent template.
                IDictionary<PrinterModel, List<VariableToAutoData>> variableToAutoDataDict;
                lock (_lastMessageLock)
                {
                    if (_lastPrintNode == null)
                    {
                        throw new Exception(string.Format("ERROR: No message created and sent to printer yet. Data ignored."));
                    }

                    if (_lastPrintNode != targetPrintNode)
                    {
                        throw new Exception(string.Format("ERROR: Data target print station \"{0}\" should be same as the one used to create last message \"{1}\" - id={2}",
                            targetPrintNode.Name, _lastPrintNode.Name, id));
                    }

                    if (!_lastMessageReady)
                    {
                        throw new Exception("ERROR: Failed to generate message or message failed to send to printer.");
                    }

                    // The mapping comes from the last template. It stays empty when that template had
                    // no dynamic text or barcode objects.
                    if (_variableToAutoDataDict == null || _variableToAutoDataDict.Count == 0)
                    {
                        throw new Exception("ERROR: No auto data defined in last message.");
                    }
                    variableToAutoDataDict = _variableToAutoDataDict;
                }
                OBVariableDataRequest varData = null;
                try
                {
                    varData = JsonConvert.DeserializeObject<OBVariableDataRequest>(jsonData);
                }
                catch (Exception jsonEx)
                {
                    throw new Exception("ERROR: Invalid json data received - " + jsonEx.Message, jsonEx);
                }
                if (varData.Sequences.Count == 0)
                {
                    throw new Exception("ERROR: No variable data found.");
                }

                // Sequences are queued in ascending SequenceId, whatever order the JSON listed
                // them in.
                varData.SortData();
                // prepare auto data sequence dict by printer
                Dictionary<PrinterModel, List<AutoDataSequence>> autoDataSeqDict = new Dictionary<PrinterModel, List<AutoDataSequence>>();
                List<PrinterModel> printerList = new List<PrinterModel>();
                // Every printer in the mapping gets a list up front, so each one is passed to the
                // send step even when no sequence carries data.
                foreach(KeyValuePair<PrinterModel, List<VariableToAutoData>> kvp in variableToAutoDataDict)
                {
                    printerList.Add(kvp.Key);
                    autoDataSeqDict.Add(kvp.Key, new List<AutoDataSequence>());
                }

                int autoDataRecordCount = 0;
                foreach(OBSequence seq in varData.Sequences)
                {
                    // Sequences with no object data are skipped entirely and produce nothing for
                    // any printer.
                    if (seq.ObjectData.Count > 0)
                    {
                        foreach (KeyValuePair<PrinterModel, List<VariableToAutoData>> kvp in variableToAutoDataDict)
                        {
                            List<VariableToAutoData> vtaList = kvp.Value;
                            List<AutoDataSequence> autoDataSeq = autoDataSeqDict[kvp.Key];
                            StringBuilder msgBuilder = new StringBuilder();
                            // get data string for this printer - collect all variable data to msg string
                            foreach (VariableToAutoData vta in vtaList)
                            {
                                List<OBVariableDataItem> currVariables = null;
                                foreach (OBTemplateData tmplData in seq.ObjectData)
                                {
                                    // A template's data is matched to the substrate name without
                                    // regard to case, and the first matching entry wins.
                                    if (tmplData.TemplateName.Equals(vta.SubstrateName, StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        currVariables = tmplData.Data;
                                        break;
                                    }
                                }
                                bool dataFound = false;
                                if (currVariables != null)
                                {
                                    foreach (OBVariableDataItem varItem in currVariables)
                                    {
                                        if (varItem.VariableName.Equals(vta.VariableName, StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            dataFound = true;
                                            // Each value is followed by '~' (string plus char
                                            // concatenates), and values appear in the order of the
                                            // printer's mapping list, which is the order
                                            // SetElementAutoData first met each variable.
                                            msgBuilder.Append(varItem.Value + '~');
                                            break;
                                        }
                                    }
                                }
                                // Any variable missing for any printer aborts the whole request,
                                // so nothing from this batch reaches any printer.
                                if (!dataFound)
                                {
                                    throw new Exception(string.Format("Variable data not found - Seq: {0} Template: {1}, Variable Name: {2}",
                                        seq.SequenceId, vta.SubstrateName, vta.VariableName));
                                }
                            }
                            // Quantity suffix rules: 0 or less appends '^', exactly 1 appends
                            // nothing, more than 1 appends the count. Example: values "A" and "B"
                            // with PrintQty 3 give "A~B~3"; with PrintQty 1 they give "A~B~".
                            if(seq.PrintQty <= 0) 
                                msgBuilder.Append('^');
                            else if (seq.PrintQty > 1)
                                msgBuilder.Append(seq.PrintQty);
                            autoDataSeq.Add(new AutoDataSequence(seq.SequenceId, msgBuilder.ToString()));
                        }
                        // Counted once per sequence that has object data, not once per printer, so
                        // the log shows records rather than per-printer strings.
                        autoDataRecordCount++;
                    }
                }

                result = string.Format("Sending {0} Auto Data to printer(s):", autoDataRecordCount); // sending auto data to printer(s):
                HostServer.PublishProgressInfo(index, result, Color.Black, true, 0);
                int nextSeqIdPrinterNotFull = HostServer.SendAutoDataToPrinters(index, autoDataSeqDict);
                int nextSequenceId = HostServer.GetPrintersFailSequenceId(printerList);
                // SendAutoDataToPrinters returns 0 when every sequence had already been sent, -1
                // when all were sent now, and a positive sequence id when some printer's queue
                // filled up. That id becomes the next sequence reported to the caller.
                if (nextSeqIdPrinterNotFull == 0)
                {
                    result = string.Format("Total sent: 0. All Auto Data were sent to printer(s) before. Next Seq#: {0}", nextSequenceId);
                }
                else if(nextSeqIdPrinterNotFull == -1)
                {
                    result = string.Format("Auto Data sent to printer(s) successfully. Next Seq #: {0}", nextSequenceId);
                }
                else
                {
                    nextSequenceId = nextSeqIdPrinterNotFull;
                    double printerFullDelay = NorleRio.Orion.Model.Host.Settings.APIServerDelayForADQFull;
                    result = string.Format("ADQ of some printer already full or unexpected error occurs. Next Seq #: {0}. Delay={1}s", nextSequenceId, printerFullDelay);
                }
                
                HostServer.PublishProgressInfo(index, result, Color.Blue, true, 0, 2);
                OBVariableDataResponse obDataRep = new OBVariableDataResponse();
                // The delay is returned only in the queue-full case. Convert.ToInt32 rounds the
                // setting to whole seconds before scaling, so a setting of 1.4 gives 1000 ms while
                // the log line shows 1.4s.
                if(nextSeqIdPrinterNotFull > 0)
                    obDataRep.DelayInMilliseconds = Convert.ToInt32(NorleRio.Orion.Model.Host.Settings.APIServerDelayForADQFull) * 1000;
                else
                    obDataRep.DelayInMilliseconds = 0;
                obDataRep.SequenceId = nextSequenceId;
                result = JsonConvert.SerializeObject(obDataRep, Formatting.Indented,
                        new JsonSerializerSettings { ContractResolver = new CamelCasePropertyNamesContractResolver() });
            }
            catch (Exception ex)
            {
                HostServer.PublishProgressInfo(index, ex.Message, Color.Red, true, 0, 2);
                result = ex.Message;
                statusCode = HttpStatusCode.InternalServerError;
            }
            finally
            {                
                // The claim is released only if this request made it. Otherwise a rejected
                // duplicate request would free the claim still held by the running one.
                if (requestStarted)
                    EndProcessRequestForPrintNdoe(targetPrintNode);
            }

            return result;
        }

        private static List<PrintNodeModel> _inProcessPrintNodeList = new List<PrintNodeModel>();
        private static IDictionary<PrinterModel, List<VariableToAutoData>> _variableToAutoDataDict = null;

        private static bool AnyRequestForPrintNode(PrintNodeModel printNode)
        {
            return _inProcessPrintNodeList.Contains(printNode);
        }

        /// <summary>
        /// This claims the station under a lock on the list. It returns false, without blocking,
        /// when the station is already claimed.
        /// </summary>
        private static bool BeginProcessRequestForPrintNdoe(PrintNodeModel printNode)
        {
            bool lockTaken = false;

            try
            {
                Monitor.Enter(_inProcessPrintNodeList, ref lockTaken);
                if (_inProcessPrintNodeList.Contains(printNode))
                    return false;

                _inProcessPrintNodeList.Add(printNode);
                return true;
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(_inProcessPrintNodeList);
            }
        }

        /// <summary>
        /// This must run once for every successful Begin call, or the station stays blocked for all
        /// later requests.
        /// </summary>
        private static void EndProcessRequestForPrintNdoe(PrintNodeModel printNode)
        {
            bool lockTaken = false;

            try
            {
                Monitor.Enter(_inProcessPrintNodeList, ref lockTaken);
                _inProcessPrintNodeList.Remove(printNode);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(_inProcessPrintNodeList);
            }
        }

        public static string CreateMessage(long index, string printNodeId, string jsonData, out HttpStatusCode statusCode)
        {
            statusCode = HttpStatusCode.OK;
            string endPoint = "/printStations/{id}/templates".Replace("{id}", printNodeId);
            string reqStr = GenerateRequestString(endPoint, true);
            HostServer.PublishProgressInfo(index, reqStr, Color.Black, true, 0);

            HostServer.PublishProgressInfo(-1, jsonData, Color.BlueViolet, false, DATA_INDENT);

            string result;
            PrintNodeModel targetPrintNode = Host.PrintNodeManagerInstance.GetItem(printNodeId);
            string tempFolder = null;
            bool requestStarted = false;
            try
            {
                if (targetPrintNode == null)
                {
                    throw new Exception(string.Format("Requested Print Station can't be found - id={0}", printNodeId));
                }

                if (!BeginProcessRequestForPrintNdoe(targetPrintNode))
                {
                    throw new Exception("Previous request has not been completed yet.");
                }
                requestStarted = true;

                // The station is marked as last target and not ready before parsing. This way any
                // failure below leaves variable data for it rejected, and a template sent to
                // another station also blocks data aimed at the previous station.
                lock (_lastMessageLock)
                {
                    _lastPrintNode = targetPrintNode;
                    _lastMessageReady = false;
                }
                // convert Bartender template to Orion message
                OBTemplateRequest template = null;
                try
                {
                    template = JsonConvert.DeserializeObject<OBTemplateRequest>(jsonData);
                }
                catch (Exception jsonEx)
                {
                    throw new Exception("Invalid JSON data - " + jsonEx.Message, jsonEx);
                }
                // The id in the body must match the id in the route, compared without regard to
                // case.
                if (!targetPrintNode.Id.Equals(template.PrintStationId, StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new Exception("Print Station Id doesn't match the request - " + template.PrintStationId);
                }
                
                tempFolder = Host.GetTempFolder();
                Dictionary<PrinterModel, List<VariableToAutoData>> vtaList = new Dictionary<PrinterModel, List<VariableToAutoData>>();
                MessageModel message = CreateMessageFile(index, targetPrintNode, template, vtaList, tempFolder);
                // The mapping is replaced only after the whole message has been built. If the
                // build fails, the older mapping stays, but _lastMessageReady stays false.
                lock (_lastMessageLock)
                {
                    if (_lastPrintNode == targetPrintNode)
                        _variableToAutoDataDict = vtaList;
                }

                // The message file lives in the temp folder that the finally block deletes.
                // Saving, the audit copy and preparing the printer files must all happen before
                // this method returns.
                message.Save();
                HostServer.PublishProgressInfo(index, "Message created - " + message.MessageFileFullName, Color.Black, true, 0);

                // copy message file to node message folder for auditting
                if (Host.Settings.APIServerSaveMessageFile)
                {
                    string copyToFolder = Host.PrintNodeStorageAgentInstance.GetMessage(targetPrintNode.Id, message.MessageFileFullName);
                    if (FileIOUtility.TrySafeCopyFile(message.MessageFileFullName, copyToFolder))
                            HostServer.PublishProgressInfo(index, "    * Message file copied to print station - " + targetPrintNode.Name, Color.Black, true, 0);
                    else
                        HostServer.PublishProgressInfo(index, "    * Failed to copy message file to print station - " + targetPrintNode.Name, Color.Black, true, 0);

                }

                List<RESTApiServer.PrinterMessageFiles> printerMessageFiles = HostServer.PreparePrinterMessageFiles(index, message);

                // send message to printers
                HostServer.SendMessageToPrinters(index, printerMessageFiles);

                // set flag for auto data
                lock (_lastMessageLock)
                {
                    if (_lastPrintNode == targetPrintNode)
                        _lastMessageReady = true;
                }

                statusCode = HttpStatusCode.OK;
                result = "Request processed successfully.";
                HostServer.PublishProgressInfo(index, result, Color.Blue, true, 0, 2);
            }
            catch (Exception ex)
            {
                statusCode = HttpStatusCode.InternalServerError;
                result = ex.Message;
                HostServer.PublishProgressInfo(index, ex.Message, Color.Red, true, 0, 2);
                // Any failure, including one during sending, leaves the station unable to take
                // variable data until a template succeeds.
                lock (_lastMessageLock)
                {
                    if (_lastPrintNode == targetPrintNode)
                        _lastMessageReady = false;
                }
            }
            finally
            {
                // The temp folder is deleted on success and on failure.
                if (!string.IsNullOrEmpty(tempFolder))
                {
                    NorleRio.Orion.Utility.FileIOUtility.DeleteFolder(tempFolder);
                }

                if (requestStarted)
                    EndProcessRequestForPrintNdoe(targetPrintNode);
            }

            return result;
        }

        private static MessageModel CreateMessageFile(long index, PrintNodeModel printNode, OBTemplateRequest templateRequest, Dictionary<PrinterModel, List<VariableToAutoData>> vtaList, string tempFileFolder)
        {
            // A request with no templates fails before any folder or file is made.
            if (templateRequest.Templates == null || templateRequest.Templates.Count == 0)
            {
                throw new Exception("No template data contained in the request.");
            }

            FileIOUtility.CreateFolder(tempFileFolder);

            string messageName = templateRequest.Name;
            if (string.IsNullOrEmpty(messageName))
                messageName = printNode.Name;
            // The name is checked against the path rules and limited to 64 characters, then a
            // 12-digit yyMMddHHmmss stamp is added. Two requests within the same second with the
            // same name would get the same name.
            messageName = FileIOUtility.ValidatePathName(messageName, 64, '_') + "_" + DateTime.Now.ToString("yyMMddHHmmss");

            // Plain concatenation, so tempFileFolder is expected to end with a path separator.
            string messageFile = tempFileFolder + messageName + ".orion";

            MessageModel result = new MessageModel();
            result.NewMessage(printNode, messageName, messageFile);

            int convertedObjectsCount = 0;
            List<string> conversionWarnings = new List<string>();
            PrintNodeModel msgPrintNode = result.PrintNode;
            // check each template
            
            // reset all substrate to a dummy size
            foreach (SubstrateModel msgSubstrate in msgPrintNode.Substrates)
            {
                // All substrates start at a tiny dummy size. Substrates with no matching template,
                // or with an empty template, keep that size in the message.
                msgSubstrate.Width = 0.1;
                msgSubstrate.Width2 = 0.0;
                msgSubstrate.Height = 0.1;
            }
            // A request with exactly one template switches the station's substrate type to
            // "Label".
            if (templateRequest.Templates.Count == 1)
            {
                msgPrintNode.SubstrateType = SubstrateTypeManager.GetItem("Label");
            }
            foreach (OBTemplate template in templateRequest.Templates)
            {
                SubstrateModel targetSubstrate = null;
                for (int sIndex = 0; sIndex < msgPrintNode.Substrates.Count; sIndex++)
                {
                    SubstrateModel sub = msgPrintNode.Substrates[sIndex];
                    // Template names must match substrate names exactly, with case. Variable data
                    // matches the same names without regard to case.
                    if (template.Name.Equals(sub.Name))
                    {
                        targetSubstrate = sub;
                        break;
                    }
                }
                if (targetSubstrate == null)
                {
                    throw new Exception(string.Format("Substrate not found to match template name \"{0}\"", template.Name));
                }
               
                // An empty template is still checked against the substrates, so an unknown name
                // fails even when the template has no objects.
                if (template.Objects == null || template.Objects.Count == 0)
                {
                    continue;
                }

                // Only the last template with objects decides the station's dimensions, because
                // the sync runs after each one.
                convertedObjectsCount += ConvertTemplateToSubstrate(template, result, targetSubstrate, vtaList, conversionWarnings);
                // set print node size and offsets from substrate to get consist data
                msgPrintNode.SyncDimensionsFromSubstrate(targetSubstrate);
            }

            if (conversionWarnings.Count > 0)
            {
                HostServer.PublishProgressInfo(index, "Template Convert Warnings:", Color.DeepPink, true, 0);                
                foreach (string wrnMsg in conversionWarnings)
                {
                    HostServer.PublishProgressInfo(index, "    * " + wrnMsg, Color.DeepPink, true, 0);
                }
            }
            // This also fails when objects existed but every one of them failed and became a
            // warning.
            if (convertedObjectsCount == 0)
            {
                throw new Exception("No object defined in the template. No message created for printer.");
            }

            return result;;
        }

        static int ConvertTemplateToSubstrate(OBTemplate template, MessageModel message, SubstrateModel substrate, Dictionary<PrinterModel, List<VariableToAutoData>> variableToAutoDataList, List<string> warnings)
        {
            string imageFileSaveFolder = FileIOUtility.GetPathNameFromFullPath(message.MessageFileFullName);
            int convertedObjectsCount = 0;

            float unitConvertFactor = 1.0f;
            // Sizes are converted to inches. Unknown or inch units keep factor 1.
            switch (template.UnitOfMeasure.ToLower())
            {
                case "mils":
                case "mil":
                    // 1 mil is 0.001 inch.
                    unitConvertFactor = 0.001f;
                    break;
                case "cm":
                case "cms":
                case "centimeter":
                case "centimeters":
                    // 1 cm is 1/2.54 inch, so 10 cm gives about 3.937 inches.
                    unitConvertFactor = (float)(1 / 2.54);
                    break;
                case "millimeters":
                case "mm":
                case "mms":
                case "millimeter":
                    // 1 mm is 1/25.4 inch, so 100 mm gives about 3.937 inches.
                    unitConvertFactor = (float)(1 / (2.54 * 10));
                    break;
                default:
                    unitConvertFactor = 1.0f;
                    break;
            }

            // note: template size is actually a substrate size
            substrate.Width = (float)Math.Round(template.Size.Width * unitConvertFactor, 3);
            // The height includes the first printhead offset, so PrintheadOffsets must have at
            // least one entry.
            substrate.Height = (float)Math.Round(template.Size.Height * unitConvertFactor, 3) + substrate.PrintheadOffsets[0];

            PrintheadModel printhead = null;
            MessageModel.PrintheadData messagePrintheadData = null;

            // The jet offsets are returned by ref for each object and overwritten every pass.
            int offsetX = 0, offsetY = 0;
            foreach (OBTemplateObject templateObj in template.Objects)
            {
                // Positions go to the printhead lookup in inches, measured from the template's
                // left-bottom corner.
                float x = templateObj.Position.X * unitConvertFactor;
                float y = templateObj.Position.Y * unitConvertFactor;
                
                printhead = substrate.GetPrintheadAndJetLocationFromPositionForLabelConvert(x, y, out offsetX, out offsetY);
                
                messagePrintheadData = message.GetPrintheadData(printhead);
                if (printhead == null)
                {
                    throw new Exception(string.Format("No target printhead found to hold object - {0}", templateObj.Id));
                }

                
                ElementModel newElement = null;
                try
                {
                    newElement = ConvertTemplateObjectToMessageElement(templateObj, substrate, messagePrintheadData, variableToAutoDataList, 
                        offsetX, offsetY, unitConvertFactor, imageFileSaveFolder);
                }
                catch (Exception ex)
                {
                    // A failing object becomes a warning and the remaining objects still convert.
                    // With no warning list, the error goes back to the caller.
                    if (warnings != null)
                        warnings.Add(templateObj.Id + ": " + ex.Message);
                    else
                        throw ex;
                }
                if(newElement != null)
                {
                    ++convertedObjectsCount;
                }
               
            }

            return convertedObjectsCount;
        }

        public static string SaveBase64ImageToFile(string base64String, string targetFolder, string objId)
        {
            //data:image/gif;base64,
            //data:image/png;base64,
            //data:image/jpeg;base64,
            //data:image/bmp;base64,
            //data:image/tiff;base64,
            string fileExt = "png";
            // Without a "data:image" prefix the whole string is decoded, and the file is named
            // with the png extension.
            int pos = 0;

            if (string.IsNullOrEmpty(base64String))
            {
                throw new Exception("No base64ImageData specified.");
            }
            if (base64String.StartsWith("data:image"))
            {
                pos = base64String.IndexOf(';');
                if (pos > 0)
                {
                    // The extension is the text between "data:image/" and ';'. For example
                    // "data:image/jpeg;base64,..." gives "jpeg".
                    fileExt = base64String.Substring("data:image/".Length, pos - "data:image/".Length);
                }
                // The payload starts after the first comma, or at 0 when there is no comma.
                pos = base64String.IndexOf(",") + 1;
            }

            try
            {
                byte[] bytes = Convert.FromBase64String(base64String.Substring(pos));

                using (MemoryStream ms = new MemoryStream(bytes, 0, bytes.Length))
                {
                    // Decoding to a Bitmap rejects data that is valid base64 but not an image.
                    using (Bitmap srcBmp = new Bitmap(ms))
                    {
                        // Path.GetFileName drops any directory part from the object id, so the
                        // file stays in targetFolder.
                        string objFileName = Path.GetFileName(objId + "." + fileExt);
                        if (string.IsNullOrEmpty(objFileName) || objFileName.Trim('.').Length == 0)
                        {
                            throw new Exception("Invalid image file name - " + objId);
                        }
                        // targetFolder is expected to end with a separator. The unique name keeps
                        // two objects with the same id from overwriting each other.
                        objFileName = targetFolder + FileIOUtility.GenerateUniqueFileNameInFolder(objFileName, targetFolder, true);
                        srcBmp.Save(objFileName);

                        return objFileName;
                    }
                }
            }
            catch (Exception ex)
            {
                // Decode, image and save errors all come back as one message, which the caller
                // records as a warning for the object.
                throw new Exception(string.Format("Failed to save image file - {0}", ex.Message));
            }

        }

        private static int ConvertOBFontPointToOrionFontSize(int point, float dpiY)
        {
            // Points to dots: 12 pt at 300 dpi gives 12/72*300 = 50.
            return (int)Math.Round(point * 1.0f / 72 * dpiY);
        }

        private static FontData CreateHRTextFont(int size, float dpiY)
        {
            //fallback
            IFont defaultBarcodeHRFont = Host.FontManagerInstance.GetTrueTypeFont(BarcodeElementModel.BarcodeHRTextFontFaceName);
            if (defaultBarcodeHRFont == null)
            {
                throw new Exception("Barcode Human Readable text font not found - " + BarcodeElementModel.BarcodeHRTextFontFaceName);
            }

            int fSize = ConvertOBFontPointToOrionFontSize(size, dpiY);
            // The size is clamped by the font manager's barcode text limits before the font is
            // built.
            fSize = Host.FontManagerInstance.ValidateBarcodeHRHeight(fSize, true);
            return Host.FontManagerInstance.CreateFontData(defaultBarcodeHRFont, fSize);
        }

        private static FontData ConvertOBFontToOrionFontData(string faceName, int size, bool nativeFont, float dpiY)
        {
            int fSize = ConvertOBFontPointToOrionFontSize(size, dpiY);

            //Arial Narrow,Regular
            string fName = faceName;
            // For TrueType, "Arial Narrow,Regular" becomes "Arial Narrow". Native (dynamic) fonts
            // are looked up with the full name.
            if (!nativeFont && faceName.Contains(','))
            {
                fName = faceName.Substring(0, faceName.IndexOf(','));
                if (string.IsNullOrEmpty(fName)) fName = faceName;
            }

            IFont convertFont = Host.FontManagerInstance.GetFontByFaceName(fName, nativeFont ? FontTypeEnum.Native : FontTypeEnum.TrueType);
            if (convertFont == null)
            {
                // When no font is found, the fallback is a fixed-width bitmap font, even for text
                // that asked for TrueType.
                convertFont = Host.FontManagerInstance.GetFontByFaceName("Arial,Regular", FontTypeEnum.Native);
            }

            // The nearest available size is used, so the printed height may differ from the
            // requested points.
            return Host.FontManagerInstance.GetFontDataOfClosestSize(convertFont, fSize, true);
        }

        private static BarcodeSymbologyEnum ConvertOBBarcodeTypeToOrion(string obType)
        {
            // The model's own name parsing is tried first. The switch then covers lowercase and
            // spaced names such as "ean 13".
            BarcodeSymbologyEnum result = BarcodeElementModel.BarcodeSymbologyStringToEnum(obType);
            if (result != BarcodeSymbologyEnum.NA)
                return result;

            switch (obType.ToLower())
            {
                case "code128": return BarcodeSymbologyEnum.SymbologyCode128;
                case "code39": return BarcodeSymbologyEnum.SymbologyCode39;
                case "code93": return BarcodeSymbologyEnum.SymbologyCode93;
                case "ean 13":
                case "ean13": return BarcodeSymbologyEnum.SymbologyEAN13;
                case "ean 8":
                case "ean8": return BarcodeSymbologyEnum.SymbologyEAN8;
                case "gs1 128":
                case "gs1128": return BarcodeSymbologyEnum.SymbologyGS1128;
                case "itf 14":
                case "itf14": return BarcodeSymbologyEnum.SymbologyITF14;
                case "scc 14":
                case "scc14": return BarcodeSymbologyEnum.SymbologySCC14;
                case "sscc 18":
                case "sscc18": return BarcodeSymbologyEnum.SymbologySSCC18;
                case "interleaved2of5": return BarcodeSymbologyEnum.SymbologyInterleaved2Of5;
                case "upc a":
                case "upca": return BarcodeSymbologyEnum.SymbologyUPCA;
                case "upc e":
                case "upce": return BarcodeSymbologyEnum.SymbologyUPCE;
                case "pdf 417":
                case "pdf417": return BarcodeSymbologyEnum.SymbologyPDF417;
                case "compact pdf 417":
                case "compactpdf417": return BarcodeSymbologyEnum.SymbologyCompactPDF417;
                case "micro pdf 417":
                case "micropdf417": return BarcodeSymbologyEnum.SymbologyMicroPDF417;
                case "macro pdf 417":
                case "macropdf417": return BarcodeSymbologyEnum.SymbologyMacroPDF417;
                // Plain "data matrix" maps to the ECC200 symbology. The no-space form "datamatrix"
                // is handled only if the model's own parsing accepts it.
                case "data matrix": return BarcodeSymbologyEnum.SymbologyDataMatrix232006;// 2-D Matrix";
                case "gs1 data matrix":
                case "gs1datamatrix": return BarcodeSymbologyEnum.SymbologyGS1DataMatrix;
                case "qrcode": return BarcodeSymbologyEnum.SymbologyQRCode;
                case "gs1 qr code":
                case "gs1qrcode": return BarcodeSymbologyEnum.SymbologyGS1QRCode;
                case "micro qr code":
                case "microqrcode": return BarcodeSymbologyEnum.SymbologyMicroQRCode;
            }

            return BarcodeSymbologyEnum.NA;
        }

        static ElementModel ConvertTemplateObjectToMessageElement(OBTemplateObject obj, SubstrateModel substrate, MessageModel.PrintheadData printheadData, Dictionary<PrinterModel, List<VariableToAutoData>> variableToAutoDataList,
            int x, int y, float unitConvertFactor, string targetFolder)
        {
            ElementModel result = null;
            PrintheadTypeModel printheadType = null;
            if (printheadData != null)
            {
                printheadType = printheadData.Printhead.GetPrintheadType();
            }
            
            if (obj is OBLine)
            {
                OBLine line = obj as OBLine;
                // The start is the jet offset from the printhead lookup. The end is the template
                // coordinate converted straight to dots.
                int startX = x;
                int startY = y;
                int endX = (int)Math.Round(line.EndPoint.X * unitConvertFactor * printheadData.DpiX);
                int endY = (int)Math.Round(line.EndPoint.Y * unitConvertFactor * printheadData.DpiY);
                // Ends are swapped so the line runs left to right. A vertical line is ordered
                // bottom-Y first.
                if (startX > endX)
                {
                    int temp = startX;
                    startX = endX;
                    endX = temp;
                    temp = startY;
                    startY = endY;
                    endY = temp;
                }
                else if (startX == endX)
                {
                    if (startY > endY)
                    {
                        int temp = startY;
                        startY = endY;
                        endY = temp;
                    }
                }
                int lineThickness = (int)Math.Round(line.Thickness * unitConvertFactor * printheadData.DpiY);
                // Any thickness that rounds to zero is drawn one dot thick.
                if (lineThickness <= 0)
                    lineThickness = 1;
                // This is an inclusive dot count: x from 10 to 19 gives 10. The size is then
                // raised to at least the thickness, so a flat line is still one stroke thick.
                int width = Math.Abs(endX - startX + 1);
                int heigth = Math.Abs(endY - startY + 1);
                if (width < lineThickness)
                    width = lineThickness;
                if (heigth < lineThickness)
                    heigth = lineThickness;

                Point loc = new Point(Math.Min(startX, endX), Math.Min(startY, endY));

                GraphicElementModel drawLine = new GraphicElementModel(printheadData);
                drawLine.Location = loc;
                if (startX == endX || startY == endY)
                {
                    drawLine.SourceGraphicFileNameHint = GraphicElementModel.GenerateOrionGraphicType_HorzVertLine();
                }
                else
                {
                    // After the swap the start is on the left. The flag is true when the start has
                    // the larger Y.
                    bool startTopLeft = (startY > endY);
                    drawLine.SourceGraphicFileNameHint = GraphicElementModel.GenerateOrionGraphicType_Line(lineThickness, startTopLeft);
                }
                drawLine.GraphicSize = new Size(width, heigth);
                result = drawLine;
            }
            else if (obj is OBBox)
            {
                OBBox box = obj as OBBox;
               
                // Box thickness uses vertical dpi for all four sides.
                int lineThickness = (int)Math.Round(box.Thickness * unitConvertFactor * printheadData.DpiY);
                if (lineThickness <= 0)
                    lineThickness = 1;
                int width = (int)Math.Round(box.Size.Width * unitConvertFactor * printheadData.DpiX);
                int heigth = (int)Math.Round(box.Size.Height * unitConvertFactor * printheadData.DpiY);
                if (width < lineThickness)
                    width = lineThickness;
                if (heigth < lineThickness)
                    heigth = lineThickness;

                GraphicElementModel drawLine = new GraphicElementModel(printheadData);
                drawLine.Location = new Point(x, y);
                drawLine.SourceGraphicFileNameHint = GraphicElementModel.GenerateOrionGraphicType_Rectangle(lineThickness, false);
                drawLine.GraphicSize = new Size(width, heigth);
                result = drawLine;
            }
            else if (obj is OBImage)
            {
                OBImage image = obj as OBImage;
                string objFileName = SaveBase64ImageToFile(image.Base64ImageData, targetFolder, obj.Id);
                
                GraphicElementModel imgElement = new GraphicElementModel(printheadData);
                
                imgElement.Location = new Point(x, y);
                imgElement.KeepAspectRatio = true;
                imgElement.PrintheadSpan = true;
                imgElement.SourceGraphicFileNameHint = objFileName;
                
                // With both sizes given, the image is stretched to them. Otherwise it keeps its
                // own aspect ratio.
                if (image.Size.Width > 0 && image.Size.Height > 0)
                {
                    Size stretchSize = new Size((int)Math.Round(image.Size.Width * unitConvertFactor * printheadData.DpiX), 
                        (int)Math.Round(image.Size.Height * unitConvertFactor * printheadData.DpiY));
                    imgElement.GraphicSize = stretchSize;
                    imgElement.KeepAspectRatio = false;
                }
                
                result = imgElement;
            }
            else if (obj is OBBarcode)
            {
                OBBarcode barcode = (obj as OBBarcode);
                // Only "dynamic", in any case, makes the barcode take variable data. Every other
                // value is printed as a constant.
                bool conditionalExport = (barcode.ValueType.Equals("dynamic", StringComparison.InvariantCultureIgnoreCase));

                BarcodeSymbologyEnum barcodeType = ConvertOBBarcodeTypeToOrion(barcode.BarcodeType);
                if (barcodeType == BarcodeSymbologyEnum.NA)
                {
                    throw new Exception("Unsupported barcode type - " + barcode.BarcodeType);
                }

                // Dynamic barcodes also need a default value, which sets the auto data length.
                if (string.IsNullOrEmpty(barcode.DefaultValue))
                {
                    throw new Exception("Barcode data not set.");
                }

                int symbolHeight = (int)Math.Round(barcode.Size.Height * unitConvertFactor * printheadData.DpiY);
                int symbolWidth = (int)Math.Round(barcode.Size.Width * unitConvertFactor * printheadData.DpiX);
                int narrowBar = (int)Math.Round(barcode.XDimension * unitConvertFactor * printheadData.DpiX);
                // An XDimension that rounds to zero falls back to the whole symbol width. Either
                // value is then clamped to the printhead's range.
                if (narrowBar == 0 && symbolWidth != 0)
                    narrowBar = symbolWidth;

                // These defaults apply only when the printhead type is unknown.
                int minNarrowBarWidth = 2;
                int maxNarrowBarWidth = 50;

                if (printheadType != null)
                {
                    BarcodeSetting barcodeSetting = BarcodeElementModel.GetBarcodeSetting(barcodeType);
                    minNarrowBarWidth = barcodeSetting.GetMinNarrowBar(printheadType);
                    maxNarrowBarWidth = barcodeSetting.GetMaxNarrowBar(printheadType);
                }

                if (narrowBar > maxNarrowBarWidth)
                    narrowBar = maxNarrowBarWidth;
                if (narrowBar < minNarrowBarWidth)
                    narrowBar = minNarrowBarWidth;

                // Orion default point is left bottom                
                BarcodeElementModel barcodeElement = new BarcodeElementModel(printheadData);
                FontData hrFont = null;

                barcodeElement.Location = new Point(x, y);

                barcodeElement.BarcodeSymbology = barcodeType;
                barcodeElement.Data = barcode.DefaultValue;
                barcodeElement.BarcodeCheckDigit = barcode.CheckDigit;
                // Bearer bars are applied only for values 0 to 2. Other values keep the element's
                // default.
                if (barcode.BearerBars >= 0 && barcode.BearerBars <= 2)
                {
                    barcodeElement.BarcodeBearerBars = (BarcodeBearerBarsEnum)barcode.BearerBars;
                }

                if (barcode.HumanReadable != null && barcode.HumanReadable.Enabled)
                {
                    barcodeElement.BarcodeTextPosition = BarcodeTextPositionEnum.Below;
                    hrFont = CreateHRTextFont(barcode.HumanReadable.Size, printheadData.DpiY);
                    // The human-readable text height is added to the bar height, so the whole
                    // element covers the template's height plus the text.
                    symbolHeight = symbolHeight + hrFont.Height;
                    // Text goes above only when its X equals the barcode's X. Otherwise it goes
                    // below.
                    if (barcode.HumanReadable.Position.X == barcode.Position.X)
                    {
                        barcodeElement.BarcodeTextPosition = BarcodeTextPositionEnum.Above;
                    }
                }
                else
                {
                    barcodeElement.BarcodeTextPosition = BarcodeTextPositionEnum.NoText;
                    // set hr font to a controllable value 
                    hrFont = CreateHRTextFont(16, printheadData.DpiY);
                }
                barcodeElement.SetFontData(hrFont);

                barcodeElement.BarcodeHeight = symbolHeight;
                barcodeElement.BarcodeNarrowBar = narrowBar;

                if (barcodeType == BarcodeSymbologyEnum.SymbologyDataMatrix232006
                    || barcodeType == BarcodeSymbologyEnum.SymbologyGS1DataMatrix)
                {
                    // Orion DataMatrixFormat string name is same as Neodynamic control
                    string tmpFormat = DataMatrixFormat.dmfAutomatic.ToString();
                    if (barcode.MatrixCols > 0 && barcode.MatrixRows > 0)
                    {
                        // Rows and columns form a name like "16X16". Without both, automatic
                        // sizing is used.
                        tmpFormat = barcode.MatrixRows + "X" + barcode.MatrixCols;
                        DataMatrixFormat df = DataMatrixHelper.StringToDataMatrixFormat(tmpFormat);
                    }
                    barcodeElement.DataMatrixFormat = tmpFormat;
                }
                barcodeElement.UpdateQuietZone();
                if (barcodeElement.BarcodeQuietZone > 0)
                {
                    // A dynamic barcode keeps its quiet zone and is moved left by its width, and
                    // may cross into the previous printhead. Constant barcodes trim the quiet zone
                    // instead.
                    if (conditionalExport)
                    {
                        if (barcodeElement.Rotation == 0 || barcodeElement.Rotation == 180)
                        {
                            // adjust the starting printing position to right so the left quiet zone will be trimmed
                            Point pos = barcodeElement.Location;
                            pos.X -= barcodeElement.BarcodeQuietZone;
                            if (pos.X < 0)
                                barcodeElement.PrintheadSpan = true;
                            barcodeElement.Location = pos;
                        }
                    }
                    else
                    {
                        barcodeElement.TrimQuietZone = true;
                    }
                }

                if (conditionalExport)
                {
                    if (string.IsNullOrEmpty(barcode.VariableName))
                    {
                        throw new Exception("VariableName not specified for dynamic object.");
                    }

                    // Length -1 means the auto data length follows the default value's length.
                    SetElementAutoData(substrate, barcodeElement, barcode.VariableName, -1, variableToAutoDataList); // no length restriction for dynamic object
                }
                result = barcodeElement;
            }
            else if (obj is OBText)
            {
                OBText text = obj as OBText;
                bool conditionalExport = (text.ValueType.Equals("dynamic", StringComparison.InvariantCultureIgnoreCase));

                FontData tFont = ConvertOBFontToOrionFontData(text.Font, text.Size, conditionalExport, printheadData.DpiY);

                TextElementModel textElement = new TextElementModel(printheadData);
                textElement.Location = new Point(x, y);
                // An empty default prints "DEFAULT". For dynamic text this also fixes the auto
                // data length at 8.
                textElement.Data = (string.IsNullOrEmpty(text.DefaultValue) ? "DEFAULT" : text.DefaultValue);
                textElement.SetFontData(tFont);

                if (conditionalExport)
                {
                    if (string.IsNullOrEmpty(text.VariableName))
                    {
                        throw new Exception("VaribleName not specified for dynamic object.");
                    }

                    SetElementAutoData(substrate, textElement, text.VariableName, -1, variableToAutoDataList); // use default length
                }

                result = textElement;
            }
            else
            {
                throw new Exception(string.Format("Unsupported object type - {0}", obj.Id));
            }

            if (result != null)
            {
                // Every converted element may span printheads and is added to the printhead found
                // by the lookup.
                result.PrintheadSpan = true;
                printheadData.AddElement(result, true);
            }
            return result;
        }

        private static void SetElementAutoData(SubstrateModel substrate, ElementModel element, string variableName, int length, Dictionary<PrinterModel, List<VariableToAutoData>> variableToAutoDataList)
        {
            // Auto data is kept per printer, so a variable used on two printers gets its own index
            // on each.
            PrinterModel targetPrinter = element.PrintheadData.PrinterData.Printer;

            List<VariableToAutoData> vtaList = null;
            if (variableToAutoDataList.ContainsKey(targetPrinter))
            {
                vtaList = variableToAutoDataList[targetPrinter];
            }
            else
            {
                vtaList = new List<VariableToAutoData>();
                variableToAutoDataList.Add(targetPrinter, vtaList);
            }

            //check if variable already set to get auto data index
            int autoDataIndex = -1;
            // Reusing a variable on the same printer shares one index, and a single value fills
            // both elements.
            foreach (VariableToAutoData vta in vtaList)
            {
                if (variableName.Equals(vta.VariableName, StringComparison.InvariantCultureIgnoreCase))
                {
                    autoDataIndex = vta.AutoDataIndex;
                    break;
                }
            }
            if (autoDataIndex == -1)
            {
                //create one
                VariableToAutoData vta = new VariableToAutoData();
                // The first element to use a variable fixes the substrate name under which its
                // data is later looked up.
                vta.SubstrateName = substrate.Name;
                vta.VariableName = variableName;
                vta.AutoDataIndex = element.PrintheadData.PrinterData.GetNextAutoDataIndex();
                autoDataIndex = vta.AutoDataIndex;
                vtaList.Add(vta);
            }

            element.ElementType = ElementTypeEnum.AutoData;
            element.AutoDataIndex = autoDataIndex;
            // Example: Data "12345" gives a length of 6.
            element.AutoDataLength = (length > 0 ? length : element.Data.Length + 1); //the 1 addition is to make the xoff end flag matched
        }

        private struct VariableToAutoData
        {
            public string SubstrateName;
            public string VariableName;
            public int AutoDataIndex;
        }

        /// <summary>
        /// variable data request from Bartendar
        /// </summary>
        internal class OBVariableDataRequest
        {
            [JsonProperty(Order = 1)]
            public List<OBSequence> Sequences { get; set;}
            
            public void SortData()
            {
                // Sorts in place. Equal ids keep no guaranteed order.
                Sequences.Sort((a, b) => a.SequenceId.CompareTo(b.SequenceId));
            }
        }

        internal class OBSequence
        {
            //Number(), Indicates the Sequence Id of this sequence, this number is a signed 32-bit integer and must always be specified.

            //ObjectData: Array(), Contains an array of objectData objects which contain varying object data, this number is a signed 32-bit integer and must always be specified.
            //    Name: String(), Indicates the name of the object, this value corresponds to the “ItemName” attribute of a “VarDataObject” object within Bartendar,
            //      must always be present and not empty, and must match a name that exists in the current template.
            //    Data: Array(), Contains an array of elementData objects which contain varying data for each individual element of an object, this value must always be specified.
            //        Name: String(), Contains the name of the element, this value must always be specified and not empty and must match a name that exists for the object element.
            //        Data: String(), Contains the varying data for that element, this value must always be specified and must be an empty value if there is no varying data for this element
            //PrintQty: Number(), Indicates the print quantity assigned to this message, this is a signed 16-bit integer and will be 0 or greater.

            public OBSequence()
            {
                // Used when PrintQty is absent from the JSON, so a missing quantity prints once.
                PrintQty = 1; //default print only 1
            }
            [JsonProperty(Order = 1)]
            public int SequenceId { get; set; }

            [JsonProperty(Order = 2)]
            public List<OBTemplateData> ObjectData { get; set; }
            
            [JsonProperty(Order = 3)]
            public int PrintQty { get; set; }
        }

        internal class OBTemplateData
        {
            [JsonProperty(Order = 1)]
            public string TemplateName { get; set; }

            [JsonProperty(Order = 2)]
            public List<OBVariableDataItem> Data { get; set; }//VariableDataItem
        }

        internal class OBVariableDataItem
        {
            [JsonProperty(Order = 1)]
            public string VariableName { get; set; }
            
            [JsonProperty(Order = 2)]
            public string Value { get; set; }
        }

        internal class OBVariableDataResponse
        {
            [JsonProperty(Order = 1)]
            public int DelayInMilliseconds { get; set; }
            [JsonProperty(Order = 2)]
            public int SequenceId { get; set; }
        }

        /// <summary>
        /// template request from Bartendar
        /// </summary>
        internal class OBTemplateObjectConverter : JsonConverter<OBTemplateObject>
        {
            public override OBTemplateObject ReadJson(JsonReader reader, Type objectType, OBTemplateObject existingValue, bool hasExistingValue, JsonSerializer serializer)
            {
                var jo = JObject.Load(reader);
                // objectType is matched without regard to case. Unknown types become the base
                // object, which conversion later rejects as unsupported, recorded as a warning.
                var objType = (string)jo["objectType"];
                OBTemplateObject templateObject;

                switch (objType.ToLower())
                {
                    case "text":
                        templateObject = new OBText();
                        break;
                    case "line":
                        templateObject = new OBLine();
                        break;
                    case "box":
                        templateObject = new OBBox();
                        break;
                    case "image":
                    case "picture":
                        templateObject = new OBImage();
                        break;
                    case "barcode":
                        templateObject = new OBBarcode();
                        break;
                    default:
                        templateObject = new OBTemplateObject();
                        break;
                }

                // The populate step fills the concrete subtype's own properties from the same
                // JSON.
                serializer.Populate(jo.CreateReader(), templateObject);
                
                return templateObject;
            }

            public override void WriteJson(JsonWriter writer, OBTemplateObject value, JsonSerializer serializer)
            {
                serializer.Serialize(writer, value);
            }
        }

        internal class OBTemplateRequest
        {
            //PrintStationId: String(), Indicates the print station id to use for creation.this value is required and must match a print station id currently provided
            //  by BartendarNorleRioOrionController this string is required and not empty.
            [JsonProperty(Order = 1)]
            public string PrintStationId { get; set; }
            
            //Name: String(), Indicates the name of the template to display within the print head panel,
            //  this “PrintheadData.MessageName” attribute within the message file.this string is optional, and if not present,
            //  the name provided on the “url_template” or the template name will be placed into the “PrintheadData.MessageName” attribute.
            [JsonProperty(Order = 2)]
            public string Name { get; set; }
            
            //Templates: Array(), Contains an array of the "template" object type, this value is required and must at a minimum contain 1 element, furthermore
            //  all templates must exist for the same print node, which can be verified by the “PrintStationId” attribute provided with the main request and within the 'template.Substrate.PrintStationId' attribute.
            [JsonProperty(Order = 3)]
            public List<OBTemplate> Templates { get; set; }
        }

        internal class OBTemplate
        {
            //contains all values used to create objects
            //3.1: Name: String(), Indicates the name of the template to be processed, this attribute corresponds to the
            //substrate name that exists on the print node referenced by the “PrintNodeId” attribute within the main request.
            [JsonProperty(Order = 1)]
            public string Name { get; set; }

            //3.2: UnitOfMeasure: String(), Indicates the unit of measure used by the template, only the following values are valid 'millimeters', 'inches',
            //  and 'mils', and all values within this template and subsequent objects correspond to the unit of measure value. Note: this attribute is necessary in order to support multiple different units of measure.
            [JsonProperty(Order = 2)]
            public string UnitOfMeasure { get; set; }

            //3.3: Size: Object of "size" type, Contains the width and height of the template
            [JsonProperty(Order = 3)]
            public OBSize Size { get; set; }

            //3.6: Objects: Array() of "objects", Contains any or all of the possible object types defined within the this document, or no objects,
            //  use the valid JSON object structures defined for each object type. This value can contain 0 or more objects, however, 0 objects means no print will occur.
            [JsonProperty(Order = 6)]
            public List<OBTemplateObject> Objects { get; set; }
        }

        [JsonConverter(typeof(OBTemplateObjectConverter))]
        internal class OBTemplateObject
        {
            [JsonProperty(Order = 1)]
            public string Id { get; set; }//String(), Indicates the unique id of the object, this value is required and must be unique within the response in order to not overlap.
            
            [JsonProperty(Order = 2)]
            public OBPosition Position { get; set; }//, Position of rectangle, in units of measurement, with respect to the left-bottom of the template. (x=0, y=0)
        }

        internal class OBPosition
        {
            [JsonProperty(Order = 1)]
            public float X { get; set; }
            [JsonProperty(Order = 2)]
            public float Y { get; set; }
        }

        internal class OBLine : OBTemplateObject
        {
            [JsonProperty(Order = 1)]
            public OBSize Size { get; set; }//this value is required and must be greater than 0 for both “width” and “height”, if 1 attribute is 0,
                                            //it will be used as a line, which will be the width of the value in bold. Furthermore, the unit of measure used
                                            //will correspond to the value of the template unit of measure attribute, and if no unit of measure attribute is specified
                                            //at the template, overall value, the “UnitOfMeasure” main attribute will be used instead. Note: the provided value must be
                                            //limited to 3 decimal places for all values within this attribute.
            [JsonProperty(Order = 2)]
            public int Thickness { get; set; }
            
            //Optional object attribute “Thickness” which may be provided to set the line thickness from what is shown by the “size” attribute.
            
            [JsonProperty(Order = 2)]
            public OBPosition EndPoint { get; set; }//Optional object attribute 'endPoint’ which may be provided for a line object and if it is provided, the “Size” attribute
                                                    //of the “line” will not be used. The “endPoint” will have “x” and “y” values that will correspond to the absolute
                                                    //ending position of the line within the coordinate system and starting point within the template will correspond to same rules as using the size. Furthermore,
                                                    //the unit of measure used will correspond to the value of the template unit of measure attribute, and if no unit of measure attribute is specified at the template,
                                                    //the “UnitOfMeasure” main attribute will be used instead. Note: the provided values must limit to 3 decimal points and within the template to which the object lies.
        }

        internal class OBBox : OBTemplateObject
        {
            [JsonProperty(Order = 1)]
            public OBSize Size { get; set; }

            [JsonProperty(Order = 2)]
            public int Thickness { get; set; }
        }

        internal class OBImage : OBTemplateObject
        {
            //required, Size: Required object attribute which has "size" of the image, this value is required and must be greater than 0 for both “width”
            //  and “height”. Furthermore, the unit of measure used will correspond to the value of the template unit of measure attribute,
            //  and if no unit of measure attribute is specified at the template, overall value, the “UnitOfMeasure” main attribute will be used instead.
            //  Note: the provided value must limit to 3 decimal places for all values within this attribute.
            [JsonProperty(Order = 1)]
            public OBSize Size { get; set; }

            //Required object attribute “Base64ImageData” which is a string which contains the image within a base64 string.
            //  This string within the JSON will directly be reencoded and saved to the MID or message file named the object id with a .png extension.
            [JsonProperty(Order = 2)]
            public string Base64ImageData { get; set; }
        }

        internal class OBBarcode : OBTemplateObject
        {
            //type: string(), Barcode types which could be string types of: "Code128", "Code39", "Code93", "EAN 13", "EAN 8", "GS1 128",
            //  "ITF 14", "SCC 14", "SSCC 18", "Interleaved2Of5", "UPC A", "UPC E", "PDF 417", "Compact PDF417", "Micro PDF417", "Macro PDF417",
            //  "Data Matrix", "GS1 Data Matrix", "QRCode", "GS1 QR Code", "Micro QR Code".

            //size: Required object attribute with "size" of the barcode, both “width” and “height” of this value must be
            //  greater than 0. Furthermore, the unit of measure used will correspond to the value of the template unit of measure attribute,
            //  and if no unit of measure attribute is specified at the template, overall value, the “UnitOfMeasure” main attribute will be used instead.
            //  Note: the provided value must limit to 3 decimal places for all values within this attribute.
            [JsonProperty(Order = 1)]
            public string BarcodeType { get; set; }// 'Code128','Code39','Code93','EAN 13','EAN 8','GS1 128','ITF 14','SCC 14','SSCC 18','Interleaved2Of5','UPC A','UPC E','PDF 417','Compact PDF417','Micro PDF417','Macro PDF417','Data Matrix','GS1 Data Matrix','QRCode','GS1 QR Code','Micro QR Code',
            [JsonProperty(Order = 2)]
            public OBSize Size { get; set; }

            //XDimension: Required object attribute with “narrow bar”, this value must be greater than 0, and the unit of measure used will correspond
            //  to the value of the template unit of measure attribute, and if no unit of measure attribute is specified at the, template overall value,
            //  “UnitOfMeasure” main attribute will be used instead.Note: the provided value must limit to 3 decimal places for all values within this attribute.In addition,
            //  this value must not be greater than the size attribute of the heigth and must also be a valid range within the printheads which the barcode resides on. If no
            //  available range is found than a default will be provided within the Orion source engine, to which this value should equate to 2.
            [JsonProperty(Order = 3)]
            public float XDimension { get; set; }
        
            //Required object attribute "defaultValue", When “Dynamic” type is “Constant”, this value is the default string to be printed,
            //  otherwise this is the default test for the Filemarker software to print on the barcode location.
            [JsonProperty(Order = 4)]
            public string DefaultValue { get; set; }
            //Required object attribute "type", Whether to print actual default value or automatic string value ('Constant' or 'Dynamic').
            [JsonProperty(Order = 5)]
            public string ValueType { get; set; }
            //Required object attribute "variableName". When “type” is “Constant”, this must not be filled in and will be ignored.
            //  otherwise when “type” is “Dynamic”, this value will be required and will correspond to a filemarker attribute which must exist within the filemarker software.
            [JsonProperty(Order = 6)]
            public string VariableName { get; set; }

            //OPTIONAL object attribute “humanReadableInterpretation” which must be either “Above” or “Below” the barcode. If no value or “none”,
            //  will the value not be placed on the string. The below object attributes are only processed if this attribute is present:
            //humanReadableInterpretation: Optional object attribute “humanReadableInterpretation” which describes where the human readable value needs to be
            //  displayed in relation to the barcode, valid values are "Below", "Above", or "none" which will not create a human readable value.
            [JsonProperty(Order = 7)]
            public OBHumanReadable HumanReadable { get; set; }

            //OPTIONAL object attribute “matrixRows”, this value will be provided to set the center print head for the number of matrix entries in the rows. This string
            //  are only processed on barcode types ("type" for barcode attribute) are “Data Matrix”, “GS1 Data Matrix”, “QRCode”, “GS1 QR Code”, and “Micro QR Code”, otherwise it is ignored.
            [JsonProperty(Order = 8)]
            public int MatrixRows { get; set; }
            
            //OPTIONAL object attribute “matrixColumns”, this value will be provided to set the center print head for the number of matrix entries in the rows.
            //  This string are only processed on barcode types ("type" for barcode attribute) are “Data Matrix”, “GS1 Data Matrix”, “QRCode”, “GS1 QR Code”,
            //  and “Micro QR Code”, otherwise it is ignored
            [JsonProperty(Order = 9)]
            public int MatrixCols { get; set; }

            //OPTIONAL object attribute of “calculateCheckDigit” which must be “true” or “false” and indicates when “true” this barcode should have its check
            //  digit validated, this string is optional and will default to “false” value.
            [JsonProperty(Order = 10)]
            public bool CheckDigit { get; set; }
            //OPTIONAL object attribute of “addBearerBar” which must be “0”, “1”, or “2”, located at the “barcode” root.This value is optional and will
            //  only be used when the “barcode.type” are “Interleaved2Of5” or “ITF 14”. However, this will default to “0” if it is not providedOPTIONAL object attribute of “addBearerBar”
            //  which must be “0”, “1”, or “2”, located at the “barcode” root.This value is optional and will only be used when the “barcode.type” are
            //  “Interleaved2Of5” or “ITF 14”. However, this will default to “0” if it is not provided
            [JsonProperty(Order = 11)]
            public int BearerBars { get; set; }
        }

        internal class OBText : OBTemplateObject
        {
            //fontType, Required object attribute “fontType” which is the name of the font to be used
            [JsonProperty(Order = 1)]
            public string Font { get; set; }

            //fontSize, Required object attribute “fontSize” which is the integer used to describe the font size
            [JsonProperty(Order = 2)]
            public int Size { get; set; }

            //defaultValue, Required object attribute “defaultValue”. When “Dynamic” type is “Constant”, this value is the default string to be printed,
            //  otherwise this is the default test for the Filemarker software to print on the barcode location.
            [JsonProperty(Order = 3)]
            public string DefaultValue { get; set; }

            //type, Required object attribute “type”, and this may be either “Constant” or “Dynamic”
            [JsonProperty(Order = 4)]
            public string ValueType { get; set; }

            //variableName, Required object attribute “variableName”. When “type” is “Constant”, this must not be filled in and will be ignored.
            //  otherwise when “type” is “Dynamic”, this value will be required and will correspond to a filemarker attribute which must exist within the filemarker software.
            [JsonProperty(Order = 5)]
            public string VariableName { get; set; }
        }

        internal class OBHumanReadable
        {
            //ont, Required object attribute “font” which is the name of the font to be used
            [JsonProperty(Order = 1)]
            public string Font { get; set; }

            //size, Required object attribute “size” which is the integer used to describe the font size

            [JsonProperty(Order = 2)]
            public int Size { get; set; }
            
            //Enabled, Required object attribute “enabled” which may be “true” or “false”.  When “false” the human readable tag will not be placed, however the placement attribute will be respected
            //  and be used to placement even if “enabled” is “false”.
            [JsonProperty(Order = 3)]
            public bool Enabled { get; set; }
            
            //position, Required object attribute “position” which is the location to place the human readable value with respect to the template. The position will directly be calculated from these values
            //  with respect to barcode position. The left-bottom of this object will use this Position as the reference starting value to place. furthermore this value must be, equal to the x and y provided
            //  within the barcode attribute the human readable has been placed above, otherwise if not it will placed below, furthermore this human readable will always be placed at the same printhead.
            [JsonProperty(Order = 4)]
            public OBPosition Position { get; set; }
            
            //textValue, Not a JSON attribute however defined within this summary.  How this value contents will be defined by either the “type” attribute being “Constant”, this 'textValue' will contain the “defaultValue” attribute from the parent barcode object.
            //  Otherwise if “type” attribute is “Dynamic” then this value will contain the "ItemName" attribute from the barcode and will be used at the time of printing in order to support variable barcodes.
            [JsonProperty(Order = 5)]
            public string TextValue { get; set; }
        }

        /// <summary>
        /// hostGetPrintStations
        /// </summary>
        internal class OBPrintStations
        {
            [JsonProperty(Order = 1)]
            public List<OBPrintStation> PrintStations { get; set; }
        }

        internal class OBPrintStation
        {
            [JsonProperty(Order = 1)]
            public string Id { get; set; }
            [JsonProperty(Order = 2)]
            public string Name { get; set; }
            [JsonProperty(Order = 3)]
            public List<OBSurface> Surfaces { get; set; }
        }

        internal class OBSurface
        {
            [JsonProperty(Order = 1)]
            public string Id { get; set; }
            [JsonProperty(Order = 2)]
            public string Name { get; set; }
            [JsonProperty(Order = 3)]
            public OBSize Size { get; set; }
            [JsonProperty(Order = 4)]
            public List<OBController> Controllers;
        }

        internal class OBSize
        {
            [JsonProperty(Order = 1)]
            public float Width { get; set; }
            [JsonProperty(Order = 2)]
            public float Height { get; set; }
        }

        internal class OBController
        {
            [JsonProperty(Order = 1)]
            public string Id { get; set; }
            [JsonProperty(Order = 2)]
            public string Status { get; set; }
            [JsonProperty(Order = 3)]
            public string Name { get; set; }
            [JsonProperty(Order = 4)]
            public List<OBPrinthead> Printheads { get; set; }
        }

        internal class OBPrinthead
        {
            [JsonProperty(Order = 1)]
            public string Id { get; set; }
            [JsonProperty(Order = 2)]
            public string ModelName { get; set; }
            [JsonProperty(Order = 3)]
            public OBCapabilities Capablilities;
        }

        internal class OBCapabilities
        {
            [JsonProperty(Order = 1)]
            public float VerticalSizeInches { get; set; }
            [JsonProperty(Order = 2)]
            public int VerticalDpi { get; set; }
            [JsonProperty(Order = 3)]
            public int HorizontalDpi { get; set; }
        }

        private static string GenerateRequestString(string endPoint, bool isPost)
        {
            // Example: "POST\t/bartender/printStations/7/templates".
            return string.Format("{0}\t/{1}{2}", isPost ? "POST" : "GET", "bartender", endPoint);
        }

        public static RESTApiServerForm GuiForm { get => _guiForm; set => _guiForm = value; }
        public static RESTApiServer HostServer { private get => _hostServer; set => _hostServer = value; }

        public static long GetRequestIndex()
        {
            return HostServer.GetRequestIndex();
        }

        private static float InchToCM(float inch)
        {
            // Rounded to 2 places: 4 inches gives 10.16.
            return (float)Math.Round(inch * 2.54, 2);
        }

        private static float InchToCM(double inch)
        {
            return (float)Math.Round(inch * 2.54, 2);
        }

        public static string GetPrintStations(long index, out HttpStatusCode statusCode)
        {
            statusCode = HttpStatusCode.OK;
            string endpoint = GenerateRequestString("/print-stations", false);
            HostServer.PublishProgressInfo(index, endpoint, Color.Black, true, 0);

            List<OBPrintStation> outPrintStations = new List<OBPrintStation>();
            try
            {
                // The list is copied before iteration so the manager's collection is not
                // enumerated directly.
                List<PrintNodeModel> printNodes = new List<PrintNodeModel>(Host.PrintNodeManagerInstance.PrintNodes);
                foreach (PrintNodeModel node in printNodes)
                {
                    OBPrintStation station = new OBPrintStation();
                    station.Id = node.Id;
                    station.Name = node.Name;
                    station.Surfaces = new List<OBSurface>();

                    foreach (SubstrateModel substrate in node.Substrates)
                    {
                        OBSurface surface = new OBSurface();
                        surface.Id = substrate.Id;
                        surface.Name = substrate.Name;
                        surface.Size = new OBSize();
                        surface.Size.Width = InchToCM(substrate.Width);
                        surface.Size.Height = InchToCM(substrate.Height);
                        surface.Controllers = new List<OBController>();

                        PrinterModel printer = null;
                        OBController controller = null;
                        PrintheadTypeModel printheadType = null;
                        foreach (PrintheadModel head in substrate.Printheads)
                        {
                            printheadType = head.GetPrintheadType();
                            // A new controller entry starts whenever the printer changes between
                            // consecutive printheads. A printer that appears again after another
                            // one gets a second entry.
                            if (head.Printer != printer)
                            {
                                printer = head.Printer;
                                controller = new OBController();
                                controller.Id = printer.Id;
                                controller.Name = printer.PrettyName;
                                // Status is read at the time of the request: "Ready" if connected,
                                // else "Offline".
                                controller.Status = (printer.PrinterConnection.IsConnected() ? "Ready" : "Offline");
                                controller.Printheads = new List<OBPrinthead>();
                                surface.Controllers.Add(controller);
                            }

                            OBPrinthead ph = new OBPrinthead();
                            ph.Id = head.Index.ToString();
                            ph.ModelName = printheadType.DisplayName;
                            ph.Capablilities = new OBCapabilities()
                            {VerticalSizeInches = (float)Math.Round(printheadType.OrificeHeight, 3), VerticalDpi = (int)Math.Round(printheadType.DpiY), HorizontalDpi = (int)Math.Round(printheadType.DpiX)};
                            controller.Printheads.Add(ph);
                        }

                        station.Surfaces.Add(surface);
                    }

                    outPrintStations.Add(station);
                }

                OBPrintStations outPayload = new OBPrintStations() { PrintStations = outPrintStations };
                endpoint = JsonConvert.SerializeObject(outPayload, Formatting.Indented,
                        new JsonSerializerSettings { ContractResolver = new CamelCasePropertyNamesContractResolver() });
                HostServer.PublishProgressInfo(index, "Processed and Response:", Color.Blue, true, 0);
                HostServer.PublishProgressInfo(-1, endpoint, Color.BlueViolet, false, 40, 2);

            }
            catch (Exception ex)
            {
                statusCode = HttpStatusCode.InternalServerError;
                // On failure the body is a plain message, not JSON.
                endpoint = "Failed to prepare print station list - " + ex.Message;
            }

            return endpoint;
        }

        /// <summary>
        /// Indentation used when the request body is echoed to the progress log.
        /// </summary>
        public static int DATA_INDENT = 32;
    }
}
