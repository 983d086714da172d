/*
 * Edits a printer's network settings (display name, DHCP or static addressing, IP address, subnet
 * mask, default gateway and TCP port) as a child panel hosted in another container. SetData must
 * run first to supply the configuration model and the printer. PlugIn then subscribes to host and
 * printer events, shows the panel and calls SetUIData, which fills the controls while the
 * _inSetUIData flag stops change handlers from writing back. After that, each edit flows through
 * the change handlers into UpdateConfigurationDataFromUI. Static addresses are checked when each
 * field is left and again in ValidateData, by rules keyed on the first octet plus
 * ValidateIPAddress for subnet membership.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
	public partial class PrinterConfiguratorNetworkChildForm : Form, IPropertiesPanel, IPluginPanelChild
	{
        #region Component Designer generated code

        /// <summary>
        /// Constructor for the Form control.
        /// </summary>
        public PrinterConfiguratorNetworkChildForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#endregion

		#region Internal Properties
		/// <summary>
		/// Indicates if IP address is valid.
		/// </summary>
		public bool IPAddressValid
		{
			// Only SetUIData assigns this flag. It holds the result of the check made while
			// loading, and later edits in the address fields do not refresh it.
			get { return _ipAddressValue; }
			private set { _ipAddressValue = value; }
		}

		/// <summary>
		/// Indicates if subnet mask is valid.
		/// </summary>
		public bool SubnetMaskValid
		{
			get { return _subnetMaskValid; }
			private set { _subnetMaskValid = value; }
		}

		/// <summary>
		/// Indicates if Default Gateway is valid.
		/// </summary>
		public bool DefaultGatewayValid
		{
			get { return _defaultGatewayValid; }
			private set { _defaultGatewayValid = value; }
		}

		/// <summary>
		/// Indicates if port number is valid.
		/// </summary>
		public bool PortValid
		{
			// False when the stored port was outside the allowed range, or was not the default on
			// a printer that cannot change its port. In both cases SetUIData has already replaced
			// the shown value with the default.
			get { return _tcpPortNumberValid; }
			private set { _tcpPortNumberValid = value; }
		}

		private bool _ipAddressValue;
		private bool _subnetMaskValid;
		private bool _defaultGatewayValid;
		private bool _tcpPortNumberValid;
        #endregion

        #region Private Fields
		private PrinterModel _printer = null;
		private PrinterConfigurationModel _configuration = null;
		/// <summary>
		/// Starts true so that change events fired while InitializeComponent sets the port value,
		/// or while SetUIData fills the controls, never write into _configuration, which may still
		/// be null at that point. Only the last step of SetUIData sets it to false.
		/// </summary>
		private bool _inSetUIData = true;
		#endregion

        #region Private Events

        /// <summary>
        /// Shared TextChanged/ValueChanged handler for the name, the three address controls and the
        /// port. Every edit after loading rewrites the whole network section of the configuration.
        /// </summary>
        private void configurationDataValueChangedHandler(Object sender, System.EventArgs e)
		{
			if(!_inSetUIData)
				UpdateConfigurationDataFromUI();
		}

		/// <summary>
		/// Used by both radio buttons. It refreshes which controls are enabled before writing, so
		/// the address fields switch state as soon as the addressing mode changes.
		/// </summary>
		private void configurationDataValueChangedHandler2(Object sender, System.EventArgs e)
		{
            UpdateControlStatus();
            this.configurationDataValueChangedHandler(sender, e);
		}

		/// <summary>
		/// Runs when the IP field loses focus. Nothing is checked when the DHCP button holds focus
		/// or when the form has no active control. No handler here sets e.Cancel, so focus always
		/// moves on, and problems show only through the error provider and the prompt.
		/// </summary>
		private void ipIpAddressControl_Validating(object sender, System.ComponentModel.CancelEventArgs e)    
		{
			if (this.dhcpRadioButton.Focused)
			{
			}
			else if(this.ActiveControl != null)
			{
				if(this.staticIPRadioButton.Checked)
				{
					if(this.ValidateIPAddressAgainstSubnetAddress(true))
					{
						if(!this.ipIpAddressControl.AnyBlank &&
							this.defaultGatewayIpAddressControl.Blank)
						{
							byte[] bytes = this.ipIpAddressControl.GetAddressBytes();
							this.defaultGatewayIpAddressControl.Text = 
								string.Format("{0}.{1}.{2}.", bytes[0], bytes[1], bytes[2]);
						}
						this.ValidateDefaultGatewayAgainstIPAddressAndSubnetMask(true);
					}
				}
			}
		}

		
		private void subnetMaskIpAddressControl_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (this.dhcpRadioButton.Focused)
			{
			}
			else if(this.ActiveControl != null)
			{
				if(this.staticIPRadioButton.Checked)
				{
					// The mask is checked against the IP's class first. Only if that passes are
					// the IP and then the gateway re-checked, because a changed mask can move both
					// in or out of the subnet.
					if(this.ValidateSubnetAddressAgainstIPClass(true)) //if no errors, we continue
					{
						if(this.ValidateIPAddressAgainstSubnetAddress(true))
						{
							this.ValidateDefaultGatewayAgainstIPAddressAndSubnetMask(true);
						}
					}
				}
			}
		}

		private void defaultGatewayIpAddressControl_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (this.dhcpRadioButton.Focused)
			{
			}
			else if(this.ActiveControl != null)
			{
				if(this.staticIPRadioButton.Checked)
				{
					this.ValidateDefaultGatewayAgainstIPAddressAndSubnetMask(true);
				}
			}
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Returns true and copies the controls into _configuration only when ValidateData passes.
        /// GetData relies on this to decide between returning the model and returning null.
        /// </summary>
        private bool GetUIData(bool promptError)
		{
			if (ValidateData(promptError))
			{
				UpdateConfigurationDataFromUI();
				return true;
			}
			else
				return false;
		}

		private void UpdateControlStatus()
		{
			// The three address controls and their labels are editable only in static mode.
			bool enabled = staticIPRadioButton.Checked;
			ipAddressLabel.Enabled				  = enabled;
			this.ipIpAddressControl.Enabled			  = enabled;
			subnetMaskLabel.Enabled				  = enabled;
			this.subnetMaskIpAddressControl.Enabled	  = enabled;
			defaultGatewayLabel.Enabled			  = enabled;
			this.defaultGatewayIpAddressControl.Enabled = enabled;

            // The port can be edited only when both the host setting allows it and the printer
            // reports the SetNetworkPortNumber feature. This dereferences _printer, so SetData
            // must have run before this is called.
            bool b = (Host.Settings.EnablePortChange) && (_printer.IsFeatureSupported( Orion.Communication.PrinterFeatureEnum.SetNetworkPortNumber));
			portLabel.Enabled			= b;
			portNumericUpDown.Enabled	= b;

		}

		private void SetUIData()
		{
			_inSetUIData = true;

			// The name and the addresses below are read from the printer's own configuration, but
			// the addressing mode is read from _configuration, the model passed to SetData.
			string newValue = _printer.Configuration.GetProperty( PrinterConfigurationModel.NETWORK_CONFIGURATION_SECTION, 
																"pretty_name", 
																string.Empty );
			prettyNameTextBox.Text = newValue;

			if ( (_printer.LastConnected != null) && (_printer.LastConnected.Length > 0) )
				lastConnectedTextBox.Text = _printer.LastConnected;
			else
				lastConnectedTextBox.Text = string.Empty;

			lastConnectedTextBox.BackColor = this.BackColor;

			newValue = _configuration.GetProperty( PrinterConfigurationModel.NETWORK_CONFIGURATION_SECTION, 
											   "address_assignment", 
											   PrinterConfigurationHelper.AddressAssignmentValues[0] );
			// Any stored value other than "DHCP" (case-insensitive) selects static mode, including
			// the default taken from AddressAssignmentValues.
			if( newValue.Equals( "DHCP", System.StringComparison.OrdinalIgnoreCase ) == true )
			{
				dhcpRadioButton.Checked = true;
				ipIpAddressControl.Text = "...";
				subnetMaskIpAddressControl.Text = "...";
				defaultGatewayIpAddressControl.Text = "...";
			}
			else
			{
				staticIPRadioButton.Checked = true;
			}
	
			newValue = _printer.Configuration.GetProperty( PrinterConfigurationModel.NETWORK_CONFIGURATION_SECTION, 
															"network_address", 
															PrinterConfigurationHelper.BlankIpAddressValue );
			// A stored "-" or the blank address value is shown as "...", the form an address
			// control takes when all four fields are empty. The validators split on '.' and test
			// for empty parts, so they depend on this form.
			if ((newValue == "-") || (newValue == PrinterConfigurationHelper.BlankIpAddressValue))
				newValue = "...";

			ipIpAddressControl.Text = newValue;

			newValue = _printer.Configuration.GetProperty( PrinterConfigurationModel.NETWORK_CONFIGURATION_SECTION, 
															"subnet_mask", 
															PrinterConfigurationHelper.BlankIpAddressValue );
			if ((newValue == "-") || (newValue == PrinterConfigurationHelper.BlankIpAddressValue))
				newValue = "...";
			subnetMaskIpAddressControl.Text = newValue;

			newValue = _printer.Configuration.GetProperty( PrinterConfigurationModel.NETWORK_CONFIGURATION_SECTION, 
															"default_gateway", 
															PrinterConfigurationHelper.BlankIpAddressValue );
			if ((newValue == "-") || (newValue == PrinterConfigurationHelper.BlankIpAddressValue))
				newValue = "...";
			defaultGatewayIpAddressControl.Text = newValue;

			// TcpPortValues is used as [0] default, [1] minimum and [2] maximum. A stored port
			// outside [1]..[2] is replaced by the default and marked invalid.
			int iNewValue = _printer.Configuration.GetIntProperty( PrinterConfigurationModel.NETWORK_CONFIGURATION_SECTION, 
																   "tcp_port",
																   PrinterConfigurationHelper.TcpPortValues[0] );

			if( (iNewValue < PrinterConfigurationHelper.TcpPortValues[1]) ||
				(iNewValue > PrinterConfigurationHelper.TcpPortValues[2]) )
			{
				PortValid = false;
				portNumericUpDown.Value = (decimal)PrinterConfigurationHelper.TcpPortValues[0];
			}
			else
			{
				PortValid = true;
				portNumericUpDown.Value = (decimal)iNewValue;
			}

			// A printer that cannot change its port may only use the default. Any other stored
			// port is reset to the default and flagged invalid, even if it lies in range.
			if(!_printer.IsFeatureSupported(Orion.Communication.PrinterFeatureEnum.SetNetworkPortNumber))
			{
				if(iNewValue != PrinterConfigurationHelper.TcpPortValues[0])
				{
					PortValid = false;
					portNumericUpDown.Value = (decimal)PrinterConfigurationHelper.TcpPortValues[0];
				}
			}

			if(_printer.MacAddress == "")
				macAddressTextBox.Text = ThisUtils.GetResourceString("GLOBAL_UNKNOWN");
			else
				macAddressTextBox.Text = _printer.MacAddress;

			macAddressTextBox.BackColor = this.BackColor;
			// In static mode, the validity flags are computed with promptError false, so loading
			// never opens a dialog. A field with any empty part counts as invalid without running
			// the cross-checks. In DHCP mode all three address flags are simply true.
			if (this.staticIPRadioButton.Checked)
			{
				if (this.ipIpAddressControl.AnyBlank)
					this.IPAddressValid = false;
				else
					this.IPAddressValid = this.ValidateIPAddressAgainstSubnetAddress(false);
				if (this.subnetMaskIpAddressControl.AnyBlank)
					this.SubnetMaskValid = false;
				else
					this.SubnetMaskValid = this.ValidateSubnetAddressAgainstIPClass(false);
				if (this.defaultGatewayIpAddressControl.AnyBlank)
					this.DefaultGatewayValid = false;
				else
					this.DefaultGatewayValid = this.ValidateDefaultGatewayAgainstIPAddressAndSubnetMask(false);
			}
			else
			{
				this.DefaultGatewayValid = this.SubnetMaskValid = this.IPAddressValid = true;
			}
			UpdateControlStatus();
			// Clearing the flag last lets the control updates above, including those made by
			// UpdateControlStatus, pass without writing to the configuration.
			this._inSetUIData = false;	
		}

		/// <summary>
		/// Writes all six network keys every time. The address texts are stored even in DHCP mode,
		/// and the port is stored as the decimal value of the spin box.
		/// </summary>
		private void UpdateConfigurationDataFromUI()
		{
			if (_inSetUIData)
				return;

			_configuration.SetProperty( PrinterConfigurationModel.NETWORK_CONFIGURATION_SECTION, 
										"pretty_name", 
									    prettyNameTextBox.Text );

			if (this.dhcpRadioButton.Checked)
				_configuration.SetProperty( PrinterConfigurationModel.NETWORK_CONFIGURATION_SECTION, 
											"address_assignment", 
											"DHCP" );
			else
				_configuration.SetProperty( PrinterConfigurationModel.NETWORK_CONFIGURATION_SECTION, 
											"address_assignment", 
											"Static" );

			_configuration.SetProperty( PrinterConfigurationModel.NETWORK_CONFIGURATION_SECTION, 
										"network_address", 
										ipIpAddressControl.Text );

			_configuration.SetProperty( PrinterConfigurationModel.NETWORK_CONFIGURATION_SECTION, 
										"subnet_mask", 
										subnetMaskIpAddressControl.Text );

			_configuration.SetProperty( PrinterConfigurationModel.NETWORK_CONFIGURATION_SECTION, 
										"default_gateway", 
										defaultGatewayIpAddressControl.Text );
		
			_configuration.SetProperty( PrinterConfigurationModel.NETWORK_CONFIGURATION_SECTION, 
										"tcp_port", 
										portNumericUpDown.Value );
		}

		/// <summary>
		/// Checks the IP address and reports at most one error message. Blank checks come first,
		/// then a zero first octet. Next come rules by first octet: up to 126 needs a mask starting
		/// 255, 127 is rejected as loopback, 128–191 needs 255.255, 192–223 needs 255.255.255, and
		/// 224 or above is rejected. Last, ValidateIPAddress checks whether the IP is a network id,
		/// a broadcast address or outside the subnet. Returns false whenever static mode is off.
		/// </summary>
		private bool ValidateIPAddressAgainstSubnetAddress(bool promptError)
		{
			string[] ipAddressArray = ipIpAddressControl.Text.Split(new char[]{'.'});
			int firstByte = 0;
			// An empty first part, as in "...", leaves firstByte at 0 instead of failing in
			// Convert.ToInt32.
			if (ipAddressArray[0] != "")
				firstByte = Convert.ToInt32(ipAddressArray[0]);
			byte[] subnetBytes = {0,0,0,0};
			bool error = false;
			string message = string.Empty;
			Control focusControl = null;
			int focusField = 0;
			if(this.staticIPRadioButton.Checked == false)
				return false;
			if (this.ipIpAddressControl.Blank)
			{
				message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_BLANKIP");
				error = true;
				focusControl = this.ipIpAddressControl;
				focusField = 0;
			}
			else if(this.ipIpAddressControl.AnyBlank)
			{
				message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_BLANKBYTEINIP");
				error = true;
				focusControl = this.ipIpAddressControl;
				// Points at the first empty field. For "10..1.2" the parts are ["10", "", "1",
				// "2"], so focus goes to field 1.
				focusField = (ipAddressArray[0] == string.Empty) ? 0 : 
					(ipAddressArray[1] == string.Empty) ? 1 : 
					(ipAddressArray[2] == string.Empty) ? 2 : 3;
			}
			else if (firstByte == 0)
			{
				message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_IPSTARTWITHZERO");
				error = true;
				focusControl = this.ipIpAddressControl;
				focusField = 0;
			}
			else
			{
				if(this.subnetMaskIpAddressControl.IPAddress.ToString() != "0.0.0.0")
					try
					{
						// If the mask text cannot be parsed, the exception is ignored and
						// subnetBytes stays all zero. The first-byte test below then reports a
						// mask mismatch.
						subnetBytes = System.Net.IPAddress.Parse(
							this.subnetMaskIpAddressControl.Text).GetAddressBytes();
					}
					catch{}
				if (firstByte <= 126)
				{
					if(this.subnetMaskIpAddressControl.IPAddress.ToString() == "0.0.0.0")
					{
						this.subnetMaskIpAddressControl.Text = "255.0.0.0";
						focusControl = this.subnetMaskIpAddressControl;
						focusField = 0;
					}
					else if(subnetBytes[0] != 255)
					{
						message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_CLASSANOTSTART2");
						error = true;
						focusControl = this.ipIpAddressControl;
						focusField = 0;
					}

					// The subnet check runs after the mask test and overwrites its message and
					// focus when it finds a problem. The reported error is therefore the last one
					// found.
					int networkAddressType = ValidateIPAddress(this.ipIpAddressControl.IPAddress.ToString());
					if (networkAddressType < 1)
						; //do nothing
					else
					{
						error = true;
						focusControl = this.ipIpAddressControl;
						if (networkAddressType == 1)
						{
							message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_IPNETWORKID");
							focusField = 0;
						}
						else if (networkAddressType == 2)
						{
							message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_IPBROADCASTIP");
							focusField = 3;
						}
						else if (networkAddressType == 3)
						{
							message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_IPOUTOFSUBNETMASK");
							focusField = 0;
						}
					}
				}
				else if (firstByte == 127)
				{
					message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_IPLOOPBACKADDRESS");
					error = true;
					focusControl = this.ipIpAddressControl;
					focusField = 0;
				}
				else if (firstByte >= 128 && firstByte <= 191)
				{
					if(this.subnetMaskIpAddressControl.IPAddress.ToString() == "0.0.0.0")
					{
						this.subnetMaskIpAddressControl.Text = "255.255.0.0";
						focusControl = this.subnetMaskIpAddressControl;
						focusField = 0;
					}
					else if(subnetBytes[0] != 255 || subnetBytes[1] != 255)
					{
						message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_CLASSBNOTSTART255");
						error = true;
						focusControl = this.subnetMaskIpAddressControl;
						focusField = 0;
					}
					int networkAddressType = ValidateIPAddress(this.ipIpAddressControl.IPAddress.ToString());
					if (networkAddressType < 1)
						; //do nothing
					else
					{
						error = true;
						focusControl = this.ipIpAddressControl;
						if (networkAddressType == 1)
						{
							message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_IPNETWORKID");
							focusField = 0;
						}
						else if (networkAddressType == 2)
						{
							message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_IPBROADCASTIP");
							focusField = 3;
						}
						else if (networkAddressType == 3)
						{
							message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_IPOUTOFSUBNETMASK");
							focusField = 0;
						}
					}
				}
				else if (firstByte >= 192 && firstByte <= 223)
				{
					if(this.subnetMaskIpAddressControl.IPAddress.ToString() == "0.0.0.0")
					{
						this.subnetMaskIpAddressControl.Text = "255.255.255.0";
						focusControl = this.subnetMaskIpAddressControl;
						focusField = 0;
					}
					else if(subnetBytes[0] != 255 || subnetBytes[1] != 255 || subnetBytes[2] != 255)
					{
						message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_CLASSCNOTSTART255");
						error = true;
						focusControl = this.subnetMaskIpAddressControl;
						focusField = 0;
					}

					int networkAddressType = ValidateIPAddress(this.ipIpAddressControl.IPAddress.ToString());
					if (networkAddressType < 1)
						; //do nothing
					else
					{
						error = true;
						focusControl = this.ipIpAddressControl;
						if (networkAddressType == 1)
						{
							message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_IPNETWORKID");
							focusField = 0;
						}
						else if (networkAddressType == 2)
						{
							message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_IPBROADCASTIP");
							focusField = 0;
						}
						else if (networkAddressType == 3)
						{
							message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_IPOUTOFSUBNETMASK");
							focusField = 0;
						}
					}
				}
				else if (firstByte > 223 && firstByte < 240)
				{
					message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_CLASSDNOTALLOWED");
					error = true;
					focusControl = this.ipIpAddressControl;
					focusField = 0;
				}
				else if (firstByte > 239)
				{
					message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_CLASSENOTALLOWED");
					error = true;
					focusControl = this.ipIpAddressControl;
					focusField = 0;
				}
			}
			// Clears every error icon on the form before setting the new one, so at most one field
			// shows an error at a time. Each validator ends this way, so calling one clears icons
			// set by another.
			this.errorProvider.Clear();
			if (error)
			{
				if(focusControl != null)
				{
					this.errorProvider.SetError(focusControl, message);
				}

				if (promptError)
				{
					if (message != string.Empty)
					{
						// The specific message is wrapped in the FIXERROR prompt text. The
						// prompt's answer is ignored, and focus then goes to the offending field,
						// at the exact octet for address controls.
						string displayMsg = 
							ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_PROMPT_FIXERROR", message);

						if (GeneralUtility.YesToPrompt(this, displayMsg, true, null))
							; //do nothing
					}
					if (focusControl != null)
					{
						if(focusControl is IPAddressControlLib.IPAddressControl)
						{
							(focusControl as IPAddressControlLib.IPAddressControl).SetFieldFocus(focusField);
						}
						else
						{
							focusControl.Focus();
						}
					}
				}
			}
			return !error;
		}

		/// <summary>
		/// Checks the mask against the class of the IP's first octet. It stays silent while the IP
		/// is incomplete, because the IP check reports that case. When the mask is complete, it
		/// applies the same class and subnet rules as ValidateIPAddressAgainstSubnetAddress. First
		/// octets above 223 set no error here.
		/// </summary>
		private bool ValidateSubnetAddressAgainstIPClass(bool promptError)
		{
			string ipAddress = ipIpAddressControl.Text;
			string[] ipAddressArray = ipAddress.Split(new char[]{'.'});
			string subnetAddress = subnetMaskIpAddressControl.Text;
			string[] subnetAddressArray = subnetAddress.Split(new char[]{'.'});
			int firstByte = 0;
			if (ipAddressArray[0] != "")
				firstByte = Convert.ToInt32(ipAddressArray[0]);
			byte[] subnetBytes = {0,0,0,0};
			bool error = false;
			string message = string.Empty;
			Control focusControl = null;
			int focusField = 0;
			if(this.staticIPRadioButton.Checked == false)
				return false;
			if (this.ipIpAddressControl.Blank || this.ipIpAddressControl.AnyBlank)
			{
				//error already returned in ValidateIPAddressAgainstSubnetAddress()
			}
			else if(this.subnetMaskIpAddressControl.AnyBlank)
			{
				message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_BLANKBYTEINSUBNETMASK");
				error = true;
				focusControl = this.subnetMaskIpAddressControl;
				focusField = (subnetAddressArray[0] == "") ? 0 : 
					(subnetAddressArray[1] == "") ? 1 : 
					(subnetAddressArray[2] == "") ? 2 : 3;
			}
			else
			{
				// Only the parse is guarded by this test. The class checks below run whether or
				// not the mask was parsed. A mask that fails to parse sets error without a
				// message, so no prompt appears unless a later branch supplies one.
				if(this.subnetMaskIpAddressControl.IPAddress.ToString() != "0.0.0.0")
					try
					{
						subnetBytes = System.Net.IPAddress.Parse(
							this.subnetMaskIpAddressControl.Text).GetAddressBytes();
					}
					catch
					{
						error  = true;
					}
					if (firstByte <= 126)
					{
						if(this.subnetMaskIpAddressControl.IPAddress.ToString() == "0.0.0.0")
						{
							this.subnetMaskIpAddressControl.Text = "255.0.0.0";
							focusControl = this.subnetMaskIpAddressControl;
							focusField = 0;
						}
						else if(subnetBytes[0] != 255)
						{
							message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_CLASSANOTSTART2");
							error = true;
							focusControl = this.ipIpAddressControl;
							focusField = 0;
						}
						int networkAddressType = ValidateIPAddress(this.ipIpAddressControl.IPAddress.ToString());
						if (networkAddressType < 1)
							; //do nothing
						else
						{
							error = true;
							focusControl = this.ipIpAddressControl;
							if (networkAddressType == 1)
							{
								message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_IPNETWORKID");
								focusField = 0;
							}
							else if (networkAddressType == 2)
							{
								message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_IPBROADCASTIP");
								focusField = 3;
							}
							else if (networkAddressType == 3)
							{
								message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_IPOUTOFSUBNETMASK");
								focusField = 0;
							}
						}
					}
					else if (firstByte == 127)
					{
						message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_IPLOOPBACKADDRESS");
						error = true;
						focusControl = this.ipIpAddressControl;
						focusField = 0;
					}
					else if (firstByte >= 128 && firstByte <= 191)
					{
						if(this.subnetMaskIpAddressControl.IPAddress.ToString() == "0.0.0.0")
						{
							this.subnetMaskIpAddressControl.Text = "255.255.0.0";
							focusControl = this.subnetMaskIpAddressControl;
							focusField = 0;
						}
						else if(subnetBytes[0] != 255 || subnetBytes[1] != 255)
						{
							message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_CLASSBNOTSTART255");
							error = true;
							focusControl = this.subnetMaskIpAddressControl;
							focusField = 0;
						}
						int networkAddressType = ValidateIPAddress(this.ipIpAddressControl.IPAddress.ToString());
						if (networkAddressType < 1)
							; //do nothing
						else
						{
							error = true;
							focusControl = this.ipIpAddressControl;
							if (networkAddressType == 1)
							{
								message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_IPNETWORKID");
								focusField = 0;
							}
							else if (networkAddressType == 2)
							{
								message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_IPBROADCASTIP");
								focusField = 3;
							}
							else if (networkAddressType == 3)
							{
								message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_IPOUTOFSUBNETMASK");
								focusField = 0;
							}
						}
					}
					else if (firstByte >= 192 && firstByte <= 223)
					{
						if(this.subnetMaskIpAddressControl.IPAddress.ToString() == "0.0.0.0")
						{
							this.subnetMaskIpAddressControl.Text = "255.255.255.0";
							focusControl = this.subnetMaskIpAddressControl;
							focusField = 0;
						}
						else if(subnetBytes[0] != 255 || subnetBytes[1] != 255 || subnetBytes[2] != 255)
						{
							message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_CLASSCNOTSTART255");
							error = true;
							focusControl = this.subnetMaskIpAddressControl;
							focusField = 0;
						}
						int networkAddressType = ValidateIPAddress(this.ipIpAddressControl.IPAddress.ToString());
						if (networkAddressType < 1)
							; //do nothing
						else
						{
							error = true;
							focusControl = this.ipIpAddressControl;
							if (networkAddressType == 1)
							{
								message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_IPNETWORKID");
								focusField = 0;
							}
							else if (networkAddressType == 2)
							{
								message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_IPBROADCASTIP");
								focusField = 0;
							}
							else if (networkAddressType == 3)
							{
								message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_IPOUTOFSUBNETMASK");
								focusField = 0;
							}
						}
					}
				}
			this.errorProvider.Clear();
			if (error)
			{
				if(focusControl != null)
				{
					this.errorProvider.SetError(focusControl, message);
				}
				if (promptError)
				{
					if (message != string.Empty)
					{
						string displayMsg = 
							ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_PROMPT_FIXERROR", message);

						if (GeneralUtility.YesToPrompt(this, displayMsg, true, null))
							; //do nothing
					}
					if (focusControl != null)
					{
						if(focusControl is IPAddressControlLib.IPAddressControl)
						{
							(focusControl as IPAddressControlLib.IPAddressControl).SetFieldFocus(focusField);
						}
						else
						{
							focusControl.Focus();
						}
					}
				}
			}
			return !error;
		}

		private bool ValidateDefaultGatewayAgainstIPAddressAndSubnetMask(bool promptError)
		{
			string ipAddress = ipIpAddressControl.Text;
			string[] ipAddressArray = ipAddress.Split(new char[]{'.'});
			string defaultGatewayAddress = defaultGatewayIpAddressControl.Text;
			string[] defaultGatewayAddressArray = defaultGatewayAddress.Split(new char[]{'.'});
			int firstByte = 0;
			if (ipAddressArray[0] != "")
				firstByte = Convert.ToInt32(ipAddressArray[0]);
			bool error = false;
			string message = string.Empty;
			Control focusControl = null;
			int focusField = 0;
			if(this.staticIPRadioButton.Checked == false)
				return false;
			if (this.ipIpAddressControl.Blank || this.ipIpAddressControl.AnyBlank)
			{
				//do nothing
				//error already returned in ValidateIPAddressAgainstSubnetAddress()
			}
			else if(this.subnetMaskIpAddressControl.Blank || this.subnetMaskIpAddressControl.AnyBlank)
			{
				//do nothing
				//error already returned in ValidateSubnetAddressAgainstIPClass()
			}
			else
			{
				// A gateway with some octets filled and some empty is reported, with focus on its
				// first empty field.
				if(defaultGatewayIpAddressControl.Text != "..." && this.defaultGatewayIpAddressControl.AnyBlank)
				{
					message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_BLANKBYTEINGATEWAY");
					error = true;
					focusControl = this.defaultGatewayIpAddressControl;
					focusField = (defaultGatewayAddressArray[0] == "") ? 0 : 
						(defaultGatewayAddressArray[1] == "") ? 1 : 
						(defaultGatewayAddressArray[2] == "") ? 2 : 3;
				}
				else if(!this.defaultGatewayIpAddressControl.Blank && !this.defaultGatewayIpAddressControl.AnyBlank)
				{
					if (firstByte <= 126)
					{
						int defaultGatewayType = ValidateIPAddress(this.defaultGatewayIpAddressControl.IPAddress.ToString());
						if (defaultGatewayType < 1)
							; //do nothing
						else
						{
							error = true;
							focusControl = this.defaultGatewayIpAddressControl;
							if (defaultGatewayType == 1)
							{
								message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_IPNETWORKID");
								focusField = 0;
							}
							else if (defaultGatewayType == 2)
							{
								message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_IPBROADCASTIP");
								focusField = 3;
							}
							else if (defaultGatewayType == 3)
							{
								message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_IPOUTOFSUBNETMASK");
								focusField = 0;
							}
						}
					}
					else if (firstByte == 127)
					{
						// An IP starting with 127 makes any complete gateway fail with the
						// loopback message, which is shown on the gateway control.
						message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_IPLOOPBACKADDRESS");
						error = true;
						focusControl = this.defaultGatewayIpAddressControl;
						focusField = 0;
					}
					else if (firstByte >= 128 && firstByte <= 191)
					{
						int defaultGatewayType = ValidateIPAddress(this.defaultGatewayIpAddressControl.IPAddress.ToString());
						if (defaultGatewayType < 1)
							; //do nothing
						else
						{
							error = true;
							focusControl = this.defaultGatewayIpAddressControl;
							if (defaultGatewayType == 1)
							{
								message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_IPNETWORKID");
								focusField = 0;
							}
							else if (defaultGatewayType == 2)
							{
								message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_IPBROADCASTIP");
								focusField = 3;
							}
							else if (defaultGatewayType == 3)
							{
								message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_IPOUTOFSUBNETMASK");
								focusField = 0;
							}
						}
					}
					else if (firstByte >= 192 && firstByte <= 223)
					{
						int defaultGatewayType = ValidateIPAddress(this.defaultGatewayIpAddressControl.IPAddress.ToString());
						if (defaultGatewayType < 1)
							; //do nothing
						else
						{
							error = true;
							focusControl = this.defaultGatewayIpAddressControl;
							if (defaultGatewayType == 1)
							{
								message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_IPNETWORKID");
								focusField = 0;
							}
							else if (defaultGatewayType == 2)
							{
								message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_IPBROADCASTIP");
								focusField = 3;
							}
							else if (defaultGatewayType == 3)
							{
								message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_IPOUTOFSUBNETMASK");
								focusField = 0;
							}
						}
					}
				}
			}
			this.errorProvider.Clear();
			if (error)
			{
				if(focusControl != null)
				{
					this.errorProvider.SetError(focusControl, message);
				}
				if (promptError)
				{
					if (message != string.Empty)
					{
						string displayMsg = 
							ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_PROMPT_FIXERROR", message);

						if (GeneralUtility.YesToPrompt(this, displayMsg, true, null))
							; //do nothing
					}
					if (focusControl != null)
					{
						if(focusControl is IPAddressControlLib.IPAddressControl)
						{
							(focusControl as IPAddressControlLib.IPAddressControl).SetFieldFocus(focusField);
						}
						else
						{
							focusControl.Focus();
						}
					}
				}
			}
			return !error;
		}


		/// <summary>
		/// Classifies an address against the subnet formed by the current IP and mask. It returns
		/// -1 when either control is incomplete, 1 for the network id, 2 for the broadcast address,
		/// 0 for an address strictly between them and 3 otherwise. Both the IP and the gateway are
		/// tested this way.
		/// </summary>
		private int ValidateIPAddress(string address)
		{
			if (this.ipIpAddressControl.Blank || this.ipIpAddressControl.AnyBlank ||
				this.subnetMaskIpAddressControl.Blank || this.subnetMaskIpAddressControl.AnyBlank)
				return -1; //do nothing
			uint addressNumeric = GeneralUtility.InternetStringToNumber(address);
			uint ipNumeric = GeneralUtility.InternetStringToNumber(this.ipIpAddressControl.Text);
			uint subNumeric = GeneralUtility.InternetStringToNumber(this.subnetMaskIpAddressControl.Text);
			uint networkIdAddress = ipNumeric & subNumeric;
			string networkIdStr = GeneralUtility.InternetNumberToString(networkIdAddress);
			// the minimum IP address is the one right after the network id
			uint minAddress = networkIdAddress + 1;
			string minAddressStr = GeneralUtility.InternetNumberToString(minAddress);
			uint broadIpNumber = GeneralUtility.InternetStringToNumber("255.255.255.255");
			uint wildMask = broadIpNumber - subNumeric;
			uint broadCastAddress = networkIdAddress + wildMask;
			string broadCastAddressStr = GeneralUtility.InternetNumberToString(broadCastAddress);
			uint maxAddress = broadCastAddress - 1;
			string maxAddressStr = GeneralUtility.InternetNumberToString(maxAddress);
			// 0 = valid
			// 1 == network id
			// 2 == broadcastip
			// 3 == out of subnetmask range
			if (addressNumeric == networkIdAddress)
				return 1;
			if (addressNumeric == broadCastAddress)
				return 2;
			if (addressNumeric >= minAddress && addressNumeric <= maxAddress)
				return 0;
			return 3;
		}

		#endregion
		#region IPropertiesPanel implementation

		/// <summary>
		/// In static mode, empty parts are reported first, in order: IP, mask, gateway. Only the
		/// first problem found is shown, through a plain error box. Then the cross-checks run and
		/// may prompt. On success, and always in DHCP mode, the controls are copied into
		/// _configuration before returning true.
		/// </summary>
		public bool ValidateData(bool promptError)
		{
			if (this.staticIPRadioButton.Checked)
			{
				string message = string.Empty;
				if (ipIpAddressControl.Blank)
				{
					message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_BLANKIP");
				}
				else if (ipIpAddressControl.AnyBlank)
				{
					message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_BLANKBYTEINIP");
				}
				else if (subnetMaskIpAddressControl.Blank ||
					this.subnetMaskIpAddressControl.AnyBlank)
				{
					message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_BLANKBYTEINSUBNETMASK");
				}
				else if (defaultGatewayIpAddressControl.Blank ||
					this.defaultGatewayIpAddressControl.AnyBlank)
				{
					message = ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_BLANKBYTEINGATEWAY");
				}

				if (message != string.Empty)
				{
					if (promptError)
						GeneralUtility.ShowError(this, message);
					return false;
				}

				//if any error, return...
				if (!ValidateIPAddressAgainstSubnetAddress(promptError) ||
					!ValidateDefaultGatewayAgainstIPAddressAndSubnetMask(promptError) ||
					!ValidateDefaultGatewayAgainstIPAddressAndSubnetMask(promptError))
					return false;
			}
			UpdateConfigurationDataFromUI();
			return true;
		}

		/// <summary>
		/// Expects an object array holding the configuration model at index 0 and the printer at
		/// index 1. It throws when the array is missing or either item has the wrong type. This
		/// must precede PlugIn, because SetUIData dereferences both.
		/// </summary>
		public void SetData(Object data)
		{
			object[] args = data as object[];
            object[] args2 = args as object[];

			if ((args2 == null) || (args2.Length < 1))
			{
				throw new ArgumentNullException("Too few parameters.");
			}

			_configuration = args2[0] as PrinterConfigurationModel;
			if (_configuration == null)
			{
				throw new ArgumentNullException("Null Configuration object.");
			}

			_printer = args2[1] as PrinterModel;
			if (_printer == null)
			{
				throw new ArgumentNullException("Invalid Printer object.");
			}

		}

		/// <summary>
		/// Returns the same configuration instance given to SetData, updated from the controls, or
		/// null when validation fails.
		/// </summary>
		public Object GetData(bool promptError)
		{
			if(this.GetUIData(promptError))
			{
				return _configuration;
			}
			else
				return null;
		}

		#endregion

		#region IPluginPanelChild Members

		/// <summary>
		/// Subscribes before showing the panel, then calls SetUIData. _inSetUIData stays true until
		/// that load finishes.
		/// </summary>
		public void PlugIn(Control.ControlCollection controls, params object[] args) 
		{
			Host.LanguageChangedEventHandler += new EventHandler(Host_LanguageChangedEventHandler);
			if(_printer != null)
			{
				_printer.PrinterConnection.PrinterConnectedHandler += 
					new EventHandler(PrinterConnnection_PrinterConnectedOrDisconnectedHandler);
				_printer.PrinterConnection.PrinterDisconnectedHandler +=
					new EventHandler(PrinterConnnection_PrinterConnectedOrDisconnectedHandler);
			}
			ThisUtils.DisplayPanelChildWithOriginalSizeIn(this, controls);
			SetUIData();
		}

		/// <summary>
		/// Connection events may arrive on another thread. In that case the handler re-posts itself
		/// to the UI thread with BeginInvoke, so the text box is touched only there.
		/// </summary>
		private void PrinterConnnection_PrinterConnectedOrDisconnectedHandler(object sender, EventArgs e)
		{
			if(this.InvokeRequired)
			{
				EventHandler d = new EventHandler(this.PrinterConnnection_PrinterConnectedOrDisconnectedHandler);
				this.BeginInvoke(d, new object[] {sender, e});
			}
			else
			{
				lastConnectedTextBox.Text = _printer.LastConnected;
			}
		}

		public void UnPlugIn()
		{
			// Removing a new delegate instance detaches the earlier one, because delegates with
			// the same target and method compare equal. The subscriptions made in PlugIn are
			// undone, then the form is removed from its parent, closed and disposed.
			Host.LanguageChangedEventHandler -= new EventHandler(Host_LanguageChangedEventHandler);
			if(_printer != null)
			{
				_printer.PrinterConnection.PrinterConnectedHandler -= 
					new EventHandler(PrinterConnnection_PrinterConnectedOrDisconnectedHandler);
				_printer.PrinterConnection.PrinterDisconnectedHandler -=
					new EventHandler(PrinterConnnection_PrinterConnectedOrDisconnectedHandler);
			}
			if(this.Parent != null)
				this.Parent.Controls.Remove( this );
			this.Close();
			base.Dispose();
		}

		private void Host_LanguageChangedEventHandler(object sender, EventArgs e)
		{
			// Reapplies this form's localized resources to all of its controls when the host
			// language changes. The loaded resource sets are released afterwards.
			System.ComponentModel.ComponentResourceManager resources = 
				new System.ComponentModel.ComponentResourceManager(this.GetType());

			GeneralUtility.ApplyLangugageResourceForControls(this.Controls, resources, false, 
				true);
			resources.ReleaseAllResources();
		}

		#endregion
	}
}
