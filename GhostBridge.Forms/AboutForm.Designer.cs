namespace GhostBridge.Forms;

partial class AboutForm
{
    private System.ComponentModel.IContainer components = null;
    private PictureBox picLogo;
    private Label lblTitle;
    private Label lblVersion;
    private Label lblBuild;
    private Label lblFramework;
    private Label lblOs;
    private GroupBox grpCurrentConfig;
    private Label lblUdpConfig;
    private Label lblTcpConfig;
    private LinkLabel lnkProjectPage;
    private LinkLabel lnkEmail;
    private TextBox txtCredits;
    private Button btnCopyInfo;
    private Button btnOk;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        picLogo = new PictureBox();
        lblTitle = new Label();
        lblVersion = new Label();
        lblBuild = new Label();
        lblFramework = new Label();
        lblOs = new Label();
        grpCurrentConfig = new GroupBox();
        lblUdpConfig = new Label();
        lblTcpConfig = new Label();
        lnkProjectPage = new LinkLabel();
        lnkEmail = new LinkLabel();
        txtCredits = new TextBox();
        btnCopyInfo = new Button();
        btnOk = new Button();

        ((System.ComponentModel.ISupportInitialize)picLogo).BeginInit();
        grpCurrentConfig.SuspendLayout();
        SuspendLayout();

        // picLogo
        picLogo.BackColor = Color.Transparent;
        picLogo.Image = Properties.Resources.GhostBridge;
        picLogo.Location = new Point(14, 14);
        picLogo.Name = "picLogo";
        picLogo.Size = new Size(64, 64);
        picLogo.SizeMode = PictureBoxSizeMode.Zoom;
        picLogo.TabIndex = 0;
        picLogo.TabStop = false;

        // lblTitle
        lblTitle.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
        lblTitle.Location = new Point(92, 14);
        lblTitle.Name = "lblTitle";
        lblTitle.Size = new Size(400, 24);
        lblTitle.TabIndex = 1;

        // lblVersion
        lblVersion.AutoSize = true;
        lblVersion.Location = new Point(92, 40);
        lblVersion.Name = "lblVersion";
        lblVersion.Size = new Size(0, 15);
        lblVersion.TabIndex = 2;

        // lblBuild
        lblBuild.AutoSize = true;
        lblBuild.Location = new Point(92, 58);
        lblBuild.Name = "lblBuild";
        lblBuild.Size = new Size(0, 15);
        lblBuild.TabIndex = 3;

        // lblFramework
        lblFramework.AutoSize = true;
        lblFramework.Location = new Point(14, 88);
        lblFramework.Name = "lblFramework";
        lblFramework.Size = new Size(0, 15);
        lblFramework.TabIndex = 4;

        // lblOs
        lblOs.AutoSize = true;
        lblOs.Location = new Point(268, 88);
        lblOs.Name = "lblOs";
        lblOs.Size = new Size(0, 15);
        lblOs.TabIndex = 5;

        // grpCurrentConfig
        grpCurrentConfig.Controls.Add(lblUdpConfig);
        grpCurrentConfig.Controls.Add(lblTcpConfig);
        grpCurrentConfig.Location = new Point(14, 116);
        grpCurrentConfig.Name = "grpCurrentConfig";
        grpCurrentConfig.Size = new Size(492, 74);
        grpCurrentConfig.TabIndex = 6;
        grpCurrentConfig.TabStop = false;
        grpCurrentConfig.Text = "Current Configuration";

        // lblUdpConfig
        lblUdpConfig.AutoSize = true;
        lblUdpConfig.Location = new Point(14, 26);
        lblUdpConfig.Name = "lblUdpConfig";
        lblUdpConfig.Size = new Size(0, 15);
        lblUdpConfig.TabIndex = 0;

        // lblTcpConfig
        lblTcpConfig.AutoSize = true;
        lblTcpConfig.Location = new Point(14, 46);
        lblTcpConfig.Name = "lblTcpConfig";
        lblTcpConfig.Size = new Size(0, 15);
        lblTcpConfig.TabIndex = 1;

        // lnkProjectPage
        lnkProjectPage.AutoSize = true;
        lnkProjectPage.Location = new Point(14, 198);
        lnkProjectPage.Name = "lnkProjectPage";
        lnkProjectPage.Size = new Size(152, 15);
        lnkProjectPage.TabIndex = 7;
        lnkProjectPage.TabStop = true;
        lnkProjectPage.Text = "Project page / release notes";
        lnkProjectPage.LinkClicked += LnkProjectPage_LinkClicked;

        // lnkEmail
        lnkEmail.AutoSize = true;
        lnkEmail.Location = new Point(210, 198);
        lnkEmail.Name = "lnkEmail";
        lnkEmail.Size = new Size(203, 15);
        lnkEmail.TabIndex = 8;
        lnkEmail.TabStop = true;
        lnkEmail.Text = "Support e-mail (support@ham-tools.example)";
        lnkEmail.LinkClicked += LnkEmail_LinkClicked;

        // txtCredits
        txtCredits.Font = new Font("Consolas", 9F);
        txtCredits.Location = new Point(14, 222);
        txtCredits.Multiline = true;
        txtCredits.Name = "txtCredits";
        txtCredits.ReadOnly = true;
        txtCredits.ScrollBars = ScrollBars.Vertical;
        txtCredits.Size = new Size(492, 148);
        txtCredits.TabIndex = 9;

        // btnCopyInfo
        btnCopyInfo.Location = new Point(324, 378);
        btnCopyInfo.Name = "btnCopyInfo";
        btnCopyInfo.Size = new Size(90, 26);
        btnCopyInfo.TabIndex = 10;
        btnCopyInfo.Text = "Copy Info";
        btnCopyInfo.UseVisualStyleBackColor = true;
        btnCopyInfo.Click += BtnCopyInfo_Click;

        // btnOk
        btnOk.DialogResult = DialogResult.OK;
        btnOk.Location = new Point(416, 378);
        btnOk.Name = "btnOk";
        btnOk.Size = new Size(90, 26);
        btnOk.TabIndex = 11;
        btnOk.Text = "OK";
        btnOk.UseVisualStyleBackColor = true;

        // AboutForm
        AcceptButton = btnOk;
        AutoScaleDimensions = new SizeF(7F, 15F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(520, 416);
        Controls.Add(picLogo);
        Controls.Add(lblTitle);
        Controls.Add(lblVersion);
        Controls.Add(lblBuild);
        Controls.Add(lblFramework);
        Controls.Add(lblOs);
        Controls.Add(grpCurrentConfig);
        Controls.Add(lnkProjectPage);
        Controls.Add(lnkEmail);
        Controls.Add(txtCredits);
        Controls.Add(btnCopyInfo);
        Controls.Add(btnOk);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "AboutForm";
        StartPosition = FormStartPosition.CenterParent;
        Text = "GhostBridge - ABOUT";
        Load += AboutForm_Load;

        ((System.ComponentModel.ISupportInitialize)picLogo).EndInit();
        grpCurrentConfig.ResumeLayout(false);
        grpCurrentConfig.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }
}
