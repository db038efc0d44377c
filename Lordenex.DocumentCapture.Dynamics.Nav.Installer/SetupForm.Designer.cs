namespace Lordenex.DocumentCapture.Dynamics.Nav.Installer
{
    partial class SetupForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupForm));
            this.linkABBYY = new System.Windows.Forms.LinkLabel();
            this.linkInstallDCService = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.linkInstallClassicScanner = new System.Windows.Forms.LinkLabel();
            this.linkInstallClassicComp = new System.Windows.Forms.LinkLabel();
            this.label3 = new System.Windows.Forms.Label();
            this.linkInstallRTCScanner = new System.Windows.Forms.LinkLabel();
            this.linkInstallRTCComp = new System.Windows.Forms.LinkLabel();
            this.label4 = new System.Windows.Forms.Label();
            this.linkInstallRTCServer = new System.Windows.Forms.LinkLabel();
            this.label6 = new System.Windows.Forms.Label();
            this.linkWebApprovalNAVObjects = new System.Windows.Forms.LinkLabel();
            this.linkNAVObjects = new System.Windows.Forms.LinkLabel();
            this.linkWebApprovalWebSite = new System.Windows.Forms.LinkLabel();
            this.label7 = new System.Windows.Forms.Label();
            this.linkInstallationWebApproval = new System.Windows.Forms.LinkLabel();
            this.linkDocInstallation = new System.Windows.Forms.LinkLabel();
            this.panelMain = new System.Windows.Forms.Panel();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.pictureBox8 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.panelGeneric = new System.Windows.Forms.Panel();
            this.labelGenericText = new System.Windows.Forms.Label();
            this.pictureBox9 = new System.Windows.Forms.PictureBox();
            this.labelGenericTitle = new System.Windows.Forms.Label();
            this.pictureBox13 = new System.Windows.Forms.PictureBox();
            this.panelABBYY = new System.Windows.Forms.Panel();
            this.checkBoxStartLicenseManager = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.pictureBox12 = new System.Windows.Forms.PictureBox();
            this.panelDCService = new System.Windows.Forms.Panel();
            this.checkBoxStartConfigManager = new System.Windows.Forms.CheckBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.pictureBox17 = new System.Windows.Forms.PictureBox();
            this.panelGenericRTC = new System.Windows.Forms.Panel();
            this.radioBC365Spring2019 = new System.Windows.Forms.RadioButton();
            this.radioBC365Fall2018 = new System.Windows.Forms.RadioButton();
            this.radioRTC2018 = new System.Windows.Forms.RadioButton();
            this.radioRTC2017 = new System.Windows.Forms.RadioButton();
            this.radioRTC2016 = new System.Windows.Forms.RadioButton();
            this.radioRTC2015 = new System.Windows.Forms.RadioButton();
            this.radioRTC2013R2 = new System.Windows.Forms.RadioButton();
            this.radioRTC2013 = new System.Windows.Forms.RadioButton();
            this.radioRTC2009 = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.labelGenericRTCText = new System.Windows.Forms.Label();
            this.labelGenericRTCTitle = new System.Windows.Forms.Label();
            this.pictureBox20 = new System.Windows.Forms.PictureBox();
            this.linkExit = new System.Windows.Forms.LinkLabel();
            this.linkInstall = new System.Windows.Forms.LinkLabel();
            this.linkBack = new System.Windows.Forms.LinkLabel();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.pictureBox21 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panelWarning = new System.Windows.Forms.Panel();
            this.pictureBoxWarning = new System.Windows.Forms.PictureBox();
            this.textWarningText = new System.Windows.Forms.TextBox();
            this.pictureBox11 = new System.Windows.Forms.PictureBox();
            this.labelWarningTitle = new System.Windows.Forms.Label();
            this.pictureBox14 = new System.Windows.Forms.PictureBox();
            this.panelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.panelGeneric.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox13)).BeginInit();
            this.panelABBYY.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox12)).BeginInit();
            this.panelDCService.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox17)).BeginInit();
            this.panelGenericRTC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelWarning.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox14)).BeginInit();
            this.SuspendLayout();
            // 
            // linkABBYY
            // 
            this.linkABBYY.AutoSize = true;
            this.linkABBYY.BackColor = System.Drawing.Color.White;
            this.linkABBYY.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkABBYY.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.linkABBYY.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.linkABBYY.Location = new System.Drawing.Point(14, 29);
            this.linkABBYY.Name = "linkABBYY";
            this.linkABBYY.Size = new System.Drawing.Size(109, 14);
            this.linkABBYY.TabIndex = 0;
            this.linkABBYY.TabStop = true;
            this.linkABBYY.Text = "ABBYY FineReader";
            this.linkABBYY.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkABBYY_LinkClicked);
            // 
            // linkInstallDCService
            // 
            this.linkInstallDCService.AutoSize = true;
            this.linkInstallDCService.BackColor = System.Drawing.Color.White;
            this.linkInstallDCService.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkInstallDCService.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.linkInstallDCService.Location = new System.Drawing.Point(14, 46);
            this.linkInstallDCService.Name = "linkInstallDCService";
            this.linkInstallDCService.Size = new System.Drawing.Size(154, 14);
            this.linkInstallDCService.TabIndex = 1;
            this.linkInstallDCService.TabStop = true;
            this.linkInstallDCService.Text = "Document Capture Service";
            this.linkInstallDCService.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkInstallDCService_LinkClicked);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(14, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(166, 14);
            this.label1.TabIndex = 2;
            this.label1.Text = "Document Capture Server";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.White;
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(14, 210);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(175, 14);
            this.label2.TabIndex = 5;
            this.label2.Text = "Dynamics NAV Classic Client";
            // 
            // linkInstallClassicScanner
            // 
            this.linkInstallClassicScanner.AutoSize = true;
            this.linkInstallClassicScanner.BackColor = System.Drawing.Color.White;
            this.linkInstallClassicScanner.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkInstallClassicScanner.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.linkInstallClassicScanner.Location = new System.Drawing.Point(14, 243);
            this.linkInstallClassicScanner.Name = "linkInstallClassicScanner";
            this.linkInstallClassicScanner.Size = new System.Drawing.Size(124, 14);
            this.linkInstallClassicScanner.TabIndex = 4;
            this.linkInstallClassicScanner.TabStop = true;
            this.linkInstallClassicScanner.Text = "Scanner Components";
            this.linkInstallClassicScanner.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkInstallClassicScanner_LinkClicked);
            // 
            // linkInstallClassicComp
            // 
            this.linkInstallClassicComp.AutoSize = true;
            this.linkInstallClassicComp.BackColor = System.Drawing.Color.White;
            this.linkInstallClassicComp.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkInstallClassicComp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.linkInstallClassicComp.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.linkInstallClassicComp.Location = new System.Drawing.Point(14, 226);
            this.linkInstallClassicComp.Name = "linkInstallClassicComp";
            this.linkInstallClassicComp.Size = new System.Drawing.Size(110, 14);
            this.linkInstallClassicComp.TabIndex = 3;
            this.linkInstallClassicComp.TabStop = true;
            this.linkInstallClassicComp.Text = "Client Components";
            this.linkInstallClassicComp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkInstallClassicComp_LinkClicked);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.White;
            this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(14, 86);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(211, 14);
            this.label3.TabIndex = 8;
            this.label3.Text = "Dynamics NAV RoleTailored Client";
            // 
            // linkInstallRTCScanner
            // 
            this.linkInstallRTCScanner.AutoSize = true;
            this.linkInstallRTCScanner.BackColor = System.Drawing.Color.White;
            this.linkInstallRTCScanner.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkInstallRTCScanner.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.linkInstallRTCScanner.Location = new System.Drawing.Point(14, 120);
            this.linkInstallRTCScanner.Name = "linkInstallRTCScanner";
            this.linkInstallRTCScanner.Size = new System.Drawing.Size(124, 14);
            this.linkInstallRTCScanner.TabIndex = 7;
            this.linkInstallRTCScanner.TabStop = true;
            this.linkInstallRTCScanner.Text = "Scanner Components";
            this.linkInstallRTCScanner.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkInstallRTCScanner_LinkClicked);
            // 
            // linkInstallRTCComp
            // 
            this.linkInstallRTCComp.AutoSize = true;
            this.linkInstallRTCComp.BackColor = System.Drawing.Color.White;
            this.linkInstallRTCComp.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkInstallRTCComp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.linkInstallRTCComp.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.linkInstallRTCComp.Location = new System.Drawing.Point(14, 102);
            this.linkInstallRTCComp.Name = "linkInstallRTCComp";
            this.linkInstallRTCComp.Size = new System.Drawing.Size(110, 14);
            this.linkInstallRTCComp.TabIndex = 6;
            this.linkInstallRTCComp.TabStop = true;
            this.linkInstallRTCComp.Text = "Client Components";
            this.linkInstallRTCComp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkInstallRTCComp_LinkClicked);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.White;
            this.label4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(14, 154);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(136, 14);
            this.label4.TabIndex = 11;
            this.label4.Text = "Dynamics NAV Server";
            // 
            // linkInstallRTCServer
            // 
            this.linkInstallRTCServer.AutoSize = true;
            this.linkInstallRTCServer.BackColor = System.Drawing.Color.White;
            this.linkInstallRTCServer.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkInstallRTCServer.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.linkInstallRTCServer.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.linkInstallRTCServer.Location = new System.Drawing.Point(14, 172);
            this.linkInstallRTCServer.Name = "linkInstallRTCServer";
            this.linkInstallRTCServer.Size = new System.Drawing.Size(115, 14);
            this.linkInstallRTCServer.TabIndex = 9;
            this.linkInstallRTCServer.TabStop = true;
            this.linkInstallRTCServer.Text = "Server Components";
            this.linkInstallRTCServer.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkInstallRTCServer_LinkClicked);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.White;
            this.label6.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(302, 11);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(73, 14);
            this.label6.TabIndex = 23;
            this.label6.Text = "File Folders";
            // 
            // linkWebApprovalNAVObjects
            // 
            this.linkWebApprovalNAVObjects.AutoSize = true;
            this.linkWebApprovalNAVObjects.BackColor = System.Drawing.Color.White;
            this.linkWebApprovalNAVObjects.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkWebApprovalNAVObjects.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.linkWebApprovalNAVObjects.Location = new System.Drawing.Point(302, 46);
            this.linkWebApprovalNAVObjects.Name = "linkWebApprovalNAVObjects";
            this.linkWebApprovalNAVObjects.Size = new System.Drawing.Size(170, 14);
            this.linkWebApprovalNAVObjects.TabIndex = 22;
            this.linkWebApprovalNAVObjects.TabStop = true;
            this.linkWebApprovalNAVObjects.Text = "Dalrodex Online - NAV Objects";
            this.linkWebApprovalNAVObjects.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkWebApprovalNAVObjects_LinkClicked);
            // 
            // linkNAVObjects
            // 
            this.linkNAVObjects.AutoSize = true;
            this.linkNAVObjects.BackColor = System.Drawing.Color.White;
            this.linkNAVObjects.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkNAVObjects.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.linkNAVObjects.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.linkNAVObjects.Location = new System.Drawing.Point(302, 29);
            this.linkNAVObjects.Name = "linkNAVObjects";
            this.linkNAVObjects.Size = new System.Drawing.Size(77, 14);
            this.linkNAVObjects.TabIndex = 21;
            this.linkNAVObjects.TabStop = true;
            this.linkNAVObjects.Text = "NAV Objects";
            this.linkNAVObjects.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkNAVObjects_LinkClicked);
            // 
            // linkWebApprovalWebSite
            // 
            this.linkWebApprovalWebSite.AutoSize = true;
            this.linkWebApprovalWebSite.BackColor = System.Drawing.Color.White;
            this.linkWebApprovalWebSite.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkWebApprovalWebSite.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.linkWebApprovalWebSite.Location = new System.Drawing.Point(302, 63);
            this.linkWebApprovalWebSite.Name = "linkWebApprovalWebSite";
            this.linkWebApprovalWebSite.Size = new System.Drawing.Size(88, 14);
            this.linkWebApprovalWebSite.TabIndex = 25;
            this.linkWebApprovalWebSite.TabStop = true;
            this.linkWebApprovalWebSite.Text = "Dalrodex Online";
            this.linkWebApprovalWebSite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkWebApprovalWebSite_LinkClicked);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.White;
            this.label7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(302, 98);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(102, 14);
            this.label7.TabIndex = 28;
            this.label7.Text = "Documentation";
            // 
            // linkInstallationWebApproval
            // 
            this.linkInstallationWebApproval.Location = new System.Drawing.Point(0, 0);
            this.linkInstallationWebApproval.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.linkInstallationWebApproval.Name = "linkInstallationWebApproval";
            this.linkInstallationWebApproval.Size = new System.Drawing.Size(75, 19);
            this.linkInstallationWebApproval.TabIndex = 30;
            // 
            // linkDocInstallation
            // 
            this.linkDocInstallation.AutoSize = true;
            this.linkDocInstallation.BackColor = System.Drawing.Color.White;
            this.linkDocInstallation.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkDocInstallation.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.linkDocInstallation.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.linkDocInstallation.Location = new System.Drawing.Point(302, 115);
            this.linkDocInstallation.Name = "linkDocInstallation";
            this.linkDocInstallation.Size = new System.Drawing.Size(146, 14);
            this.linkDocInstallation.TabIndex = 26;
            this.linkDocInstallation.TabStop = true;
            this.linkDocInstallation.Text = "Documentation Overview";
            this.linkDocInstallation.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkDocInstallation_LinkClicked);
            // 
            // panelMain
            // 
            this.panelMain.BackColor = System.Drawing.Color.White;
            this.panelMain.Controls.Add(this.linkABBYY);
            this.panelMain.Controls.Add(this.linkInstallDCService);
            this.panelMain.Controls.Add(this.label1);
            this.panelMain.Controls.Add(this.pictureBox5);
            this.panelMain.Controls.Add(this.linkInstallClassicComp);
            this.panelMain.Controls.Add(this.label7);
            this.panelMain.Controls.Add(this.linkInstallClassicScanner);
            this.panelMain.Controls.Add(this.linkInstallationWebApproval);
            this.panelMain.Controls.Add(this.label2);
            this.panelMain.Controls.Add(this.linkDocInstallation);
            this.panelMain.Controls.Add(this.linkInstallRTCComp);
            this.panelMain.Controls.Add(this.linkWebApprovalWebSite);
            this.panelMain.Controls.Add(this.pictureBox4);
            this.panelMain.Controls.Add(this.pictureBox8);
            this.panelMain.Controls.Add(this.linkInstallRTCScanner);
            this.panelMain.Controls.Add(this.label6);
            this.panelMain.Controls.Add(this.label4);
            this.panelMain.Controls.Add(this.linkWebApprovalNAVObjects);
            this.panelMain.Controls.Add(this.linkInstallRTCServer);
            this.panelMain.Controls.Add(this.linkNAVObjects);
            this.panelMain.Controls.Add(this.label3);
            this.panelMain.Controls.Add(this.pictureBox2);
            this.panelMain.Controls.Add(this.pictureBox7);
            this.panelMain.Controls.Add(this.pictureBox3);
            this.panelMain.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelMain.Location = new System.Drawing.Point(2, 68);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(580, 270);
            this.panelMain.TabIndex = 34;
            // 
            // pictureBox5
            // 
            this.pictureBox5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.pictureBox5.Location = new System.Drawing.Point(293, 175);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(278, 2);
            this.pictureBox5.TabIndex = 29;
            this.pictureBox5.TabStop = false;
            // 
            // pictureBox4
            // 
            this.pictureBox4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.pictureBox4.Location = new System.Drawing.Point(5, 146);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(278, 2);
            this.pictureBox4.TabIndex = 16;
            this.pictureBox4.TabStop = false;
            // 
            // pictureBox8
            // 
            this.pictureBox8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.pictureBox8.Location = new System.Drawing.Point(293, 89);
            this.pictureBox8.Name = "pictureBox8";
            this.pictureBox8.Size = new System.Drawing.Size(278, 2);
            this.pictureBox8.TabIndex = 24;
            this.pictureBox8.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.pictureBox2.Location = new System.Drawing.Point(5, 72);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(278, 2);
            this.pictureBox2.TabIndex = 14;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox7
            // 
            this.pictureBox7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.pictureBox7.Location = new System.Drawing.Point(288, 6);
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.Size = new System.Drawing.Size(2, 258);
            this.pictureBox7.TabIndex = 20;
            this.pictureBox7.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.pictureBox3.Location = new System.Drawing.Point(5, 199);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(278, 2);
            this.pictureBox3.TabIndex = 15;
            this.pictureBox3.TabStop = false;
            // 
            // panelGeneric
            // 
            this.panelGeneric.BackColor = System.Drawing.Color.White;
            this.panelGeneric.Controls.Add(this.labelGenericText);
            this.panelGeneric.Controls.Add(this.pictureBox9);
            this.panelGeneric.Controls.Add(this.labelGenericTitle);
            this.panelGeneric.Controls.Add(this.pictureBox13);
            this.panelGeneric.Location = new System.Drawing.Point(17, 409);
            this.panelGeneric.Name = "panelGeneric";
            this.panelGeneric.Size = new System.Drawing.Size(580, 270);
            this.panelGeneric.TabIndex = 35;
            // 
            // labelGenericText
            // 
            this.labelGenericText.AutoSize = true;
            this.labelGenericText.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.labelGenericText.Location = new System.Drawing.Point(15, 41);
            this.labelGenericText.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelGenericText.Name = "labelGenericText";
            this.labelGenericText.Size = new System.Drawing.Size(31, 13);
            this.labelGenericText.TabIndex = 36;
            this.labelGenericText.Text = "TEXT";
            // 
            // pictureBox9
            // 
            this.pictureBox9.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pictureBox9.Location = new System.Drawing.Point(-4, 269);
            this.pictureBox9.Name = "pictureBox9";
            this.pictureBox9.Size = new System.Drawing.Size(591, 2);
            this.pictureBox9.TabIndex = 33;
            this.pictureBox9.TabStop = false;
            // 
            // labelGenericTitle
            // 
            this.labelGenericTitle.AutoSize = true;
            this.labelGenericTitle.BackColor = System.Drawing.Color.White;
            this.labelGenericTitle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelGenericTitle.Location = new System.Drawing.Point(14, 11);
            this.labelGenericTitle.Name = "labelGenericTitle";
            this.labelGenericTitle.Size = new System.Drawing.Size(40, 14);
            this.labelGenericTitle.TabIndex = 2;
            this.labelGenericTitle.Text = "TITLE";
            // 
            // pictureBox13
            // 
            this.pictureBox13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.pictureBox13.Location = new System.Drawing.Point(5, 33);
            this.pictureBox13.Name = "pictureBox13";
            this.pictureBox13.Size = new System.Drawing.Size(566, 2);
            this.pictureBox13.TabIndex = 14;
            this.pictureBox13.TabStop = false;
            // 
            // panelABBYY
            // 
            this.panelABBYY.BackColor = System.Drawing.Color.White;
            this.panelABBYY.Controls.Add(this.checkBoxStartLicenseManager);
            this.panelABBYY.Controls.Add(this.label10);
            this.panelABBYY.Controls.Add(this.label8);
            this.panelABBYY.Controls.Add(this.label9);
            this.panelABBYY.Controls.Add(this.pictureBox12);
            this.panelABBYY.Location = new System.Drawing.Point(619, 65);
            this.panelABBYY.Name = "panelABBYY";
            this.panelABBYY.Size = new System.Drawing.Size(580, 270);
            this.panelABBYY.TabIndex = 36;
            // 
            // checkBoxStartLicenseManager
            // 
            this.checkBoxStartLicenseManager.AutoSize = true;
            this.checkBoxStartLicenseManager.Checked = true;
            this.checkBoxStartLicenseManager.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxStartLicenseManager.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxStartLicenseManager.Location = new System.Drawing.Point(16, 241);
            this.checkBoxStartLicenseManager.Name = "checkBoxStartLicenseManager";
            this.checkBoxStartLicenseManager.Size = new System.Drawing.Size(291, 17);
            this.checkBoxStartLicenseManager.TabIndex = 34;
            this.checkBoxStartLicenseManager.Text = "Start License Manager when the installation is complete";
            this.checkBoxStartLicenseManager.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.Color.White;
            this.label10.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(14, 57);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(438, 13);
            this.label10.TabIndex = 35;
            this.label10.Text = "You can tick the box below to start the License Manager when the installation is " +
    "complete.";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.White;
            this.label8.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(14, 41);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(515, 13);
            this.label8.TabIndex = 34;
            this.label8.Text = "This will install ABBYY FineReader. After the installation you must activate your" +
    " ABBYY FineReader license.";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.White;
            this.label9.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(14, 11);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(219, 14);
            this.label9.TabIndex = 2;
            this.label9.Text = "Ready to Install ABBYY FineReader";
            // 
            // pictureBox12
            // 
            this.pictureBox12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.pictureBox12.Location = new System.Drawing.Point(5, 33);
            this.pictureBox12.Name = "pictureBox12";
            this.pictureBox12.Size = new System.Drawing.Size(566, 2);
            this.pictureBox12.TabIndex = 14;
            this.pictureBox12.TabStop = false;
            // 
            // panelDCService
            // 
            this.panelDCService.BackColor = System.Drawing.Color.White;
            this.panelDCService.Controls.Add(this.checkBoxStartConfigManager);
            this.panelDCService.Controls.Add(this.label11);
            this.panelDCService.Controls.Add(this.label12);
            this.panelDCService.Controls.Add(this.label13);
            this.panelDCService.Controls.Add(this.pictureBox17);
            this.panelDCService.Location = new System.Drawing.Point(619, 362);
            this.panelDCService.Name = "panelDCService";
            this.panelDCService.Size = new System.Drawing.Size(580, 270);
            this.panelDCService.TabIndex = 37;
            // 
            // checkBoxStartConfigManager
            // 
            this.checkBoxStartConfigManager.AutoSize = true;
            this.checkBoxStartConfigManager.Checked = true;
            this.checkBoxStartConfigManager.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxStartConfigManager.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxStartConfigManager.Location = new System.Drawing.Point(16, 241);
            this.checkBoxStartConfigManager.Name = "checkBoxStartConfigManager";
            this.checkBoxStartConfigManager.Size = new System.Drawing.Size(321, 17);
            this.checkBoxStartConfigManager.TabIndex = 34;
            this.checkBoxStartConfigManager.Text = "Start Configuration Manager when the installation is complete";
            this.checkBoxStartConfigManager.UseVisualStyleBackColor = true;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = System.Drawing.Color.White;
            this.label11.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(14, 57);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(468, 13);
            this.label11.TabIndex = 35;
            this.label11.Text = "You can tick the box below to start the Configuration Manager when the installati" +
    "on is complete.";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.BackColor = System.Drawing.Color.White;
            this.label12.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(14, 41);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(464, 13);
            this.label12.TabIndex = 34;
            this.label12.Text = "This will install Document Capture Service. After the installation you must confi" +
    "gure the service.";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.BackColor = System.Drawing.Color.White;
            this.label13.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(14, 11);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(272, 14);
            this.label13.TabIndex = 2;
            this.label13.Text = "Ready to Install Document Capture Service";
            // 
            // pictureBox17
            // 
            this.pictureBox17.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.pictureBox17.Location = new System.Drawing.Point(5, 33);
            this.pictureBox17.Name = "pictureBox17";
            this.pictureBox17.Size = new System.Drawing.Size(566, 2);
            this.pictureBox17.TabIndex = 14;
            this.pictureBox17.TabStop = false;
            // 
            // panelGenericRTC
            // 
            this.panelGenericRTC.BackColor = System.Drawing.Color.White;
            this.panelGenericRTC.Controls.Add(this.radioBC365Spring2019);
            this.panelGenericRTC.Controls.Add(this.radioBC365Fall2018);
            this.panelGenericRTC.Controls.Add(this.radioRTC2018);
            this.panelGenericRTC.Controls.Add(this.radioRTC2017);
            this.panelGenericRTC.Controls.Add(this.radioRTC2016);
            this.panelGenericRTC.Controls.Add(this.radioRTC2015);
            this.panelGenericRTC.Controls.Add(this.radioRTC2013R2);
            this.panelGenericRTC.Controls.Add(this.radioRTC2013);
            this.panelGenericRTC.Controls.Add(this.radioRTC2009);
            this.panelGenericRTC.Controls.Add(this.label5);
            this.panelGenericRTC.Controls.Add(this.labelGenericRTCText);
            this.panelGenericRTC.Controls.Add(this.labelGenericRTCTitle);
            this.panelGenericRTC.Controls.Add(this.pictureBox20);
            this.panelGenericRTC.Location = new System.Drawing.Point(619, 639);
            this.panelGenericRTC.Name = "panelGenericRTC";
            this.panelGenericRTC.Size = new System.Drawing.Size(580, 270);
            this.panelGenericRTC.TabIndex = 40;
            // 
            // radioBC365Fall2018
            // 
            this.radioBC365Fall2018.AutoSize = true;
            this.radioBC365Fall2018.Location = new System.Drawing.Point(16, 98);
            this.radioBC365Fall2018.Name = "radioBC365Fall2018";
            this.radioBC365Fall2018.Size = new System.Drawing.Size(225, 17);
            this.radioBC365Fall2018.TabIndex = 43;
            this.radioBC365Fall2018.TabStop = true;
            this.radioBC365Fall2018.Text = "Dynamics 365 Business Central (Fall 2018)";
            this.radioBC365Fall2018.UseVisualStyleBackColor = true;
            // 
            // radioRTC2018
            // 
            this.radioRTC2018.AutoSize = true;
            this.radioRTC2018.Location = new System.Drawing.Point(16, 117);
            this.radioRTC2018.Name = "radioRTC2018";
            this.radioRTC2018.Size = new System.Drawing.Size(123, 17);
            this.radioRTC2018.TabIndex = 42;
            this.radioRTC2018.TabStop = true;
            this.radioRTC2018.Text = "Dynamics NAV 2018";
            this.radioRTC2018.UseVisualStyleBackColor = true;
            // 
            // radioRTC2017
            // 
            this.radioRTC2017.AutoSize = true;
            this.radioRTC2017.Location = new System.Drawing.Point(16, 137);
            this.radioRTC2017.Name = "radioRTC2017";
            this.radioRTC2017.Size = new System.Drawing.Size(123, 17);
            this.radioRTC2017.TabIndex = 41;
            this.radioRTC2017.TabStop = true;
            this.radioRTC2017.Text = "Dynamics NAV 2017";
            this.radioRTC2017.UseVisualStyleBackColor = true;
            // 
            // radioRTC2016
            // 
            this.radioRTC2016.AutoSize = true;
            this.radioRTC2016.Location = new System.Drawing.Point(16, 157);
            this.radioRTC2016.Name = "radioRTC2016";
            this.radioRTC2016.Size = new System.Drawing.Size(123, 17);
            this.radioRTC2016.TabIndex = 40;
            this.radioRTC2016.TabStop = true;
            this.radioRTC2016.Text = "Dynamics NAV 2016";
            this.radioRTC2016.UseVisualStyleBackColor = true;
            // 
            // radioRTC2015
            // 
            this.radioRTC2015.AutoSize = true;
            this.radioRTC2015.Location = new System.Drawing.Point(16, 176);
            this.radioRTC2015.Name = "radioRTC2015";
            this.radioRTC2015.Size = new System.Drawing.Size(123, 17);
            this.radioRTC2015.TabIndex = 39;
            this.radioRTC2015.TabStop = true;
            this.radioRTC2015.Text = "Dynamics NAV 2015";
            this.radioRTC2015.UseVisualStyleBackColor = true;
            // 
            // radioRTC2013R2
            // 
            this.radioRTC2013R2.AutoSize = true;
            this.radioRTC2013R2.Location = new System.Drawing.Point(16, 196);
            this.radioRTC2013R2.Name = "radioRTC2013R2";
            this.radioRTC2013R2.Size = new System.Drawing.Size(140, 17);
            this.radioRTC2013R2.TabIndex = 38;
            this.radioRTC2013R2.TabStop = true;
            this.radioRTC2013R2.Text = "Dynamics NAV 2013 R2";
            this.radioRTC2013R2.UseVisualStyleBackColor = true;
            // 
            // radioRTC2013
            // 
            this.radioRTC2013.AutoSize = true;
            this.radioRTC2013.Location = new System.Drawing.Point(16, 215);
            this.radioRTC2013.Name = "radioRTC2013";
            this.radioRTC2013.Size = new System.Drawing.Size(123, 17);
            this.radioRTC2013.TabIndex = 37;
            this.radioRTC2013.TabStop = true;
            this.radioRTC2013.Text = "Dynamics NAV 2013";
            this.radioRTC2013.UseVisualStyleBackColor = true;
            // 
            // radioRTC2009
            // 
            this.radioRTC2009.AutoSize = true;
            this.radioRTC2009.Location = new System.Drawing.Point(16, 235);
            this.radioRTC2009.Name = "radioRTC2009";
            this.radioRTC2009.Size = new System.Drawing.Size(123, 17);
            this.radioRTC2009.TabIndex = 36;
            this.radioRTC2009.TabStop = true;
            this.radioRTC2009.Text = "Dynamics NAV 2009";
            this.radioRTC2009.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.White;
            this.label5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(14, 63);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(169, 13);
            this.label5.TabIndex = 35;
            this.label5.Text = "Please select the version to install";
            // 
            // labelGenericRTCText
            // 
            this.labelGenericRTCText.AutoSize = true;
            this.labelGenericRTCText.BackColor = System.Drawing.Color.White;
            this.labelGenericRTCText.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelGenericRTCText.Location = new System.Drawing.Point(14, 41);
            this.labelGenericRTCText.Name = "labelGenericRTCText";
            this.labelGenericRTCText.Size = new System.Drawing.Size(31, 13);
            this.labelGenericRTCText.TabIndex = 34;
            this.labelGenericRTCText.Text = "TEXT";
            // 
            // labelGenericRTCTitle
            // 
            this.labelGenericRTCTitle.AutoSize = true;
            this.labelGenericRTCTitle.BackColor = System.Drawing.Color.White;
            this.labelGenericRTCTitle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelGenericRTCTitle.Location = new System.Drawing.Point(14, 11);
            this.labelGenericRTCTitle.Name = "labelGenericRTCTitle";
            this.labelGenericRTCTitle.Size = new System.Drawing.Size(40, 14);
            this.labelGenericRTCTitle.TabIndex = 2;
            this.labelGenericRTCTitle.Text = "TITLE";
            // 
            // pictureBox20
            // 
            this.pictureBox20.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.pictureBox20.Location = new System.Drawing.Point(5, 33);
            this.pictureBox20.Name = "pictureBox20";
            this.pictureBox20.Size = new System.Drawing.Size(566, 2);
            this.pictureBox20.TabIndex = 14;
            this.pictureBox20.TabStop = false;
            // 
            // linkExit
            // 
            this.linkExit.AutoSize = true;
            this.linkExit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(182)))), ((int)(((byte)(249)))));
            this.linkExit.Font = new System.Drawing.Font("Calibri", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkExit.ForeColor = System.Drawing.Color.White;
            this.linkExit.LinkColor = System.Drawing.Color.White;
            this.linkExit.Location = new System.Drawing.Point(485, 348);
            this.linkExit.Name = "linkExit";
            this.linkExit.Size = new System.Drawing.Size(82, 33);
            this.linkExit.TabIndex = 103;
            this.linkExit.TabStop = true;
            this.linkExit.Text = "CLOSE";
            this.linkExit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkExit_LinkClicked);
            // 
            // linkInstall
            // 
            this.linkInstall.AutoSize = true;
            this.linkInstall.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(182)))), ((int)(((byte)(249)))));
            this.linkInstall.Font = new System.Drawing.Font("Calibri", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkInstall.ForeColor = System.Drawing.Color.White;
            this.linkInstall.LinkColor = System.Drawing.Color.White;
            this.linkInstall.Location = new System.Drawing.Point(370, 348);
            this.linkInstall.Name = "linkInstall";
            this.linkInstall.Size = new System.Drawing.Size(100, 33);
            this.linkInstall.TabIndex = 104;
            this.linkInstall.TabStop = true;
            this.linkInstall.Text = "INSTALL";
            this.linkInstall.Visible = false;
            this.linkInstall.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkInstall_LinkClicked);
            // 
            // linkBack
            // 
            this.linkBack.AutoSize = true;
            this.linkBack.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(182)))), ((int)(((byte)(249)))));
            this.linkBack.Font = new System.Drawing.Font("Calibri", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkBack.ForeColor = System.Drawing.Color.White;
            this.linkBack.LinkColor = System.Drawing.Color.White;
            this.linkBack.Location = new System.Drawing.Point(279, 348);
            this.linkBack.Name = "linkBack";
            this.linkBack.Size = new System.Drawing.Size(74, 33);
            this.linkBack.TabIndex = 105;
            this.linkBack.TabStop = true;
            this.linkBack.Text = "BACK";
            this.linkBack.Visible = false;
            this.linkBack.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkBack_LinkClicked);
            // 
            // pictureBox6
            // 
            this.pictureBox6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(182)))), ((int)(((byte)(249)))));
            this.pictureBox6.Image = global::Lordenex.DocumentCapture.Dynamics.Nav.Installer.Properties.Resources.Picture3;
            this.pictureBox6.Location = new System.Drawing.Point(21, 15);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new System.Drawing.Size(254, 47);
            this.pictureBox6.TabIndex = 107;
            this.pictureBox6.TabStop = false;
            this.pictureBox6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox6_MouseDown);
            // 
            // pictureBox21
            // 
            this.pictureBox21.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(150)))), ((int)(((byte)(205)))));
            this.pictureBox21.Location = new System.Drawing.Point(2, 338);
            this.pictureBox21.Name = "pictureBox21";
            this.pictureBox21.Size = new System.Drawing.Size(591, 2);
            this.pictureBox21.TabIndex = 106;
            this.pictureBox21.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(182)))), ((int)(((byte)(249)))));
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(582, 396);
            this.pictureBox1.TabIndex = 102;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            // 
            // panelWarning
            // 
            this.panelWarning.BackColor = System.Drawing.Color.White;
            this.panelWarning.Controls.Add(this.pictureBoxWarning);
            this.panelWarning.Controls.Add(this.textWarningText);
            this.panelWarning.Controls.Add(this.pictureBox11);
            this.panelWarning.Controls.Add(this.labelWarningTitle);
            this.panelWarning.Controls.Add(this.pictureBox14);
            this.panelWarning.Location = new System.Drawing.Point(17, 686);
            this.panelWarning.Name = "panelWarning";
            this.panelWarning.Size = new System.Drawing.Size(580, 270);
            this.panelWarning.TabIndex = 38;
            // 
            // pictureBoxWarning
            // 
            this.pictureBoxWarning.Image = global::Lordenex.DocumentCapture.Dynamics.Nav.Installer.Properties.Resources.WarningIcon;
            this.pictureBoxWarning.InitialImage = global::Lordenex.DocumentCapture.Dynamics.Nav.Installer.Properties.Resources.WarningIcon;
            this.pictureBoxWarning.Location = new System.Drawing.Point(18, 40);
            this.pictureBoxWarning.Margin = new System.Windows.Forms.Padding(2);
            this.pictureBoxWarning.Name = "pictureBoxWarning";
            this.pictureBoxWarning.Size = new System.Drawing.Size(69, 67);
            this.pictureBoxWarning.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxWarning.TabIndex = 37;
            this.pictureBoxWarning.TabStop = false;
            // 
            // textWarningText
            // 
            this.textWarningText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textWarningText.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.textWarningText.Location = new System.Drawing.Point(92, 40);
            this.textWarningText.Margin = new System.Windows.Forms.Padding(2);
            this.textWarningText.Multiline = true;
            this.textWarningText.Name = "textWarningText";
            this.textWarningText.Size = new System.Drawing.Size(397, 206);
            this.textWarningText.TabIndex = 35;
            this.textWarningText.Text = "TEXT";
            // 
            // pictureBox11
            // 
            this.pictureBox11.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pictureBox11.Location = new System.Drawing.Point(-4, 269);
            this.pictureBox11.Name = "pictureBox11";
            this.pictureBox11.Size = new System.Drawing.Size(591, 2);
            this.pictureBox11.TabIndex = 33;
            this.pictureBox11.TabStop = false;
            // 
            // labelWarningTitle
            // 
            this.labelWarningTitle.AutoSize = true;
            this.labelWarningTitle.BackColor = System.Drawing.Color.White;
            this.labelWarningTitle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelWarningTitle.Location = new System.Drawing.Point(14, 11);
            this.labelWarningTitle.Name = "labelWarningTitle";
            this.labelWarningTitle.Size = new System.Drawing.Size(40, 14);
            this.labelWarningTitle.TabIndex = 2;
            this.labelWarningTitle.Text = "TITLE";
            // 
            // pictureBox14
            // 
            this.pictureBox14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.pictureBox14.Location = new System.Drawing.Point(5, 33);
            this.pictureBox14.Name = "pictureBox14";
            this.pictureBox14.Size = new System.Drawing.Size(566, 2);
            this.pictureBox14.TabIndex = 14;
            this.pictureBox14.TabStop = false;
            // 
            // radioBC365Spring2019
            // 
            this.radioBC365Spring2019.AutoSize = true;
            this.radioBC365Spring2019.Location = new System.Drawing.Point(16, 79);
            this.radioBC365Spring2019.Name = "radioBC365Spring2019";
            this.radioBC365Spring2019.Size = new System.Drawing.Size(239, 17);
            this.radioBC365Spring2019.TabIndex = 44;
            this.radioBC365Spring2019.TabStop = true;
            this.radioBC365Spring2019.Text = "Dynamics 365 Business Central (Spring 2019)";
            this.radioBC365Spring2019.UseVisualStyleBackColor = true;
            // 
            // SetupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ClientSize = new System.Drawing.Size(1210, 944);
            this.ControlBox = false;
            this.Controls.Add(this.panelWarning);
            this.Controls.Add(this.pictureBox6);
            this.Controls.Add(this.pictureBox21);
            this.Controls.Add(this.linkBack);
            this.Controls.Add(this.linkInstall);
            this.Controls.Add(this.linkExit);
            this.Controls.Add(this.panelGenericRTC);
            this.Controls.Add(this.panelDCService);
            this.Controls.Add(this.panelABBYY);
            this.Controls.Add(this.panelGeneric);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetupForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Document Capture Setup";
            this.Load += new System.EventHandler(this.SetupForm_Load);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.panelGeneric.ResumeLayout(false);
            this.panelGeneric.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox13)).EndInit();
            this.panelABBYY.ResumeLayout(false);
            this.panelABBYY.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox12)).EndInit();
            this.panelDCService.ResumeLayout(false);
            this.panelDCService.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox17)).EndInit();
            this.panelGenericRTC.ResumeLayout(false);
            this.panelGenericRTC.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelWarning.ResumeLayout(false);
            this.panelWarning.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox14)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.LinkLabel linkABBYY;
        private System.Windows.Forms.LinkLabel linkInstallDCService;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.LinkLabel linkInstallClassicScanner;
        private System.Windows.Forms.LinkLabel linkInstallClassicComp;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.LinkLabel linkInstallRTCScanner;
        private System.Windows.Forms.LinkLabel linkInstallRTCComp;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.LinkLabel linkInstallRTCServer;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.PictureBox pictureBox7;
        private System.Windows.Forms.PictureBox pictureBox8;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.LinkLabel linkWebApprovalNAVObjects;
        private System.Windows.Forms.LinkLabel linkNAVObjects;
        private System.Windows.Forms.LinkLabel linkWebApprovalWebSite;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.LinkLabel linkInstallationWebApproval;
        private System.Windows.Forms.LinkLabel linkDocInstallation;
        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.Panel panelGeneric;
        private System.Windows.Forms.PictureBox pictureBox9;
        private System.Windows.Forms.Label labelGenericTitle;
        private System.Windows.Forms.PictureBox pictureBox13;
        private System.Windows.Forms.Panel panelABBYY;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.PictureBox pictureBox12;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.CheckBox checkBoxStartLicenseManager;
        private System.Windows.Forms.Panel panelDCService;
        private System.Windows.Forms.CheckBox checkBoxStartConfigManager;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.PictureBox pictureBox17;
        private System.Windows.Forms.Panel panelGenericRTC;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label labelGenericRTCText;
        private System.Windows.Forms.Label labelGenericRTCTitle;
        private System.Windows.Forms.PictureBox pictureBox20;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.LinkLabel linkExit;
        private System.Windows.Forms.LinkLabel linkInstall;
        private System.Windows.Forms.LinkLabel linkBack;
        private System.Windows.Forms.PictureBox pictureBox21;
        private System.Windows.Forms.PictureBox pictureBox6;
        private System.Windows.Forms.Label labelGenericText;
        private System.Windows.Forms.Panel panelWarning;
        private System.Windows.Forms.PictureBox pictureBoxWarning;
        private System.Windows.Forms.TextBox textWarningText;
        private System.Windows.Forms.PictureBox pictureBox11;
        private System.Windows.Forms.Label labelWarningTitle;
        private System.Windows.Forms.PictureBox pictureBox14;
        private System.Windows.Forms.RadioButton radioRTC2018;
        private System.Windows.Forms.RadioButton radioRTC2017;
        private System.Windows.Forms.RadioButton radioRTC2016;
        private System.Windows.Forms.RadioButton radioRTC2015;
        private System.Windows.Forms.RadioButton radioRTC2013R2;
        private System.Windows.Forms.RadioButton radioRTC2013;
        private System.Windows.Forms.RadioButton radioRTC2009;
        private System.Windows.Forms.RadioButton radioBC365Fall2018;
        private System.Windows.Forms.RadioButton radioBC365Spring2019;
    }
}
