/*
 * Shows a modal dialog that edits the AppConfig passed to it. The constructor copies the config's
 * values into the controls. Save first validates the text fields and then writes the trimmed
 * values back into that same object. It then persists the config, passes the file-logging flag to
 * Logger and closes the dialog with OK. Any failure shows a message box and leaves the dialog
 * open. Cancel closes it without touching the config.
 */
using System;
using System.Net;
using System.Windows.Forms;
using GhostBridge.Core;
using GhostBridge.Utils;
using GhostBridge.Forms.Properties;

namespace GhostBridge.Forms;

public class SettingsForm : Form
{
	/// <summary>
	/// The caller's own instance, not a copy, so Save's assignments are visible to the caller even
	/// if persisting fails afterwards.
	/// </summary>
	private readonly AppConfig _config;
	private System.ComponentModel.IContainer components = null;
	private System.Windows.Forms.GroupBox grpUdp;
	private System.Windows.Forms.Label lblUdpIp;
	private System.Windows.Forms.TextBox txtUdpIp;
	private System.Windows.Forms.Label lblUdpPort;
	private System.Windows.Forms.NumericUpDown numUdpPort;
	private System.Windows.Forms.GroupBox grpTcp;
	private System.Windows.Forms.Label lblAgHost;
	private System.Windows.Forms.TextBox txtAgHost;
	private System.Windows.Forms.Label lblAgPort;
	private System.Windows.Forms.NumericUpDown numAgPort;
	private System.Windows.Forms.GroupBox grpRadioMapping;
	private System.Windows.Forms.CheckBox chkUseIpMapping;
	private System.Windows.Forms.Label lblRadio1Ip;
	private System.Windows.Forms.TextBox txtRadio1Ip;
	private System.Windows.Forms.Label lblRadio2Ip;
	private System.Windows.Forms.TextBox txtRadio2Ip;
	private System.Windows.Forms.GroupBox grpMisc;
	private System.Windows.Forms.Label lblMaxLogLines;
	private System.Windows.Forms.NumericUpDown numMaxLogLines;
	private System.Windows.Forms.Button btnSave;
	private System.Windows.Forms.Button btnCancel;
	private System.Windows.Forms.CheckBox chkEnableFileLogging;

	public SettingsForm(AppConfig config)
	{
		// Set application icon
		Icon = Resources.GhostBridgeIcon;
		_config = config ?? throw new ArgumentNullException(nameof(config));
		// Controls must exist before LoadSettings assigns to them.
		InitializeComponent();
		LoadSettings();
	}

	private void LoadSettings()
	{
		try
		{
			txtUdpIp.Text = _config.UdpListenIp;
			// NumericUpDown.Value throws if the config value lies outside the designer's
			// Minimum/Maximum (1–65535 for ports, 50–10000 for log lines). The catch then leaves
			// every later field at its designer default.
			numUdpPort.Value = _config.UdpListenPort;
			txtAgHost.Text = _config.AgHost;
			numAgPort.Value = _config.AgPort;
			chkUseIpMapping.Checked = _config.UseIpRadioMapping;
			txtRadio1Ip.Text = _config.Radio1Ip;
			txtRadio2Ip.Text = _config.Radio2Ip;
			numMaxLogLines.Value = _config.LogMaxLines;
			chkEnableFileLogging.Checked = _config.EnableFileLogging;
		}
		catch (Exception ex)
		{
			Logger.LogException("Error loading settings into form", ex);
			MessageBox.Show($"Error loading settings: {ex.Message}", "Error", MessageBoxButtons.OK,
							MessageBoxIcon.Error);
		}
	}

