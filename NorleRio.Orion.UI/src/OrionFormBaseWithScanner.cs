using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Data;
using System.Windows.Forms;

using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    public partial class OrionFormBaseWithScanner : OrionFormBase 
    {
#region Barcode Scanner Support
        /// <summary>
        /// Initializes the Barcode Scanner codes
        /// </summary>
        public OrionFormBaseWithScanner()
        {
            InitializeComponent();
       }
           
            /// <summary>
            /// Processes the data received from the barcode scanner between the Start and End codes.
            /// </summary>
            /// <param name="scannedData">The data from barcode scanner</param>
            /// <returns>True if the data was processed</returns>
            protected virtual bool ProcessBarcodeScannedData(string scannedData) { return false; }

            /// <summary>
            /// Filters the keys, detecting the Start and End codes sent by the barcode scanner.
            /// </summary>
            /// <param name="msg"></param>
            /// <param name="keyData"></param>
            /// <returns></returns>
            protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
            {
                bool handled = false;

                // While the form is disabled, every command key is swallowed so it does not reach
                // the controls.
                if (!Enabled) return true;

                // Keys posted to the hidden text box come back through here. They pass straight to
                // the base so they are not read again as scanner input.
                if (msg.HWnd == scannedBarcodeTextBox.Handle)
                {
                    // Focus is on the barcodeScannedTextBox
                    Debug.Print(string.Format("Base.PROCESSCMDKEY - {0} WPARAM={1}  LPARAM={2}", msg.Msg, msg.WParam.ToString("X"), msg.LParam.ToString("X")));
                    return base.ProcessCmdKey(ref msg, keyData);
                }

                if (Enabled)
                {
                    //
                    // Check for Barcode Scanner input from a keypad
                    //
                    // handield = true = indicates these keys are processed by Barcode Scanner
                    handled = CheckAndParseKeypadInput(ref keyData);

                    // Keypad digits that are part of an Alt sequence leave keyData unchanged. A
                    // full sequence that maps to no control code still counts as handled.
                    if (keyData == Keys.None)
                    {
                        // is a special character patterns, processed (like unusual character)
                        handled = true;
                    }
                    else if (keyData == (Keys.H | Keys.Control))
                    {
                        // Start code encountered, begin barcode scanning mode
                        Debug.Print("Start Code - CTRL+H Detected");
                        _isBarcodeScanning = true;
                        // Focus moves to the form so the following scanner keys arrive here and do
                        // not go to the focused control.
                        Focus();
                        // Set the barcodeScannedTextBox to blank
                        scannedBarcodeTextBox.Text = string.Empty;
                        // Do not process the data character
                        handled = true;
                    }
                    else if (_isBarcodeScanning)
                    {
                        if (keyData == (Keys.M | Keys.Control))
                        {
                            // End code encountered, finish barcode entry
                            FlushBufferedKeypadBytes();
                            Debug.Print("End Code - CTRL+M Detected: " + scannedBarcodeTextBox.Text);
                            // End of Barcode Scanning Mode
                            string scannedData = scannedBarcodeTextBox.Text;
                            if(!ProcessBarcodeScannedData(scannedData))
                            {
                                Debug.Print(this.Name + " - Barcode Scanned Data not supported: " + scannedData);
                            }
                            handled = true;
                            _isBarcodeScanning = false;
                        }
                        else if (!handled)
                        {
                            // Buffered keypad bytes are written first, so mixed keypad and plain
                            // characters keep the order they were scanned in.
                            FlushBufferedKeypadBytes();
                            Debug.Print("Normal Char - Send to barcode text box: " + scannedBarcodeTextBox.Text);
                            // Normal char, send to barcodeScannedTextBox
                            handled = true;
                            scannedBarcodeTextBox.SelectionLength = 0;
                            // The caret moves to the end so the posted character is added after
                            // the text, not typed over a selection.
                            scannedBarcodeTextBox.SelectionStart = scannedBarcodeTextBox.Text.Length;
                            // The message is posted, not sent, so the character arrives after this
                            // handler returns. The hidden box then appends it like normal typing.
                            User32Api.PostMessage(scannedBarcodeTextBox.Handle, msg.Msg, msg.WParam, msg.LParam);
                        }
                    }
                }

                if (!handled)
                {
                    handled = base.ProcessCmdKey(ref msg, keyData);
                }
                return handled;
            }

            /// <summary>
            /// Checks if the input is Keypad values, and if true, converts them to CTRL-H (start) and CTRL-M (end).
            /// </summary>
            /// <param name="keyData">The scanned key.</param>
            /// <returns>True if the key is part of a keypad input sequence and was buffered</returns>
            private bool CheckAndParseKeypadInput(ref Keys keyData)
            {
                // Accepts NumLock, the Alt key-down pattern and Alt+NumPad0..9. Any other key
                // resets nothing and is ignored here.
                if (keyData == Keys.NumLock || keyData == (Keys.RButton | Keys.ShiftKey | Keys.Alt) ||
                    ((int)keyData >= (int)(Keys.NumPad0 | Keys.Alt) && (int)keyData <= (int)(Keys.NumPad9 | Keys.Alt)))
                {
                    // A NumLock that cannot close the keys so far starts a new sequence, and a key
                    // that cannot follow them drops them.
                    if (keyData == Keys.NumLock)
                    {
                        if (_bufferedKeypadKeys.Count < 3 || _bufferedKeypadKeys[1] != (Keys.RButton | Keys.ShiftKey | Keys.Alt))
                        {
                            _bufferedKeypadKeys.Clear();
                        }
                    }
                    else if (_bufferedKeypadKeys.Count == 0 ||
                        (_bufferedKeypadKeys.Count == 1 && keyData != (Keys.RButton | Keys.ShiftKey | Keys.Alt)))
                    {
                        _bufferedKeypadKeys.Clear();
                        return true;
                    }

                    // Add this key to the buffered list
                    _bufferedKeypadKeys.Add(keyData);

                    // Check for Keypad Input            
                    if (_bufferedKeypadKeys.Count > 3)
                    {
                        // A sequence is complete only when it opens with NumLock plus Alt and
                        // closes with NumLock. Until then the keys keep collecting.
                        if (_bufferedKeypadKeys[0] == Keys.NumLock &&
                            _bufferedKeypadKeys[1] == (Keys.RButton | Keys.ShiftKey | Keys.Alt) &&
                            _bufferedKeypadKeys[_bufferedKeypadKeys.Count - 1] == Keys.NumLock)
                        {
                            // Indeed this is a Keypad Input pattern, convert it to byte value, and if recognized change the keyData value
                            // to the appropriate Control Character for Start, End
                            int keypadValue = ParseKeypadByte(_bufferedKeypadKeys, 0, _bufferedKeypadKeys.Count);
                            Debug.Print("Keypad Input: 0x" + keypadValue.ToString("X2") + " " + keypadValue);

                            _bufferedKeypadKeys.Clear();

                            // A value of 0, or the -1 that ParseKeypadByte returns on failure, is
                            // dropped.
                            if (keypadValue > 0)
                            {
                                // Keypad 8 and 13 stand for the start and end codes and are turned
                                // into Ctrl+H and Ctrl+M.
                                if (keypadValue == 8)
                                {
                                    keyData = Keys.H | Keys.Control;
                                }
                                else if (keypadValue == 13)
                                {
                                    keyData = Keys.M | Keys.Control;
                                }
                                else if (_isBarcodeScanning)
                                {
                                    // Bytes are only collected between the start and end codes.
                                    // Outside scanning mode they are discarded.
                                    _bufferedKeypadBytes.Add((byte)keypadValue);
                                }
                            }
                        }
                    }
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Converts one scanned data set from a byte to an integer
            /// </summary>
            /// <param name="keys">The buffered keydata</param>
            /// <param name="startIndex">The starting index of this data set in keys.</param>
            /// <param name="count">The number of keys buffered.</param>
            /// <returns></returns>
            private int ParseKeypadByte(System.Collections.Generic.IList<Keys> keys, int startIndex, int count)
            {
                int val = -1;

                // Needs at least NumLock, Alt, one digit and NumLock. Entries without the Alt flag
                // are skipped as non-digits.
                if (count > 3)
                {
                    if (keys[startIndex] == Keys.NumLock &&
                        keys[startIndex + 1] == (Keys.RButton | Keys.ShiftKey | Keys.Alt) &&
                        keys[startIndex + count - 1] == Keys.NumLock)
                    {
                        // Enclosing sequence matches - Parse the Keypad byte
                        val = 0;
                        for (int idx = startIndex + 2; idx < startIndex + count; idx++)
                        {
                            if (keys[idx].HasFlag(Keys.Alt))
                            {
                                // Removing Alt leaves NumPad0..9, which are 0x60..0x69, so
                                // subtracting 0x60 gives the digit. For example Alt+NumPad1,
                                // NumPad3 gives 13.
                                int digit = ((int)keys[idx] & ~(int)Keys.Alt) - 0x60;  // Keypad 0..9 and Alt translates to a Key value from (262240 .. 262249)
                                val = (val * 10) + digit;
                            }
                        }
                    }
                }
                return val;
            }

            /// <summary>
            /// Converts the scanned data set into text.
            /// </summary>
            private void FlushBufferedKeypadBytes()
            {
                // Process input from bytes from the barcode scanner
                if (_bufferedKeypadBytes.Count > 0)
                {
                    if (_barcodeScannerEncoding == null)
                    {
                    // The encoding is looked up once and reused for later scans.
                    _barcodeScannerEncoding = Host.Settings.GetBarcodeScannerEncoding();
                }
                    string str = _barcodeScannerEncoding.GetString(_bufferedKeypadBytes.ToArray());
                    scannedBarcodeTextBox.Text = scannedBarcodeTextBox.Text + str;
                    Debug.Print("Keypad Input data: " + str);
                    _bufferedKeypadBytes.Clear();
                }
            }
#endregion Barcode Scanner Support
        }
}
