/*
 * Declares the signatures the model uses for general errors, generated logs, colored log messages,
 * property changes with old and new value lists, and message prompts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorleRio.Orion.Utility;

namespace NorleRio.PrintMonitor.Model
{
    public delegate void GeneralErrorEventHandler(object sender, GeneralErrorEventArgs e);

    public delegate void LogGeneratedEventHandler(object sender, LogGeneratedEventArgs e);

    public delegate void LogMessageDelegate(String uiMessage, Boolean tcpMessage, Boolean toPrinter, Color foreColor);

    public delegate void PropertiesChangedHandler(object sender, object obj, PropertyList oldValues, PropertyList newValues);

    /// <summary>
    /// Because canceled is passed by ref, a handler can set it, and the raiser reads the result
    /// after the call.
    /// </summary>
    public delegate void ShowingInfoErrorWarningHandler(object sender, MessageBoxIcon type, String text, ref Boolean canceled);
}
