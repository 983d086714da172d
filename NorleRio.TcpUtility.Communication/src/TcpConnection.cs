/*
 * Runs one TCP session through a TcpClientWrapper and finds printers and database servers on the
 * LAN by UDP multicast, reporting each step through six events. Initialize stores the address and
 * port that Connect reports, configures the wrapper and attaches a print-complete relay. Connect
 * reads the welcome text with ParseConnectWelcomeMessage, and SendTcpCommand appends a newline
 * suffix to each command. Each operation raises a connecting or requesting event, does the work,
 * then raises a completed event carrying input, output, any exception and a timing line. The two
 * discovery methods walk the adapters from GetNICAdapters, multicast a search string and collect
 * replies until a per-adapter timeout.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using NorleRio.Orion.Utility;
using System.Diagnostics;

namespace NorleRio.TcpUtility.Communication
{
	/// <summary>
	/// Holds one wrapper for its whole lifetime; the connection state lives there, and this class
	/// adds logging events, welcome parsing and UDP discovery around it.
	/// </summary>
	public class TcpConnection
	{
		#region Events
		/// <summary>
		/// Multicast by GetOnlinePrinters as UTF-8 bytes, trailing newline included.
		/// </summary>
		private const string _udpPrinterSearchMulticastString = "Orion Search\n";
		/// <summary>
		/// Multicast by GetDBServers; replies are parsed by DBServerUdpData.SetData.
		/// </summary>
		private const string _udpDBServerSearchMulticastString = "Orion DB Server Search: TcpUtility\n";

		public delegate void TcpConnectionEventHandler(object sender, TcpConnectionEventArgs e);

		/// <summary>
		/// The backing fields are private, so the protected Notify methods are the only way these
		/// events are raised; each add or remove stores a newly combined delegate.
		/// </summary>
		private TcpConnectionEventHandler Connecting_EventHandler;
		public event TcpConnectionEventHandler TcpConnectingEvent
		{
			add { Connecting_EventHandler = (TcpConnectionEventHandler)Delegate.Combine(Connecting_EventHandler, value); }
			remove { Connecting_EventHandler = (TcpConnectionEventHandler)Delegate.Remove(Connecting_EventHandler, value); }
		}
		private TcpConnectionEventHandler ConnectCompleted_EventHandler;
		public event TcpConnectionEventHandler TcpConnectCompletedEvent
		{
			add { ConnectCompleted_EventHandler = (TcpConnectionEventHandler)Delegate.Combine(ConnectCompleted_EventHandler, value); }
			remove { ConnectCompleted_EventHandler = (TcpConnectionEventHandler)Delegate.Remove(ConnectCompleted_EventHandler, value); }
		}
		private TcpConnectionEventHandler Requesting_EventHandler;
		public event TcpConnectionEventHandler TcpRequestingEvent
		{
			add { Requesting_EventHandler = (TcpConnectionEventHandler)Delegate.Combine(Requesting_EventHandler, value); }
			remove { Requesting_EventHandler = (TcpConnectionEventHandler)Delegate.Remove(Requesting_EventHandler, value); }
		}
		private TcpConnectionEventHandler RequestCompleted_EventHandler;
		public event TcpConnectionEventHandler TcpRequestCompletedEvent
		{
			add { RequestCompleted_EventHandler = (TcpConnectionEventHandler)Delegate.Combine(RequestCompleted_EventHandler, value); }
			remove { RequestCompleted_EventHandler = (TcpConnectionEventHandler)Delegate.Remove(RequestCompleted_EventHandler, value); }
		}
		private TcpConnectionEventHandler UdpRequesting_EventHandler;
		public event TcpConnectionEventHandler UdpRequestingEvent
		{
			add { UdpRequesting_EventHandler = (TcpConnectionEventHandler)Delegate.Combine(UdpRequesting_EventHandler, value); }
			remove { UdpRequesting_EventHandler = (TcpConnectionEventHandler)Delegate.Remove(UdpRequesting_EventHandler, value); }
		}
		private TcpConnectionEventHandler UdpRequestCompleted_EventHandler;
		public event TcpConnectionEventHandler UdpRequestCompletedEvent
		{
			add { UdpRequestCompleted_EventHandler = (TcpConnectionEventHandler)Delegate.Combine(UdpRequestCompleted_EventHandler, value); }
			remove { UdpRequestCompleted_EventHandler = (TcpConnectionEventHandler)Delegate.Remove(UdpRequestCompleted_EventHandler, value); }
		}
		#endregion

		#region Static Methods and Properties
		/// <summary>
		/// Returns true only when a positive head count precedes "Connected" and the token after
		/// the last space contains a dot; the out values start as 0 and empty.
		/// </summary>
		static public bool ParseConnectWelcomeMessage(string welcomeMessage, out int headCount, out string ipAddress)
		{
			headCount = 0;
			ipAddress = string.Empty;

			// Sample:  2 Connected, your printer's IP address:  203.0.113.55

			if (welcomeMessage == null ||  welcomeMessage.Length == 0)
			{
				return false;
			}

			StringBuilder sb = new StringBuilder(welcomeMessage);
			
			// Orion returns "\n\r" for the welcome mesaage.
			while (sb.Length > 0 && (sb[sb.Length - 1] == '\r' || sb[sb.Length - 1] == '\n'))
			{
				sb.Remove(sb.Length - 1, 1); /// del '\r'
			}
			// Any run of trailing CR and LF characters, in either order, is removed first, so the
			// last token below is the address and not a line end.
			string temp = sb.ToString();

			// 2 Connected, your printer's IP address:  203.0.113.55
			int n = temp.IndexOf("Connected");

			// A value below 1 rejects both a missing word (-1) and the word at position 0, which
			// leaves no count in front of it.
			if (n < 1)
			{
				return false;
			}
			// Example: for "2 Connected, ..." n is 2 and the substring is "2 "; int.TryParse
			// accepts the trailing space under its default style, so headCount becomes 2.
			if (!int.TryParse( temp.Substring(0, n), out headCount))
			{
				headCount = 0;
			}
			// Out values set before a later false return stay set: headCount can be positive even
			// when the address check fails, and Connect tests headCount rather than the return
			// value.
			if (headCount < 1)
			{
				return false;
			}
			n = temp.LastIndexOf(' ');
			if (n == -1)
			{
				return false;
			}
			// The address is whatever follows the last space; only the presence of a dot is
			// checked, not that the text parses as an address.
			ipAddress = temp.Substring(n + 1);
			if (ipAddress.IndexOf('.') == -1)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns true and a type only when "Connected" is absent or at index 0 and " printer"
		/// occurs at index 13 or later.
		/// </summary>
		static public bool ParseConnectWelcomeMessage(string welcomeMessage, out string printerType)
		{
			printerType = string.Empty;

			// Sample:  "2 Connected, your printer's IP address:  203.0.113.55" (old)
			// New version: Sample:  "Mosaic Stream printer 2 Connected, your printer's IP address: 203.0.113.55"

			if (welcomeMessage == null || welcomeMessage.Length == 0)
			{
				return false;
			}

			StringBuilder sb = new StringBuilder(welcomeMessage);

			// Orion returns "\n\r" for the welcome mesaage.
			while (sb.Length > 0 && (sb[sb.Length - 1] == '\r' || sb[sb.Length - 1] == '\n'))
			{
				sb.Remove(sb.Length - 1, 1); /// del '\r'
			}
			string temp = sb.ToString();

			// The text is rejected whenever "Connected" appears after the first character.
			int n = temp.IndexOf("Connected");
			if (n > 0)
			{
				return false; // must be the first character.
			}

			n = temp.LastIndexOf(" printer");
			if (n < 13)
			{
				return false;
			}

			// Example: with " printer" at index 20, printerType is the 7 characters at indexes 13
			// to 19; an index below 13, including -1 when the word is absent, returned false
			// above.
			printerType = temp.Substring(13, n - 13);

			return true;
		}
		#endregion

		#region Fields
		/// <summary>
		/// Created once in the constructor and reused by every Initialize, Connect, Disconnect and
		/// command call.
		/// </summary>
		private TcpClientWrapper _tcpClient;
		private string _ipAddress; // reserved for both connect and connectTest. (not set to string.Empty while auto-scanning)
		private int _port;

		/// <summary>
		/// Appended to every command by SendTcpCommand before it goes to the wrapper.
		/// </summary>
		private string _commandSuffix = "\n";
		#endregion


		public TcpConnection()
		{
			// Do not do anything things involving UI in the construct.
			_tcpClient = new TcpClientWrapper();
		}

		#region Accessors
		public string IpAddress { get { return _ipAddress; } }
		public int Port { get { return _port; } }
		
		/// <returns>See DateTime.MinValue</returns>
		public DateTime LastActivityTime
		{
			get
			{
				if (_tcpClient != null)
				{
					return _tcpClient.LastActivityTime;
				}
				else
				{
					return DateTime.MinValue;
				}
			}
		}
		#endregion

		/// <summary>
		/// Can be called again to retarget; removing the handler before adding it leaves exactly
		/// one subscription however often this runs.
		/// </summary>
		public void Initialize(string ipAddress, int port, int commandTimeout)
		{
			// "0.0.0.0" is returned in Orion welcome message when all printers are connection.
			if (ipAddress == null || ipAddress == "0.0.0.0")
			{
				// An empty address makes Connect fail at once with the invalid-address message
				// instead of attempting a connection.
				_ipAddress = string.Empty;
			}
			else
			{
				_ipAddress = ipAddress;
			}

			_port = port;
			// Zero is replaced by 4000 in the stored port that messages and the Port property
			// report.
			if (_port == 0)
			{
				_port = 4000;
			}

			_tcpClient.Initialize(ipAddress, port, commandTimeout);
			_tcpClient.PrintCompleteEventHandler -= new EventHandler(_tcpClient_PrintCompleteEventHandler); // prevent add-on more than once.
			_tcpClient.PrintCompleteEventHandler += new EventHandler(_tcpClient_PrintCompleteEventHandler);
		}
		/// <summary>
		/// Relays the wrapper's print-complete notification as a request-completed event whose
		/// output is the sender when it is a byte array, else null.
		/// </summary>
		void _tcpClient_PrintCompleteEventHandler(object sender, EventArgs e)
		{
			NotifyTcpRequestCompleted(null, sender as byte[], null, string.Empty);
		}

		/// <summary>
		/// Reports failure through the completed event and a false result; the exception is
		/// rethrown only when throwException is set.
		/// </summary>
		public bool Connect(int timeout, bool throwException = false)
		{
			string uiMessage;
			string welcomeMsg = string.Empty;
			int printerHeadCount;
			string printerIp = string.Empty;
			string printerType = string.Empty;
			Exception ex = null;
			byte[] input = null;
			byte[] output = null;

			bool ret = false;

			Stopwatch sw = new Stopwatch();

			try
			{
				uiMessage = ThisUtils.GetResourceString("TCPCMD_CONNECT", _ipAddress, _port);
				NotifyTcpConnecting(null, uiMessage);

				// Force the app to stop if connecting when no TCP/IP address has been provided, eg. A customer
				// send a bad DB file with empty printer(s) index of BOARD_NETWORK_INFO_TABLE.
				if ("".Equals(_ipAddress))
				{
					// Thrown inside the try so this case takes the same route as any other connect
					// error.
					throw new Exception(ThisUtils.GetResourceString("TCPCMD_CONNECT_INVALIDIPADDRESS"));
				}
				
				// The stopwatch covers only the wrapper connect, so a failure before it leaves the
				// elapsed time at zero.
				sw.Start();
				_tcpClient.Connect(out welcomeMsg, timeout);
				sw.Stop();
				// The return value is ignored; a zero head count means the first format did not
				// match, so the type-bearing format is tried. Parsed values go no further; only
				// the raw welcome text travels on.
				ParseConnectWelcomeMessage(welcomeMsg, out printerHeadCount, out printerIp);
				if(printerHeadCount == 0)
				{
					ParseConnectWelcomeMessage(welcomeMsg, out printerType);
				}

				// Listeners receive the welcome text as UTF-8 bytes in the event's output.
				output = Encoding.UTF8.GetBytes(welcomeMsg);

				uiMessage = string.Empty; // welcome message will be logged.
				ret = true;
			}
			catch (Exception e)
			{
				ex = e;
				uiMessage = ThisUtils.GetResourceString("TCPCMD_CONNECT_RET100", _ipAddress, e.Message);
			}
			// Only a non-empty message gets a line break before the timing line; on success the
			// timing line is the whole message.
			if(uiMessage != string.Empty)
			{
				uiMessage += "\r\n";
			}
			uiMessage += GetExecutionTimeString(sw.ElapsedMilliseconds);
			NotifyTcpConnectCompleted(input, output, ex, uiMessage);

			if (throwException && ex != null)
			{
				throw ex;
			}

			return ret;
		}
		/// <summary>
		/// Example: 1234 ms formats as "1,234" through the #,#.# pattern with group separators.
		/// </summary>
		private static string GetExecutionTimeString(float milliSeconds)
		{
			return string.Format("*** Execution time: {0:#,#.#} milliseconds ***", milliSeconds);
		}

		public bool IsConnected(bool sendBlankPacketTest)
		{
			return _tcpClient.IsConnected(sendBlankPacketTest);
		}

		public void Disconnect(bool throwException = false)
		{
			// Returns without raising any event when not connected, so the requesting and
			// completed events of a disconnect always come as a pair.
			if (!_tcpClient.IsConnected(false))
			{
				return;
			}

			string uiMessage;
			Exception ex = null;
			try
			{
				uiMessage = ThisUtils.GetResourceString("TCPCMD_DISCONNECT");
				NotifyTcpRequesting(null, uiMessage);

				_tcpClient.Disconnect();

				Thread.Sleep(200); // required.

				uiMessage = ThisUtils.GetResourceString("TCPCMD_DISCONNECT_RET0");
			}
			catch (Exception e)
			{
				ex = e;
				uiMessage = ThisUtils.GetResourceString("TCPCMD_DISCONNECT_RET100", e.Message);
			}
			// The dashed line separates sessions in logs; disconnect reports through the request
			// events, not the connect events.
			uiMessage += "\r\n" + new string('-', 80);
			NotifyTcpRequestCompleted(null, null, ex, uiMessage);

			if (throwException && ex != null)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Returns an empty list when no adapter qualifies, in which case both discovery methods
		/// send nothing and report zero found.
		/// </summary>
		static public List<System.Net.NetworkInformation.NetworkInterface> GetNICAdapters(string selectedAdapterDescription)
		{
			List<System.Net.NetworkInformation.NetworkInterface> nicAdapters = new List<System.Net.NetworkInformation.NetworkInterface>();

			NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
			foreach (NetworkInterface adapter in adapters)
			{
				// An adapter must support multicast, be up, have IPv4 properties, not be a VMware
				// virtual adapter and own a non-loopback IPv4 address (its joined groups are not
				// asked: Mono reports none on Linux). An empty or null description selects every such
				// adapter; otherwise only the case-insensitive match is returned.
				if (adapter.SupportsMulticast &&
					OperationalStatus.Up == adapter.OperationalStatus)
				{
					IPv4InterfaceProperties properties = adapter.GetIPProperties().GetIPv4Properties();
					if (properties != null)
					{
						if (!adapter.Description.StartsWith("VMWare Virtual", StringComparison.OrdinalIgnoreCase))
						{
							IPAddress ipAddress = IPAddress.None;

							IPInterfaceProperties adapterProperties = adapter.GetIPProperties();
							foreach (UnicastIPAddressInformation uip in adapterProperties.UnicastAddresses)
							{
								if (uip.Address.GetAddressBytes().Length == 4 && // must be IPV4
									!IPAddress.IsLoopback(uip.Address)) // exclude loop back address
								{
									ipAddress = uip.Address;
									break;
								}
							}

							// IPAddress does not overload ==, so this is a reference test; it
							// works because the variable keeps the IPAddress.None instance itself
							// until a matching address replaces it.
							if (ipAddress != IPAddress.None)
							{
								if (string.IsNullOrEmpty(selectedAdapterDescription) ||
										adapter.Description.Equals(selectedAdapterDescription, StringComparison.OrdinalIgnoreCase))
								{
									nicAdapters.Add(adapter);
								}
							} // end of binding IP address OK
						} // end of VMWare Virtual... \ valid check
					} // end of properties OK
				} // end of Multicast Address OK
			}
			return nicAdapters;
		}

		/// <summary>
		/// Returns the first non-loopback IPv4 unicast address in enumeration order, or the
		/// IPAddress.None instance itself, which callers compare by reference.
		/// </summary>
		public static IPAddress GetIPv4Address(NetworkInterface adapter)
		{
			IPInterfaceProperties adapterProperties = adapter.GetIPProperties();
			foreach (UnicastIPAddressInformation uip in adapterProperties.UnicastAddresses)
			{
				if (uip.Address.GetAddressBytes().Length == 4 && // must be IPV4
					!IPAddress.IsLoopback(uip.Address)) // exclude loop back address
				{
					return uip.Address;
				}
			}
			return IPAddress.None;
		}

		/// <summary>
		/// Sends text to the requesting event when input is true and to the request-completed event
		/// otherwise.
		/// </summary>
		private void LogData(string data, bool input)
		{
			if (input)
			{
				NotifyTcpRequesting(null, data);
			}
			else
			{
				NotifyTcpRequestCompleted(null, null, null, data);
			}
		}

		/// <summary>
		/// For each qualifying adapter, sends one multicast search, then listens on the group port
		/// until timeout milliseconds pass; an error on one adapter is logged and the scan moves to
		/// the next.
		/// </summary>
		public List<PrinterUdpData> GetOnlinePrinters(string groupIP, int groupPort, int timeout, string nic)
		{
			List<PrinterUdpData> dataList = new List<PrinterUdpData>();

			List<NetworkInterface> msNics = GetNICAdapters(nic);
			// The announced time is the worst case of timeout per adapter: 3000 ms on two adapters
			// is shown as 6 seconds.
			NotifyUdpRequesting(string.Format("*** Getting Online Printer List (Group IP: {0} Port={1} Timeout: {2:#.###} seconds)...", groupIP, groupPort, (double)timeout * msNics.Count / 1000));

			// Some computers have more than one NIC (some of them are from check out)
			// We have to make sure we use one that's properly configured.

			for(int i = 0; i < msNics.Count; i++)
			{
				NetworkInterface adapter = msNics[i];
				IPAddress localIP = GetIPv4Address(adapter);
				if (localIP != IPAddress.None)
				{
					// Each adapter gets its own full timeout window, measured from here.
					int startTC = Environment.TickCount;

					NotifyUdpRequesting(
						string.Format("NIC: {0}(IP={1}) ", adapter.Description, localIP.ToString()) +
						string.Empty);
					UdpClient udpClientSend = null;
					UdpClient udpClientReceive = null;
					IPEndPoint localEP = null;
					try
					{
						try
						{
							udpClientSend = new UdpClient();
							// ReuseAddress and non-exclusive use let other sockets bind the same
							// port, including the receiver created below.
							udpClientSend.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
							udpClientSend.ExclusiveAddressUse = false; 
							//1 step: send multicast
							udpClientSend.Ttl = 16; // Time-To-Live
							// Binding the sender to this adapter's address makes the search leave
							// through this adapter.
							udpClientSend.Client.Bind(new IPEndPoint(localIP, groupPort));
							byte[] sendBytes = Encoding.UTF8.GetBytes(_udpPrinterSearchMulticastString);
							udpClientSend.Send(sendBytes, sendBytes.Length, groupIP, groupPort);
							udpClientSend.Close();
							// Nulled after closing so the finally block only closes what is still
							// open.
							udpClientSend = null;

							//2 step: receive response
							udpClientReceive = new UdpClient();
							udpClientReceive.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
							udpClientReceive.ExclusiveAddressUse = false; 
							// Receive overwrites localEP with each sender's endpoint, which is how
							// the sender's address is read below.
							localEP = new IPEndPoint(IPAddress.Any, groupPort);
							udpClientReceive.Client.Bind(localEP);
							udpClientReceive.Client.ReceiveTimeout = 500; // (!) So non-responsive printer won't slow down the searching process; non-waiting.
							IPAddress multicastIPAddress = IPAddress.Parse(groupIP);
							// Joining with localIP limits group membership to this adapter.
							udpClientReceive.JoinMulticastGroup(multicastIPAddress, localIP);
						}
						catch (Exception ex)
						{
							NotifyUdpRequestCompleted(null, string.Format("Error creating the UDP Client:\r\n{0}", ex.ToString()));
							// Rethrowing skips the polling loop; the outer catch logs the error
							// again and the loop continues with the next adapter.
							throw ex; // checked already.
						}

						while (true)
						{
							// Polling Available means a datagram is read only when one is queued,
							// so Receive does not wait and the 500 ms timeout is only a backstop.
							if (udpClientReceive.Available > 0)
							{
								// Do not use Non-Blocking 
								byte[] response = udpClientReceive.Receive(ref localEP);
								string senderIp = localEP.Address.ToString();
								PrinterUdpData data = new PrinterUdpData();
								// Only replies that SetData accepts are kept; others are logged
								// and dropped.
								if (data.SetData(senderIp, response))
								{
									// Add MAC
									try
									{
										// Starting at 3 and tested with >= 0, the ARP lookup runs
										// up to 4 times with a 200 ms sleep after each empty
										// result, so a host with no entry costs about 800 ms of
										// this adapter's window.
										int tryCount = 3; // Win XP: somehow, need 3x.
										while (tryCount >= 0 &&
											string.IsNullOrEmpty(data.MACAddress))
										{
											data.MACAddress = User32Api.GetMACAddressFromARP(senderIp, "-");
											tryCount--;
											if (string.IsNullOrEmpty(data.MACAddress))
											{
												Thread.Sleep(200);
											}
										}
									}
									catch
									{
										// A lookup exception still keeps the printer, with fixed
										// text in place of the MAC.
										data.MACAddress = "Failed to get.";
									}

									dataList.Add(data);

									NotifyUdpRequestCompleted(null, string.Format("Response from [{0}]:\t {1}\n\tS/N: {2}\tMAC: {3}", senderIp, data.RawData, data.PrinterSN, data.MACAddress));
								}
								else
								{
									NotifyUdpRequestCompleted(null, string.Format("{0}\tInvalid: {1}", senderIp, data.RawData));
									NotifyUdpRequestCompleted(null, string.Format("Invalid Data from [{0}]:\t {1}", senderIp, data.RawData));
								}
							}

							// Checked after each poll, so at least one check for a queued reply is
							// made before leaving, even with a zero timeout.
							long timePassed = GeneralUtility.CalculateTickCount(startTC, Environment.TickCount);
							if (timePassed >= timeout)
							{
								break;
							}
							Thread.Sleep(25); // Faster NIC won't get other printer if "this" NIC finished.
						} // end of while (true)
					}
					catch (Exception ex)
					{
						NotifyUdpRequestCompleted(null, string.Format("Error in receive UDP Client response:\n{0}", ex.ToString()));
					}
					finally
					{
						// Close errors are swallowed so one adapter's cleanup cannot stop the scan
						// of the others.
						try
						{
							if (udpClientSend != null) { udpClientSend.Close(); }
							if (udpClientReceive != null) { udpClientReceive.Close(); }
						}
						catch
						{
							// Close() unexpectedly fails some times.
						}
					}
				} // end of each local IP.
			} // end of each NIC.

			NotifyUdpRequesting(string.Format("*** Get Online Printer List completed - {0} found.\r\n", dataList.Count));
			return dataList;
		}
		/// <summary>
		/// Same send-then-listen sequence, per-adapter timeout and error handling as
		/// GetOnlinePrinters, but with the database search string, DBServerUdpData parsing and no
		/// MAC lookup.
		/// </summary>
		public List<DBServerUdpData> GetDBServers(string groupIP, int groupPort, int timeout, string nic)
		{
			List<DBServerUdpData> dataList = new List<DBServerUdpData>();

			List<NetworkInterface> msNics = GetNICAdapters(nic);
			NotifyUdpRequesting(string.Format("*** Getting DB Server List (Group IP: {0} Port={1} Timeout: {2:#.###} seconds)...", groupIP, groupPort, (double)timeout * msNics.Count / 1000));

			// Some computers have more than one NIC (some of them are from check out)
			// We have to make sure we use one that's properly configured.

			for (int i = 0; i < msNics.Count; i++)
			{
				NetworkInterface adapter = msNics[i];
				IPAddress localIP = GetIPv4Address(adapter);
				if (localIP != IPAddress.None)
				{
					int startTC = Environment.TickCount;

					NotifyUdpRequesting(
						string.Format("NIC: {0}(IP={1}) ", adapter.Description, localIP.ToString()) +
						string.Empty);
					UdpClient udpClientSend = null;
					UdpClient udpClientReceive = null;
					IPEndPoint localEP = null;
					try
					{
						try
						{
							udpClientSend = new UdpClient();
							udpClientSend.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
							udpClientSend.ExclusiveAddressUse = false; 
							//1 step: send multicast
							udpClientSend.Ttl = 16; // Time-To-Live
							udpClientSend.Client.Bind(new IPEndPoint(localIP, groupPort));
							byte[] sendBytes = Encoding.UTF8.GetBytes(_udpDBServerSearchMulticastString);
							udpClientSend.Send(sendBytes, sendBytes.Length, groupIP, groupPort);
							udpClientSend.Close();
							udpClientSend = null;

							//2 step: receive response
							udpClientReceive = new UdpClient();
							udpClientReceive.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
							udpClientReceive.ExclusiveAddressUse = false; 
							localEP = new IPEndPoint(IPAddress.Any, groupPort);
							udpClientReceive.Client.Bind(localEP);
							udpClientReceive.Client.ReceiveTimeout = 500; // (!) So non-responsive printer won't slow down the searching process; non-waiting.
							IPAddress multicastIPAddress = IPAddress.Parse(groupIP);
							udpClientReceive.JoinMulticastGroup(multicastIPAddress, localIP);
						}
						catch (Exception ex)
						{
							NotifyUdpRequestCompleted(null, string.Format("Error creating the UDP Client:\r\n{0}", ex.ToString()));
							throw ex; // checked already.
						}

						while (true)
						{
							if (udpClientReceive.Available > 0)
							{
								// Do not use Non-Blocking 
								byte[] response = udpClientReceive.Receive(ref localEP);
								string senderIp = localEP.Address.ToString();
								DBServerUdpData data = new DBServerUdpData();
								if (data.SetData(senderIp, response))
								{
									dataList.Add(data);

									NotifyUdpRequestCompleted(null, string.Format("Response from [{0}]:\t {1}", senderIp, data.RawData));
								}
								else
								{
									NotifyUdpRequestCompleted(null, string.Format("Invalid Data from [{0}]:\t {1}", senderIp, data.RawData));
								}
							}

							long timePassed = GeneralUtility.CalculateTickCount(startTC, Environment.TickCount);
							if (timePassed >= timeout)
							{
								break;
							}
							Thread.Sleep(25); // Faster NIC won't get other printer if "this" NIC finished.
						} // end of while (true)
					}
					catch (Exception ex)
					{
						NotifyUdpRequestCompleted(null, string.Format("Error in receive UDP Client response:\n{0}", ex.ToString()));
					}
					finally
					{
						try
						{
							if (udpClientSend != null) { udpClientSend.Close(); }
							if (udpClientReceive != null) { udpClientReceive.Close(); }
						}
						catch
						{
							// Close() unexpectedly fails some times.
						}
					}
				} // end of each local IP.
			} // end of each NIC.

			NotifyUdpRequesting(string.Format("*** Get DB Server List completed - {0} found.\r\n", dataList.Count));
			return dataList;
		}

		/// <summary>
		/// Unlike Connect and Disconnect, any error is always rethrown, after the completed event
		/// has reported it.
		/// </summary>
		public bool SendTcpCommand(byte[] rawInput, out byte[] output, int timeout)
		{
			output = null;
			bool ret = false;

			string uiMessage = string.Empty;
			Exception ex = null;
			byte[] input = null;

			// Stays 0 when the wrapper never runs, for example when rawInput is null and building
			// the buffer throws.
			int commandTime = 0;
			try
			{
				byte[] suffix = Encoding.UTF8.GetBytes(_commandSuffix);
				// Example: a 5-byte command plus the one-byte newline suffix gives a 6-byte
				// buffer, with the command first and the suffix at index 5.
				input = new byte[rawInput.Length + suffix.Length];
				Array.Copy(rawInput, input, rawInput.Length);
				Array.Copy(suffix, 0, input, rawInput.Length, suffix.Length);

				NotifyTcpRequesting(input, string.Empty);
				// A false return from the wrapper becomes a timeout exception so it follows the
				// same reporting path as a thrown error.
				if (!_tcpClient.SendTcpCommand(input, out output, out commandTime, timeout))
				{
					throw new Exception(string.Format("Timeout! ({0:#,#} milliseconds)", timeout));
				}
				ret = true;
			}
			catch (Exception e)
			{
				uiMessage = e.Message;
				ex = e;
			}

			if (uiMessage != string.Empty)
			{
				uiMessage += "\r\n";
			}
			uiMessage += GetExecutionTimeString(commandTime);
			// Fires for success and failure alike, carrying the suffixed input and whatever output
			// the wrapper set.
			NotifyTcpRequestCompleted(input, output, ex, uiMessage);

			if(ex != null)
			{
				throw ex;
			}
			return ret;
		}

		/// <summary>
		/// Each Notify method builds fresh event args and swallows any exception a handler throws,
		/// so a failing listener cannot abort the operation that raised it.
		/// </summary>
		protected void NotifyTcpConnecting(byte[] input, string uiMessage)
		{
			if (Connecting_EventHandler != null)
			{
				try
				{
					Connecting_EventHandler(this, new TcpConnectionEventArgs(input, null, null, uiMessage));
				}
				catch
				{
				}
			}
		}

		protected void NotifyTcpConnectCompleted(byte[] input, byte[] output, Exception ex, string uiMessage)
		{
			if (ConnectCompleted_EventHandler != null)
			{
				try
				{
					ConnectCompleted_EventHandler(this, new TcpConnectionEventArgs(input, output, ex, uiMessage));
				}
				catch
				{
				}
			}
		}

		protected void NotifyTcpRequesting(byte[] input, string uiMessage)
		{
			if (Requesting_EventHandler != null)
			{
				try
				{
					Requesting_EventHandler(this, new TcpConnectionEventArgs(input, null, null, uiMessage));
				}
				catch
				{
				}
			}
		}
		protected void NotifyTcpRequestCompleted(byte[] input, byte[] output, Exception ex, string uiMessage)
		{
			if (RequestCompleted_EventHandler != null)
			{
				try
				{
					RequestCompleted_EventHandler(this, new TcpConnectionEventArgs(input, output, ex, uiMessage));
				}
				catch
				{
				}
			}
		}

		protected void NotifyUdpRequesting(string uiMessage)
		{
			if (UdpRequesting_EventHandler != null)
			{
				try
				{
					UdpRequesting_EventHandler(this, new TcpConnectionEventArgs(null, null, null, uiMessage));
				}
				catch
				{
				}
			}
		}
		/// <summary>
		/// Both scan methods pass null output, so UDP completed events carry only message text.
		/// </summary>
		protected void NotifyUdpRequestCompleted(byte[] output, string uiMessage)
		{
			if (UdpRequestCompleted_EventHandler != null)
			{
				try
				{
					UdpRequestCompleted_EventHandler(this, new TcpConnectionEventArgs(null, output, null, uiMessage));
				}
				catch
				{
				}
			}
		}

	}

	/// <summary>
	/// Contract for a log sink that takes the same input, output, exception and message values the
	/// events carry, plus a newLine flag and a Close call.
	/// </summary>
	public interface ICommunicationLogListener
	{
		void LogTcpRequesting(byte[] input, string uiMessage, bool newLine);
		void LogTcpRequestCompleted(byte[] input, byte[] output, Exception ex, string uiMessage, bool newLine);
		void Close();
	}
}