	private void BtnSave_Click(object sender, EventArgs e)
	{
		try
		{
			// Validate inputs
			if (!ValidateInputs(out string errorMessage))
			{
				MessageBox.Show(errorMessage, "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// Save settings
			_config.UdpListenIp = txtUdpIp.Text.Trim();
			// The controls' ranges keep these decimal values within int.
			_config.UdpListenPort = (int)numUdpPort.Value;
			_config.AgHost = txtAgHost.Text.Trim();
			_config.AgPort = (int)numAgPort.Value;
			_config.UseIpRadioMapping = chkUseIpMapping.Checked;
			_config.Radio1Ip = txtRadio1Ip.Text.Trim();
			_config.Radio2Ip = txtRadio2Ip.Text.Trim();
			_config.LogMaxLines = (int)numMaxLogLines.Value;
			_config.EnableFileLogging = chkEnableFileLogging.Checked;

			// By this point every field is already assigned, so a throw here leaves the in-memory
			// config holding the new values.
			_config.Save();

			Logger.Log("Settings saved successfully", LogLevel.Info);

			// Update logger configuration
			Logger.FileLoggingEnabled = _config.EnableFileLogging;

			// On a modal form, setting DialogResult closes it and returns OK to ShowDialog.
			DialogResult = DialogResult.OK;
		}
		catch (Exception ex)
		{
			Logger.LogException("Error saving settings", ex);
			MessageBox.Show($"Error saving settings: {ex.Message}", "Error", MessageBoxButtons.OK,
							MessageBoxIcon.Error);
		}
	}

	private void BtnCancel_Click(object sender, EventArgs e)
	{
		DialogResult = DialogResult.Cancel;
	}

	private bool ValidateInputs(out string errorMessage)
	{
		errorMessage = null;

		// Validate UDP IP
		string udpIp = txtUdpIp.Text.Trim();
		if (string.IsNullOrWhiteSpace(udpIp))
		{
			errorMessage = "UDP Listen IP cannot be empty";
			return false;
		}
		// IPAddress.TryParse also accepts IPv6 text, so such a listen address passes.
		if (!IsValidIpAddress(udpIp) && udpIp != "0.0.0.0")
		{
			errorMessage = "Invalid UDP Listen IP address";
			return false;
		}

		// Validate AG Host
		string agHost = txtAgHost.Text.Trim();
		// Only emptiness is checked here, so a host name is accepted as well as an IP address.
		if (string.IsNullOrWhiteSpace(agHost))
		{
			errorMessage = "Antenna Genius Host cannot be empty";
			return false;
		}

		// Validate Radio IPs if IP mapping is enabled
		if (chkUseIpMapping.Checked)
		{
			string radio1Ip = txtRadio1Ip.Text.Trim();
			string radio2Ip = txtRadio2Ip.Text.Trim();

			if (!string.IsNullOrEmpty(radio1Ip) && !IsValidIpAddress(radio1Ip))
			{
				errorMessage = "Invalid Radio 1 IP address";
				return false;
			}

			if (!string.IsNullOrEmpty(radio2Ip) && !IsValidIpAddress(radio2Ip))
			{
				errorMessage = "Invalid Radio 2 IP address";
				return false;
			}

			// At least one radio IP should be specified if IP mapping is enabled
			if (string.IsNullOrEmpty(radio1Ip) && string.IsNullOrEmpty(radio2Ip))
			{
				errorMessage = "At least one Radio IP must be specified when IP mapping is enabled";
				return false;
			}
		}

		return true;
	}

	private static bool IsValidIpAddress(string ipString)
	{
		return IPAddress.TryParse(ipString, out _);
	}

	/// <summary>
	/// Wired to Load by InitializeComponent, so removing it means removing that subscription too.
	/// </summary>
	private void SettingsForm_Load(object sender, EventArgs e)
	{
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.grpUdp = new System.Windows.Forms.GroupBox();
		this.lblUdpIp = new System.Windows.Forms.Label();
		this.txtUdpIp = new System.Windows.Forms.TextBox();
		this.lblUdpPort = new System.Windows.Forms.Label();
		this.numUdpPort = new System.Windows.Forms.NumericUpDown();
		this.grpTcp = new System.Windows.Forms.GroupBox();
		this.lblAgHost = new System.Windows.Forms.Label();
		this.txtAgHost = new System.Windows.Forms.TextBox();
		this.lblAgPort = new System.Windows.Forms.Label();
		this.numAgPort = new System.Windows.Forms.NumericUpDown();
		this.grpRadioMapping = new System.Windows.Forms.GroupBox();
		this.chkUseIpMapping = new System.Windows.Forms.CheckBox();
		this.lblRadio1Ip = new System.Windows.Forms.Label();
		this.txtRadio1Ip = new System.Windows.Forms.TextBox();
		this.lblRadio2Ip = new System.Windows.Forms.Label();
		this.txtRadio2Ip = new System.Windows.Forms.TextBox();
		this.grpMisc = new System.Windows.Forms.GroupBox();
		this.chkEnableFileLogging = new System.Windows.Forms.CheckBox();
		this.lblMaxLogLines = new System.Windows.Forms.Label();
		this.numMaxLogLines = new System.Windows.Forms.NumericUpDown();
		this.btnSave = new System.Windows.Forms.Button();
		this.btnCancel = new System.Windows.Forms.Button();
		this.grpUdp.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.numUdpPort)).BeginInit();
		this.grpTcp.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.numAgPort)).BeginInit();
		this.grpRadioMapping.SuspendLayout();
		this.grpMisc.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.numMaxLogLines)).BeginInit();
		this.SuspendLayout();

		// grpUdp
		this.grpUdp.Controls.Add(this.lblUdpIp);
		this.grpUdp.Controls.Add(this.txtUdpIp);
		this.grpUdp.Controls.Add(this.lblUdpPort);
		this.grpUdp.Controls.Add(this.numUdpPort);
		this.grpUdp.Location = new System.Drawing.Point(12, 12);
		this.grpUdp.Name = "grpUdp";
		this.grpUdp.Size = new System.Drawing.Size(360, 90);
		this.grpUdp.TabIndex = 0;
		this.grpUdp.TabStop = false;
		this.grpUdp.Text = "UDP Listener (Logger Broadcasts)";

		// lblUdpIp
		this.lblUdpIp.AutoSize = true;
		this.lblUdpIp.Location = new System.Drawing.Point(16, 28);
		this.lblUdpIp.Name = "lblUdpIp";
		this.lblUdpIp.Size = new System.Drawing.Size(99, 15);
		this.lblUdpIp.TabIndex = 0;
		this.lblUdpIp.Text = "Listen IP Address:";

		// txtUdpIp
		this.txtUdpIp.Location = new System.Drawing.Point(140, 25);
		this.txtUdpIp.Name = "txtUdpIp";
		this.txtUdpIp.Size = new System.Drawing.Size(200, 23);
		this.txtUdpIp.TabIndex = 1;

		// lblUdpPort
		this.lblUdpPort.AutoSize = true;
		this.lblUdpPort.Location = new System.Drawing.Point(16, 58);
		this.lblUdpPort.Name = "lblUdpPort";
		this.lblUdpPort.Size = new System.Drawing.Size(66, 15);
		this.lblUdpPort.TabIndex = 2;
		this.lblUdpPort.Text = "Listen Port:";

		// numUdpPort
		this.numUdpPort.Location = new System.Drawing.Point(140, 55);
		this.numUdpPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
		this.numUdpPort.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
		this.numUdpPort.Name = "numUdpPort";
		this.numUdpPort.Size = new System.Drawing.Size(120, 23);
		this.numUdpPort.TabIndex = 3;
		this.numUdpPort.Value = new decimal(new int[] { 12060, 0, 0, 0 });

		// grpTcp
		this.grpTcp.Controls.Add(this.lblAgHost);
		this.grpTcp.Controls.Add(this.txtAgHost);
		this.grpTcp.Controls.Add(this.lblAgPort);
		this.grpTcp.Controls.Add(this.numAgPort);
		this.grpTcp.Location = new System.Drawing.Point(12, 108);
		this.grpTcp.Name = "grpTcp";
		this.grpTcp.Size = new System.Drawing.Size(360, 90);
		this.grpTcp.TabIndex = 1;
		this.grpTcp.TabStop = false;
		this.grpTcp.Text = "Antenna Genius Connection";

		// lblAgHost
		this.lblAgHost.AutoSize = true;
		this.lblAgHost.Location = new System.Drawing.Point(16, 28);
		this.lblAgHost.Name = "lblAgHost";
		this.lblAgHost.Size = new System.Drawing.Size(95, 15);
		this.lblAgHost.TabIndex = 0;
		this.lblAgHost.Text = "Host/IP Address:";

		// txtAgHost
		this.txtAgHost.Location = new System.Drawing.Point(140, 25);
		this.txtAgHost.Name = "txtAgHost";
		this.txtAgHost.Size = new System.Drawing.Size(200, 23);
		this.txtAgHost.TabIndex = 1;

		// lblAgPort
		this.lblAgPort.AutoSize = true;
		this.lblAgPort.Location = new System.Drawing.Point(16, 58);
		this.lblAgPort.Name = "lblAgPort";
		this.lblAgPort.Size = new System.Drawing.Size(32, 15);
		this.lblAgPort.TabIndex = 2;
		this.lblAgPort.Text = "Port:";

		// numAgPort
		this.numAgPort.Location = new System.Drawing.Point(140, 55);
		this.numAgPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
		this.numAgPort.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
		this.numAgPort.Name = "numAgPort";
		this.numAgPort.Size = new System.Drawing.Size(120, 23);
		this.numAgPort.TabIndex = 3;
		this.numAgPort.Value = new decimal(new int[] { 9007, 0, 0, 0 });

		// grpRadioMapping
		this.grpRadioMapping.Controls.Add(this.chkUseIpMapping);
		this.grpRadioMapping.Controls.Add(this.lblRadio1Ip);
		this.grpRadioMapping.Controls.Add(this.txtRadio1Ip);
		this.grpRadioMapping.Controls.Add(this.lblRadio2Ip);
		this.grpRadioMapping.Controls.Add(this.txtRadio2Ip);
		this.grpRadioMapping.Location = new System.Drawing.Point(12, 204);
		this.grpRadioMapping.Name = "grpRadioMapping";
		this.grpRadioMapping.Size = new System.Drawing.Size(360, 120);
		this.grpRadioMapping.TabIndex = 2;
		this.grpRadioMapping.TabStop = false;
		this.grpRadioMapping.Text = "Radio Mapping (N1MM+ Multi-Single)";

		// chkUseIpMapping
		this.chkUseIpMapping.AutoSize = true;
		this.chkUseIpMapping.Location = new System.Drawing.Point(16, 24);
		this.chkUseIpMapping.Name = "chkUseIpMapping";
		this.chkUseIpMapping.Size = new System.Drawing.Size(225, 19);
		this.chkUseIpMapping.TabIndex = 0;
		this.chkUseIpMapping.Text = "Use IP address to determine Radio 1/2";

		// lblRadio1Ip
		this.lblRadio1Ip.AutoSize = true;
		this.lblRadio1Ip.Location = new System.Drawing.Point(16, 54);
		this.lblRadio1Ip.Name = "lblRadio1Ip";
		this.lblRadio1Ip.Size = new System.Drawing.Size(62, 15);
		this.lblRadio1Ip.TabIndex = 1;
		this.lblRadio1Ip.Text = "Radio 1 IP:";

		// txtRadio1Ip
		this.txtRadio1Ip.Location = new System.Drawing.Point(140, 51);
		this.txtRadio1Ip.Name = "txtRadio1Ip";
		this.txtRadio1Ip.Size = new System.Drawing.Size(200, 23);
		this.txtRadio1Ip.TabIndex = 2;

		// lblRadio2Ip
		this.lblRadio2Ip.AutoSize = true;
		this.lblRadio2Ip.Location = new System.Drawing.Point(16, 84);
		this.lblRadio2Ip.Name = "lblRadio2Ip";
		this.lblRadio2Ip.Size = new System.Drawing.Size(62, 15);
		this.lblRadio2Ip.TabIndex = 3;
		this.lblRadio2Ip.Text = "Radio 2 IP:";

		// txtRadio2Ip
		this.txtRadio2Ip.Location = new System.Drawing.Point(140, 81);
		this.txtRadio2Ip.Name = "txtRadio2Ip";
		this.txtRadio2Ip.Size = new System.Drawing.Size(200, 23);
		this.txtRadio2Ip.TabIndex = 4;

		// grpMisc
		this.grpMisc.Controls.Add(this.chkEnableFileLogging);
		this.grpMisc.Controls.Add(this.lblMaxLogLines);
		this.grpMisc.Controls.Add(this.numMaxLogLines);
		this.grpMisc.Location = new System.Drawing.Point(12, 330);
		this.grpMisc.Name = "grpMisc";
		this.grpMisc.Size = new System.Drawing.Size(360, 84);
		this.grpMisc.TabIndex = 3;
		this.grpMisc.TabStop = false;
		this.grpMisc.Text = "Miscellaneous";

		// chkEnableFileLogging
		this.chkEnableFileLogging.AutoSize = true;
		this.chkEnableFileLogging.Location = new System.Drawing.Point(140, 54);
		this.chkEnableFileLogging.Name = "chkEnableFileLogging";
		this.chkEnableFileLogging.Size = new System.Drawing.Size(129, 19);
		this.chkEnableFileLogging.TabIndex = 2;
		this.chkEnableFileLogging.Text = "Enable File Logging";
		this.chkEnableFileLogging.UseVisualStyleBackColor = true;

		// lblMaxLogLines
		this.lblMaxLogLines.AutoSize = true;
		this.lblMaxLogLines.Location = new System.Drawing.Point(16, 28);
		this.lblMaxLogLines.Name = "lblMaxLogLines";
		this.lblMaxLogLines.Size = new System.Drawing.Size(86, 15);
		this.lblMaxLogLines.TabIndex = 0;
		this.lblMaxLogLines.Text = "Max Log Lines:";

		// numMaxLogLines
		this.numMaxLogLines.Location = new System.Drawing.Point(140, 25);
		this.numMaxLogLines.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
		this.numMaxLogLines.Minimum = new decimal(new int[] { 50, 0, 0, 0 });
		this.numMaxLogLines.Name = "numMaxLogLines";
		this.numMaxLogLines.Size = new System.Drawing.Size(120, 23);
		this.numMaxLogLines.TabIndex = 1;
		this.numMaxLogLines.Value = new decimal(new int[] { 200, 0, 0, 0 });

		// btnSave
		this.btnSave.Location = new System.Drawing.Point(182, 420);
		this.btnSave.Name = "btnSave";
		this.btnSave.Size = new System.Drawing.Size(90, 28);
		this.btnSave.TabIndex = 4;
		this.btnSave.Text = "Save";
		this.btnSave.UseVisualStyleBackColor = true;
		this.btnSave.Click += new System.EventHandler(this.BtnSave_Click);

		// btnCancel
		this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.btnCancel.Location = new System.Drawing.Point(282, 420);
		this.btnCancel.Name = "btnCancel";
		this.btnCancel.Size = new System.Drawing.Size(90, 28);
		this.btnCancel.TabIndex = 5;
		this.btnCancel.Text = "Cancel";
		this.btnCancel.UseVisualStyleBackColor = true;
		this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);

		// SettingsForm
		this.AcceptButton = this.btnSave;
		this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.CancelButton = this.btnCancel;
		this.ClientSize = new System.Drawing.Size(384, 456);
		this.Controls.Add(this.grpUdp);
		this.Controls.Add(this.grpTcp);
		this.Controls.Add(this.grpRadioMapping);
		this.Controls.Add(this.grpMisc);
		this.Controls.Add(this.btnSave);
		this.Controls.Add(this.btnCancel);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "SettingsForm";
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "GhostBridge - Settings";
		this.Load += new System.EventHandler(this.SettingsForm_Load);
		this.grpUdp.ResumeLayout(false);
		this.grpUdp.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.numUdpPort)).EndInit();
		this.grpTcp.ResumeLayout(false);
		this.grpTcp.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.numAgPort)).EndInit();
		this.grpRadioMapping.ResumeLayout(false);
		this.grpRadioMapping.PerformLayout();
		this.grpMisc.ResumeLayout(false);
		this.grpMisc.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.numMaxLogLines)).EndInit();
		this.ResumeLayout(false);
	}

	#endregion
}
