namespace DownloadCALVENIXInvoices
{
    partial class MainView
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(SplashScreen1), true, true);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainView));
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.accordionControlElement1 = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.tabFormPage1 = new DevExpress.XtraBars.TabFormPage();
            this.groupControl2item = new DevExpress.XtraLayout.LayoutControlGroup();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox_ListCRMServer = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.simpleButton_Check = new DevExpress.XtraEditors.SimpleButton();
            this.xtraTabControl_Action = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage_DownloadInvoice = new DevExpress.XtraTab.XtraTabPage();
            this.textEdit_SeriInvoice = new DevExpress.XtraEditors.TextEdit();
            this.radioGroup_SelectNumberOrDate = new DevExpress.XtraEditors.RadioGroup();
            this.checkEdit_DownloadXML = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit_HDDaHuy = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit_HDHoanTat = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit_DownloadPdfConvert = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit_DownloadPdf = new DevExpress.XtraEditors.CheckEdit();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.dateEdit_ToDate = new DevExpress.XtraEditors.DateEdit();
            this.dateEdit_FromDate = new DevExpress.XtraEditors.DateEdit();
            this.comboBox_ListTemplateInvoice = new System.Windows.Forms.ComboBox();
            this.spinEdit_ToNumber = new DevExpress.XtraEditors.SpinEdit();
            this.spinEdit_FromNumber = new DevExpress.XtraEditors.SpinEdit();
            this.simpleButton_PrintInvoice = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton_ChangeAccount = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton_DownloadInvoice = new DevExpress.XtraEditors.SimpleButton();
            this.label5 = new System.Windows.Forms.Label();
            this.label_CompanyName = new System.Windows.Forms.Label();
            this.label_ViewInforAmountNumber = new System.Windows.Forms.Label();
            this.label_AmountNumberDownload = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonEdit_Path = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl_Handeling = new DevExpress.XtraEditors.LabelControl();
            this.progressBarControl_Handeling = new DevExpress.XtraEditors.ProgressBarControl();
            this.xtraTabControl_Infomation = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage_Infomation = new DevExpress.XtraTab.XtraTabPage();
            this.textEdit_Password = new DevExpress.XtraEditors.TextEdit();
            this.textEdit_MST = new DevExpress.XtraEditors.TextEdit();
            this.marqueeProgressBar_Check = new DevExpress.XtraEditors.MarqueeProgressBarControl();
            this.labelControl_Check = new DevExpress.XtraEditors.LabelControl();
            this.behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            this.backgroundWorker_Check = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker_Download = new System.ComponentModel.BackgroundWorker();
            this.simpleButton_CancelAction = new DevExpress.XtraEditors.SimpleButton();
            this.backgroundWorker_Print = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2item)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl_Action)).BeginInit();
            this.xtraTabControl_Action.SuspendLayout();
            this.xtraTabPage_DownloadInvoice.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_SeriInvoice.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup_SelectNumberOrDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_DownloadXML.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_HDDaHuy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_HDHoanTat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_DownloadPdfConvert.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_DownloadPdf.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit_ToDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit_ToDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit_FromDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit_FromDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_ToNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_FromNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit_Path.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl_Handeling.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl_Infomation)).BeginInit();
            this.xtraTabControl_Infomation.SuspendLayout();
            this.xtraTabPage_Infomation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_Password.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_MST.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBar_Check.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // splashScreenManager1
            // 
            splashScreenManager1.ClosingDelay = 200;
            // 
            // accordionControlElement1
            // 
            this.accordionControlElement1.Name = "accordionControlElement1";
            // 
            // tabFormPage1
            // 
            this.tabFormPage1.Name = "tabFormPage1";
            this.tabFormPage1.Text = "Page 0";
            // 
            // groupControl2item
            // 
            this.groupControl2item.GroupBordersVisible = false;
            this.groupControl2item.Location = new System.Drawing.Point(0, 0);
            this.groupControl2item.Name = "groupControl2item";
            this.groupControl2item.Size = new System.Drawing.Size(938, 422);
            this.groupControl2item.Text = "layoutControlGroup1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 41);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 15);
            this.label1.TabIndex = 1;
            this.label1.Text = "Mã số thuế";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(221, 41);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 15);
            this.label2.TabIndex = 1;
            this.label2.Text = "Mật khẩu";
            // 
            // comboBox_ListCRMServer
            // 
            this.comboBox_ListCRMServer.FormattingEnabled = true;
            this.comboBox_ListCRMServer.Location = new System.Drawing.Point(83, 3);
            this.comboBox_ListCRMServer.Margin = new System.Windows.Forms.Padding(2);
            this.comboBox_ListCRMServer.Name = "comboBox_ListCRMServer";
            this.comboBox_ListCRMServer.Size = new System.Drawing.Size(329, 23);
            this.comboBox_ListCRMServer.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 9);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 15);
            this.label3.TabIndex = 0;
            this.label3.Text = "Link";
            // 
            // simpleButton_Check
            // 
            this.simpleButton_Check.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.simpleButton_Check.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton_Check.ImageOptions.Image")));
            this.simpleButton_Check.Location = new System.Drawing.Point(437, 30);
            this.simpleButton_Check.LookAndFeel.SkinMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.simpleButton_Check.LookAndFeel.SkinMaskColor2 = System.Drawing.Color.Blue;
            this.simpleButton_Check.LookAndFeel.SkinName = "Office 2016 Colorful";
            this.simpleButton_Check.Margin = new System.Windows.Forms.Padding(2);
            this.simpleButton_Check.Name = "simpleButton_Check";
            this.simpleButton_Check.Size = new System.Drawing.Size(84, 26);
            this.simpleButton_Check.TabIndex = 3;
            this.simpleButton_Check.Text = "Kiểm tra";
            this.simpleButton_Check.Click += new System.EventHandler(this.simpleButton_Check_Click);
            // 
            // xtraTabControl_Action
            // 
            this.xtraTabControl_Action.Enabled = false;
            this.xtraTabControl_Action.Location = new System.Drawing.Point(9, 99);
            this.xtraTabControl_Action.Margin = new System.Windows.Forms.Padding(2);
            this.xtraTabControl_Action.Name = "xtraTabControl_Action";
            this.xtraTabControl_Action.SelectedTabPage = this.xtraTabPage_DownloadInvoice;
            this.xtraTabControl_Action.Size = new System.Drawing.Size(727, 207);
            this.xtraTabControl_Action.TabIndex = 4;
            this.xtraTabControl_Action.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage_DownloadInvoice});
            // 
            // xtraTabPage_DownloadInvoice
            // 
            this.xtraTabPage_DownloadInvoice.Controls.Add(this.textEdit_SeriInvoice);
            this.xtraTabPage_DownloadInvoice.Controls.Add(this.radioGroup_SelectNumberOrDate);
            this.xtraTabPage_DownloadInvoice.Controls.Add(this.checkEdit_DownloadXML);
            this.xtraTabPage_DownloadInvoice.Controls.Add(this.checkEdit_HDDaHuy);
            this.xtraTabPage_DownloadInvoice.Controls.Add(this.checkEdit_HDHoanTat);
            this.xtraTabPage_DownloadInvoice.Controls.Add(this.checkEdit_DownloadPdfConvert);
            this.xtraTabPage_DownloadInvoice.Controls.Add(this.checkEdit_DownloadPdf);
            this.xtraTabPage_DownloadInvoice.Controls.Add(this.label11);
            this.xtraTabPage_DownloadInvoice.Controls.Add(this.label10);
            this.xtraTabPage_DownloadInvoice.Controls.Add(this.dateEdit_ToDate);
            this.xtraTabPage_DownloadInvoice.Controls.Add(this.dateEdit_FromDate);
            this.xtraTabPage_DownloadInvoice.Controls.Add(this.comboBox_ListTemplateInvoice);
            this.xtraTabPage_DownloadInvoice.Controls.Add(this.spinEdit_ToNumber);
            this.xtraTabPage_DownloadInvoice.Controls.Add(this.spinEdit_FromNumber);
            this.xtraTabPage_DownloadInvoice.Controls.Add(this.simpleButton_PrintInvoice);
            this.xtraTabPage_DownloadInvoice.Controls.Add(this.simpleButton_ChangeAccount);
            this.xtraTabPage_DownloadInvoice.Controls.Add(this.simpleButton_DownloadInvoice);
            this.xtraTabPage_DownloadInvoice.Controls.Add(this.label5);
            this.xtraTabPage_DownloadInvoice.Controls.Add(this.label_CompanyName);
            this.xtraTabPage_DownloadInvoice.Controls.Add(this.label_ViewInforAmountNumber);
            this.xtraTabPage_DownloadInvoice.Controls.Add(this.label_AmountNumberDownload);
            this.xtraTabPage_DownloadInvoice.Controls.Add(this.label8);
            this.xtraTabPage_DownloadInvoice.Controls.Add(this.label7);
            this.xtraTabPage_DownloadInvoice.Controls.Add(this.label6);
            this.xtraTabPage_DownloadInvoice.Controls.Add(this.label4);
            this.xtraTabPage_DownloadInvoice.Controls.Add(this.buttonEdit_Path);
            this.xtraTabPage_DownloadInvoice.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("xtraTabPage_DownloadInvoice.ImageOptions.Image")));
            this.xtraTabPage_DownloadInvoice.Margin = new System.Windows.Forms.Padding(2);
            this.xtraTabPage_DownloadInvoice.Name = "xtraTabPage_DownloadInvoice";
            this.xtraTabPage_DownloadInvoice.Size = new System.Drawing.Size(725, 179);
            this.xtraTabPage_DownloadInvoice.Text = "Xử lý";
            // 
            // textEdit_SeriInvoice
            // 
            this.textEdit_SeriInvoice.Location = new System.Drawing.Point(84, 53);
            this.textEdit_SeriInvoice.Name = "textEdit_SeriInvoice";
            this.textEdit_SeriInvoice.Properties.ReadOnly = true;
            this.textEdit_SeriInvoice.Size = new System.Drawing.Size(141, 22);
            this.textEdit_SeriInvoice.TabIndex = 21;
            // 
            // radioGroup_SelectNumberOrDate
            // 
            this.radioGroup_SelectNumberOrDate.EditValue = true;
            this.radioGroup_SelectNumberOrDate.Location = new System.Drawing.Point(2, 79);
            this.radioGroup_SelectNumberOrDate.Margin = new System.Windows.Forms.Padding(2);
            this.radioGroup_SelectNumberOrDate.Name = "radioGroup_SelectNumberOrDate";
            this.radioGroup_SelectNumberOrDate.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radioGroup_SelectNumberOrDate.Properties.Appearance.Options.UseBackColor = true;
            this.radioGroup_SelectNumberOrDate.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioGroup_SelectNumberOrDate.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "Theo Số HĐ"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "Theo Ngày")});
            this.radioGroup_SelectNumberOrDate.Properties.LookAndFeel.SkinName = "Visual Studio 2013 Blue";
            this.radioGroup_SelectNumberOrDate.Size = new System.Drawing.Size(104, 70);
            this.radioGroup_SelectNumberOrDate.TabIndex = 6;
            this.radioGroup_SelectNumberOrDate.SelectedIndexChanged += new System.EventHandler(this.radioGroup_SelectNumberOrDate_SelectedIndexChanged);
            // 
            // checkEdit_DownloadXML
            // 
            this.checkEdit_DownloadXML.Location = new System.Drawing.Point(483, 122);
            this.checkEdit_DownloadXML.Margin = new System.Windows.Forms.Padding(2);
            this.checkEdit_DownloadXML.Name = "checkEdit_DownloadXML";
            this.checkEdit_DownloadXML.Properties.Caption = "XML";
            this.checkEdit_DownloadXML.Size = new System.Drawing.Size(75, 19);
            this.checkEdit_DownloadXML.TabIndex = 17;
            // 
            // checkEdit_HDDaHuy
            // 
            this.checkEdit_HDDaHuy.EditValue = true;
            this.checkEdit_HDDaHuy.Location = new System.Drawing.Point(207, 146);
            this.checkEdit_HDDaHuy.Margin = new System.Windows.Forms.Padding(2);
            this.checkEdit_HDDaHuy.Name = "checkEdit_HDDaHuy";
            this.checkEdit_HDDaHuy.Properties.Caption = "HĐ đã hủy";
            this.checkEdit_HDDaHuy.Size = new System.Drawing.Size(88, 19);
            this.checkEdit_HDDaHuy.TabIndex = 14;
            this.checkEdit_HDDaHuy.ToolTip = "HĐ đã hủy và HĐ bị thay thế";
            // 
            // checkEdit_HDHoanTat
            // 
            this.checkEdit_HDHoanTat.EditValue = true;
            this.checkEdit_HDHoanTat.Location = new System.Drawing.Point(110, 146);
            this.checkEdit_HDHoanTat.Margin = new System.Windows.Forms.Padding(2);
            this.checkEdit_HDHoanTat.Name = "checkEdit_HDHoanTat";
            this.checkEdit_HDHoanTat.Properties.Caption = "HĐ hoàn tất";
            this.checkEdit_HDHoanTat.Size = new System.Drawing.Size(93, 19);
            this.checkEdit_HDHoanTat.TabIndex = 12;
            this.checkEdit_HDHoanTat.ToolTip = "HĐ đã ký và không có HĐ đã hủy";
            this.checkEdit_HDHoanTat.ToolTipAnchor = DevExpress.Utils.ToolTipAnchor.Object;
            // 
            // checkEdit_DownloadPdfConvert
            // 
            this.checkEdit_DownloadPdfConvert.Location = new System.Drawing.Point(483, 103);
            this.checkEdit_DownloadPdfConvert.Margin = new System.Windows.Forms.Padding(2);
            this.checkEdit_DownloadPdfConvert.Name = "checkEdit_DownloadPdfConvert";
            this.checkEdit_DownloadPdfConvert.Properties.Caption = "PDF chuyển đổi";
            this.checkEdit_DownloadPdfConvert.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.checkEdit_DownloadPdfConvert.Size = new System.Drawing.Size(113, 19);
            this.checkEdit_DownloadPdfConvert.TabIndex = 16;
            // 
            // checkEdit_DownloadPdf
            // 
            this.checkEdit_DownloadPdf.EditValue = true;
            this.checkEdit_DownloadPdf.Location = new System.Drawing.Point(483, 85);
            this.checkEdit_DownloadPdf.Margin = new System.Windows.Forms.Padding(2);
            this.checkEdit_DownloadPdf.Name = "checkEdit_DownloadPdf";
            this.checkEdit_DownloadPdf.Properties.Caption = "PDF";
            this.checkEdit_DownloadPdf.Size = new System.Drawing.Size(75, 19);
            this.checkEdit_DownloadPdf.TabIndex = 15;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(286, 122);
            this.label11.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(57, 15);
            this.label11.TabIndex = 1;
            this.label11.Text = "Đến ngày";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(107, 123);
            this.label10.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(49, 15);
            this.label10.TabIndex = 1;
            this.label10.Text = "Từ ngày";
            // 
            // dateEdit_ToDate
            // 
            this.dateEdit_ToDate.EditValue = null;
            this.dateEdit_ToDate.Enabled = false;
            this.dateEdit_ToDate.Location = new System.Drawing.Point(351, 118);
            this.dateEdit_ToDate.Margin = new System.Windows.Forms.Padding(2);
            this.dateEdit_ToDate.Name = "dateEdit_ToDate";
            this.dateEdit_ToDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit_ToDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit_ToDate.Properties.DisplayFormat.FormatString = "dd/MM/yyyy";
            this.dateEdit_ToDate.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateEdit_ToDate.Properties.Mask.EditMask = "dd/MM/yyyy";
            this.dateEdit_ToDate.Size = new System.Drawing.Size(114, 22);
            this.dateEdit_ToDate.TabIndex = 10;
            // 
            // dateEdit_FromDate
            // 
            this.dateEdit_FromDate.EditValue = null;
            this.dateEdit_FromDate.Enabled = false;
            this.dateEdit_FromDate.Location = new System.Drawing.Point(162, 119);
            this.dateEdit_FromDate.Margin = new System.Windows.Forms.Padding(2);
            this.dateEdit_FromDate.Name = "dateEdit_FromDate";
            this.dateEdit_FromDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit_FromDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit_FromDate.Properties.DisplayFormat.FormatString = "dd/MM/yyyy";
            this.dateEdit_FromDate.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateEdit_FromDate.Properties.EditFormat.FormatString = "dd/MM/yyyy";
            this.dateEdit_FromDate.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateEdit_FromDate.Properties.Mask.EditMask = "dd/MM/yyyy";
            this.dateEdit_FromDate.Size = new System.Drawing.Size(114, 22);
            this.dateEdit_FromDate.TabIndex = 9;
            // 
            // comboBox_ListTemplateInvoice
            // 
            this.comboBox_ListTemplateInvoice.FormattingEnabled = true;
            this.comboBox_ListTemplateInvoice.Location = new System.Drawing.Point(84, 27);
            this.comboBox_ListTemplateInvoice.Margin = new System.Windows.Forms.Padding(2);
            this.comboBox_ListTemplateInvoice.Name = "comboBox_ListTemplateInvoice";
            this.comboBox_ListTemplateInvoice.Size = new System.Drawing.Size(141, 23);
            this.comboBox_ListTemplateInvoice.TabIndex = 4;
            this.comboBox_ListTemplateInvoice.SelectedIndexChanged += new System.EventHandler(this.comboBox_ListTemplateInvoice_SelectedIndexChanged);
            // 
            // spinEdit_ToNumber
            // 
            this.spinEdit_ToNumber.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spinEdit_ToNumber.Location = new System.Drawing.Point(351, 89);
            this.spinEdit_ToNumber.Margin = new System.Windows.Forms.Padding(2);
            this.spinEdit_ToNumber.Name = "spinEdit_ToNumber";
            this.spinEdit_ToNumber.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.spinEdit_ToNumber.Size = new System.Drawing.Size(114, 22);
            this.spinEdit_ToNumber.TabIndex = 8;
            // 
            // spinEdit_FromNumber
            // 
            this.spinEdit_FromNumber.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spinEdit_FromNumber.Location = new System.Drawing.Point(162, 87);
            this.spinEdit_FromNumber.Margin = new System.Windows.Forms.Padding(2);
            this.spinEdit_FromNumber.Name = "spinEdit_FromNumber";
            this.spinEdit_FromNumber.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.spinEdit_FromNumber.Size = new System.Drawing.Size(114, 22);
            this.spinEdit_FromNumber.TabIndex = 7;
            // 
            // simpleButton_PrintInvoice
            // 
            this.simpleButton_PrintInvoice.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.simpleButton_PrintInvoice.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton_PrintInvoice.ImageOptions.Image")));
            this.simpleButton_PrintInvoice.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.simpleButton_PrintInvoice.Location = new System.Drawing.Point(605, 89);
            this.simpleButton_PrintInvoice.LookAndFeel.SkinMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.simpleButton_PrintInvoice.LookAndFeel.SkinMaskColor2 = System.Drawing.Color.Blue;
            this.simpleButton_PrintInvoice.LookAndFeel.SkinName = "Office 2016 Colorful";
            this.simpleButton_PrintInvoice.Margin = new System.Windows.Forms.Padding(2);
            this.simpleButton_PrintInvoice.Name = "simpleButton_PrintInvoice";
            this.simpleButton_PrintInvoice.Size = new System.Drawing.Size(110, 25);
            this.simpleButton_PrintInvoice.TabIndex = 19;
            this.simpleButton_PrintInvoice.Text = "In Hóa Đơn";
            this.simpleButton_PrintInvoice.Click += new System.EventHandler(this.simpleButton_PrintInvoice_Click);
            // 
            // simpleButton_ChangeAccount
            // 
            this.simpleButton_ChangeAccount.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.simpleButton_ChangeAccount.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton_ChangeAccount.ImageOptions.Image")));
            this.simpleButton_ChangeAccount.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.simpleButton_ChangeAccount.Location = new System.Drawing.Point(605, 118);
            this.simpleButton_ChangeAccount.LookAndFeel.SkinMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.simpleButton_ChangeAccount.LookAndFeel.SkinMaskColor2 = System.Drawing.Color.Blue;
            this.simpleButton_ChangeAccount.LookAndFeel.SkinName = "Office 2016 Colorful";
            this.simpleButton_ChangeAccount.Margin = new System.Windows.Forms.Padding(2);
            this.simpleButton_ChangeAccount.Name = "simpleButton_ChangeAccount";
            this.simpleButton_ChangeAccount.Size = new System.Drawing.Size(110, 25);
            this.simpleButton_ChangeAccount.TabIndex = 20;
            this.simpleButton_ChangeAccount.Text = "Đổi tài khoản";
            this.simpleButton_ChangeAccount.Click += new System.EventHandler(this.simpleButton_ChangeAccount_Click);
            // 
            // simpleButton_DownloadInvoice
            // 
            this.simpleButton_DownloadInvoice.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.simpleButton_DownloadInvoice.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton_DownloadInvoice.ImageOptions.Image")));
            this.simpleButton_DownloadInvoice.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.simpleButton_DownloadInvoice.Location = new System.Drawing.Point(605, 58);
            this.simpleButton_DownloadInvoice.LookAndFeel.SkinMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.simpleButton_DownloadInvoice.LookAndFeel.SkinMaskColor2 = System.Drawing.Color.Blue;
            this.simpleButton_DownloadInvoice.LookAndFeel.SkinName = "Office 2016 Colorful";
            this.simpleButton_DownloadInvoice.Margin = new System.Windows.Forms.Padding(2);
            this.simpleButton_DownloadInvoice.Name = "simpleButton_DownloadInvoice";
            this.simpleButton_DownloadInvoice.Size = new System.Drawing.Size(110, 25);
            this.simpleButton_DownloadInvoice.TabIndex = 18;
            this.simpleButton_DownloadInvoice.Text = "Tải Hóa Đơn";
            this.simpleButton_DownloadInvoice.Click += new System.EventHandler(this.simpleButton_DownloadInvoice_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(286, 89);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(43, 15);
            this.label5.TabIndex = 1;
            this.label5.Text = "Đến số";
            // 
            // label_CompanyName
            // 
            this.label_CompanyName.AutoSize = true;
            this.label_CompanyName.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.label_CompanyName.ForeColor = System.Drawing.Color.Red;
            this.label_CompanyName.Location = new System.Drawing.Point(7, 9);
            this.label_CompanyName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label_CompanyName.Name = "label_CompanyName";
            this.label_CompanyName.Size = new System.Drawing.Size(83, 15);
            this.label_CompanyName.TabIndex = 1;
            this.label_CompanyName.Text = "TÊN CÔNG TY";
            // 
            // label_ViewInforAmountNumber
            // 
            this.label_ViewInforAmountNumber.AutoSize = true;
            this.label_ViewInforAmountNumber.ForeColor = System.Drawing.Color.Red;
            this.label_ViewInforAmountNumber.Location = new System.Drawing.Point(556, 10);
            this.label_ViewInforAmountNumber.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label_ViewInforAmountNumber.Name = "label_ViewInforAmountNumber";
            this.label_ViewInforAmountNumber.Size = new System.Drawing.Size(165, 15);
            this.label_ViewInforAmountNumber.TabIndex = 1;
            this.label_ViewInforAmountNumber.Text = "Số lượng tải /in hóa đơn 0/lần";
            // 
            // label_AmountNumberDownload
            // 
            this.label_AmountNumberDownload.AutoSize = true;
            this.label_AmountNumberDownload.ForeColor = System.Drawing.Color.Red;
            this.label_AmountNumberDownload.Location = new System.Drawing.Point(697, 9);
            this.label_AmountNumberDownload.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label_AmountNumberDownload.Name = "label_AmountNumberDownload";
            this.label_AmountNumberDownload.Size = new System.Drawing.Size(13, 15);
            this.label_AmountNumberDownload.TabIndex = 1;
            this.label_AmountNumberDownload.Text = "0";
            this.label_AmountNumberDownload.Visible = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(7, 33);
            this.label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(66, 15);
            this.label8.TabIndex = 1;
            this.label8.Text = "Mẫu số HĐ";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(239, 34);
            this.label7.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(104, 15);
            this.label7.TabIndex = 1;
            this.label7.Text = "Chọn thư mục lưu";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(7, 60);
            this.label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 15);
            this.label6.TabIndex = 1;
            this.label6.Text = "Ký hiệu HĐ";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(107, 91);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(35, 15);
            this.label4.TabIndex = 1;
            this.label4.Text = "Từ số";
            // 
            // buttonEdit_Path
            // 
            this.behaviorManager1.SetBehaviors(this.buttonEdit_Path, new DevExpress.Utils.Behaviors.Behavior[] {
            ((DevExpress.Utils.Behaviors.Behavior)(DevExpress.Utils.Behaviors.Common.OpenFolderBehavior.Create(typeof(DevExpress.XtraEditors.Behaviors.OpenFolderBehaviorSourceForButtonEdit), true, DevExpress.Utils.Behaviors.Common.FileIconSize.Small, null, null, DevExpress.Utils.Behaviors.Common.CompletionMode.NextValue, null, DevExpress.Utils.CommonDialogs.FolderBrowserStyle.Default))),
            ((DevExpress.Utils.Behaviors.Behavior)(DevExpress.Utils.Behaviors.Common.FilePathBehavior.Create(typeof(DevExpress.XtraEditors.Behaviors.FilePathBehaviorSourceForTextEdit), DevExpress.Utils.Behaviors.Common.FileIconSize.Small, null, null, DevExpress.Utils.Behaviors.Common.CompletionMode.NextValue, null)))});
            this.buttonEdit_Path.EditValue = "";
            this.buttonEdit_Path.Location = new System.Drawing.Point(345, 30);
            this.buttonEdit_Path.Margin = new System.Windows.Forms.Padding(2);
            this.buttonEdit_Path.Name = "buttonEdit_Path";
            this.buttonEdit_Path.Properties.Appearance.Options.UseTextOptions = true;
            editorButtonImageOptions1.Image = ((System.Drawing.Image)(resources.GetObject("editorButtonImageOptions1.Image")));
            editorButtonImageOptions1.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.RightCenter;
            this.buttonEdit_Path.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.buttonEdit_Path.Properties.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.buttonEdit_Path.Properties.NullText = "Chọn thư mục lưu hóa đơn...";
            this.buttonEdit_Path.Size = new System.Drawing.Size(212, 22);
            this.buttonEdit_Path.TabIndex = 5;
            // 
            // labelControl_Handeling
            // 
            this.labelControl_Handeling.Appearance.ForeColor = System.Drawing.Color.Blue;
            this.labelControl_Handeling.Appearance.Options.UseForeColor = true;
            this.labelControl_Handeling.Location = new System.Drawing.Point(12, 317);
            this.labelControl_Handeling.Margin = new System.Windows.Forms.Padding(2);
            this.labelControl_Handeling.Name = "labelControl_Handeling";
            this.labelControl_Handeling.Size = new System.Drawing.Size(173, 15);
            this.labelControl_Handeling.TabIndex = 8;
            this.labelControl_Handeling.Text = "Đang tải hóa đơn.... Vui lòng đợi!";
            this.labelControl_Handeling.Visible = false;
            // 
            // progressBarControl_Handeling
            // 
            this.progressBarControl_Handeling.Location = new System.Drawing.Point(12, 336);
            this.progressBarControl_Handeling.Margin = new System.Windows.Forms.Padding(2);
            this.progressBarControl_Handeling.Name = "progressBarControl_Handeling";
            this.progressBarControl_Handeling.Properties.TextOrientation = DevExpress.Utils.Drawing.TextOrientation.Horizontal;
            this.progressBarControl_Handeling.Size = new System.Drawing.Size(724, 20);
            this.progressBarControl_Handeling.TabIndex = 7;
            this.progressBarControl_Handeling.Visible = false;
            // 
            // xtraTabControl_Infomation
            // 
            this.xtraTabControl_Infomation.AppearancePage.Header.Image = ((System.Drawing.Image)(resources.GetObject("xtraTabControl_Infomation.AppearancePage.Header.Image")));
            this.xtraTabControl_Infomation.AppearancePage.Header.Options.UseImage = true;
            this.xtraTabControl_Infomation.Location = new System.Drawing.Point(10, 4);
            this.xtraTabControl_Infomation.Margin = new System.Windows.Forms.Padding(2);
            this.xtraTabControl_Infomation.Name = "xtraTabControl_Infomation";
            this.xtraTabControl_Infomation.SelectedTabPage = this.xtraTabPage_Infomation;
            this.xtraTabControl_Infomation.Size = new System.Drawing.Size(727, 92);
            this.xtraTabControl_Infomation.TabIndex = 5;
            this.xtraTabControl_Infomation.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage_Infomation});
            // 
            // xtraTabPage_Infomation
            // 
            this.xtraTabPage_Infomation.Controls.Add(this.textEdit_Password);
            this.xtraTabPage_Infomation.Controls.Add(this.textEdit_MST);
            this.xtraTabPage_Infomation.Controls.Add(this.marqueeProgressBar_Check);
            this.xtraTabPage_Infomation.Controls.Add(this.comboBox_ListCRMServer);
            this.xtraTabPage_Infomation.Controls.Add(this.simpleButton_Check);
            this.xtraTabPage_Infomation.Controls.Add(this.label2);
            this.xtraTabPage_Infomation.Controls.Add(this.label1);
            this.xtraTabPage_Infomation.Controls.Add(this.label3);
            this.xtraTabPage_Infomation.Controls.Add(this.labelControl_Check);
            this.xtraTabPage_Infomation.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("xtraTabPage_Infomation.ImageOptions.Image")));
            this.xtraTabPage_Infomation.Margin = new System.Windows.Forms.Padding(2);
            this.xtraTabPage_Infomation.Name = "xtraTabPage_Infomation";
            this.xtraTabPage_Infomation.Size = new System.Drawing.Size(725, 64);
            this.xtraTabPage_Infomation.Text = "Nhập thông tin";
            // 
            // textEdit_Password
            // 
            this.textEdit_Password.Location = new System.Drawing.Point(279, 35);
            this.textEdit_Password.Name = "textEdit_Password";
            this.textEdit_Password.Properties.PasswordChar = '*';
            this.textEdit_Password.Size = new System.Drawing.Size(133, 22);
            this.textEdit_Password.TabIndex = 2;
            this.textEdit_Password.ToolTip = "Mật khẩu đăng nhập";
            this.textEdit_Password.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textEdit_Password_KeyPress);
            // 
            // textEdit_MST
            // 
            this.textEdit_MST.Location = new System.Drawing.Point(83, 35);
            this.textEdit_MST.Name = "textEdit_MST";
            this.textEdit_MST.Size = new System.Drawing.Size(133, 22);
            this.textEdit_MST.TabIndex = 1;
            this.textEdit_MST.ToolTip = "Tài khoản đăng nhập";
            // 
            // marqueeProgressBar_Check
            // 
            this.marqueeProgressBar_Check.EditValue = 0;
            this.marqueeProgressBar_Check.Location = new System.Drawing.Point(533, 36);
            this.marqueeProgressBar_Check.Name = "marqueeProgressBar_Check";
            this.marqueeProgressBar_Check.Size = new System.Drawing.Size(184, 18);
            this.marqueeProgressBar_Check.TabIndex = 4;
            this.marqueeProgressBar_Check.Visible = false;
            // 
            // labelControl_Check
            // 
            this.labelControl_Check.Appearance.ForeColor = System.Drawing.Color.Blue;
            this.labelControl_Check.Appearance.Options.UseForeColor = true;
            this.labelControl_Check.Location = new System.Drawing.Point(533, 16);
            this.labelControl_Check.Margin = new System.Windows.Forms.Padding(2);
            this.labelControl_Check.Name = "labelControl_Check";
            this.labelControl_Check.Size = new System.Drawing.Size(83, 15);
            this.labelControl_Check.TabIndex = 8;
            this.labelControl_Check.Text = "Đang kiểm tra...";
            this.labelControl_Check.Visible = false;
            // 
            // backgroundWorker_Check
            // 
            this.backgroundWorker_Check.WorkerReportsProgress = true;
            this.backgroundWorker_Check.WorkerSupportsCancellation = true;
            this.backgroundWorker_Check.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_Check_DoWork);
            this.backgroundWorker_Check.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_Check_ProgressChanged);
            this.backgroundWorker_Check.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_Check_RunWorkerCompleted);
            // 
            // backgroundWorker_Download
            // 
            this.backgroundWorker_Download.WorkerReportsProgress = true;
            this.backgroundWorker_Download.WorkerSupportsCancellation = true;
            this.backgroundWorker_Download.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_Download_DoWork);
            this.backgroundWorker_Download.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_Download_ProgressChanged);
            this.backgroundWorker_Download.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_Download_RunWorkerCompleted);
            // 
            // simpleButton_CancelAction
            // 
            this.simpleButton_CancelAction.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.simpleButton_CancelAction.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton_CancelAction.ImageOptions.Image")));
            this.simpleButton_CancelAction.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.simpleButton_CancelAction.Location = new System.Drawing.Point(613, 309);
            this.simpleButton_CancelAction.LookAndFeel.SkinMaskColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.simpleButton_CancelAction.LookAndFeel.SkinMaskColor2 = System.Drawing.Color.Blue;
            this.simpleButton_CancelAction.LookAndFeel.SkinName = "Office 2016 Colorful";
            this.simpleButton_CancelAction.Margin = new System.Windows.Forms.Padding(2);
            this.simpleButton_CancelAction.Name = "simpleButton_CancelAction";
            this.simpleButton_CancelAction.Size = new System.Drawing.Size(123, 25);
            this.simpleButton_CancelAction.TabIndex = 21;
            this.simpleButton_CancelAction.Text = "Thoát";
            this.simpleButton_CancelAction.Click += new System.EventHandler(this.simpleButton_CancelDownloading_Click);
            // 
            // backgroundWorker_Print
            // 
            this.backgroundWorker_Print.WorkerReportsProgress = true;
            this.backgroundWorker_Print.WorkerSupportsCancellation = true;
            this.backgroundWorker_Print.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_Print_DoWork);
            this.backgroundWorker_Print.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_Print_ProgressChanged);
            this.backgroundWorker_Print.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_Print_RunWorkerCompleted);
            // 
            // MainView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(745, 366);
            this.Controls.Add(this.xtraTabControl_Infomation);
            this.Controls.Add(this.xtraTabControl_Action);
            this.Controls.Add(this.progressBarControl_Handeling);
            this.Controls.Add(this.labelControl_Handeling);
            this.Controls.Add(this.simpleButton_CancelAction);
            this.FormBorderEffect = DevExpress.XtraEditors.FormBorderEffect.Shadow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Seven Classic";
            this.LookAndFeel.TouchUIMode = DevExpress.Utils.DefaultBoolean.False;
            this.MaximizeBox = false;
            this.Name = "MainView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Tải In CALVENIX Invoice TT32 V 1.0.2";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainView_FormClosing);
            this.Load += new System.EventHandler(this.MainView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2item)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl_Action)).EndInit();
            this.xtraTabControl_Action.ResumeLayout(false);
            this.xtraTabPage_DownloadInvoice.ResumeLayout(false);
            this.xtraTabPage_DownloadInvoice.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_SeriInvoice.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup_SelectNumberOrDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_DownloadXML.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_HDDaHuy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_HDHoanTat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_DownloadPdfConvert.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_DownloadPdf.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit_ToDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit_ToDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit_FromDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit_FromDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_ToNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_FromNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit_Path.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl_Handeling.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl_Infomation)).EndInit();
            this.xtraTabControl_Infomation.ResumeLayout(false);
            this.xtraTabPage_Infomation.ResumeLayout(false);
            this.xtraTabPage_Infomation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_Password.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_MST.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBar_Check.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
