namespace LORDEZO.DocumentViews.HWConfig
{
    partial class VTBHWCanGeneralPage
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.cbCANProtocoll = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbBaudRate = new System.Windows.Forms.TextBox();
            this.rbSyncOff = new System.Windows.Forms.RadioButton();
            this.rbSyncOn = new System.Windows.Forms.RadioButton();
            this.rbCANErrNoControl = new System.Windows.Forms.RadioButton();
            this.rbCANErrStandard = new System.Windows.Forms.RadioButton();
            this.rbCANErrCustom = new System.Windows.Forms.RadioButton();
            this.rbSlowPx2 = new System.Windows.Forms.RadioButton();
            this.rbSlowPx1 = new System.Windows.Forms.RadioButton();
            this.rbSlowPx0 = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lbMappedObject = new System.Windows.Forms.ListBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lbPDO_EventTime = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lbPDO_InhibitTime = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lbPDO_Comm = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lbPDO_CobId = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lbPDO_Byte = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lbPDO_Modo = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "@_Protocollo";
            // 
            // cbCANProtocoll
            // 
            this.cbCANProtocoll.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCANProtocoll.FormattingEnabled = true;
            this.cbCANProtocoll.Location = new System.Drawing.Point(91, 6);
            this.cbCANProtocoll.Name = "cbCANProtocoll";
            this.cbCANProtocoll.Size = new System.Drawing.Size(206, 21);
            this.cbCANProtocoll.TabIndex = 1;
            this.cbCANProtocoll.SelectedIndexChanged += new System.EventHandler(this.cbCANProtocoll_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(303, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 17);
            this.label2.TabIndex = 2;
            this.label2.Text = "@_Baud rate";
            // 
            // tbBaudRate
            // 
            this.tbBaudRate.Location = new System.Drawing.Point(384, 6);
            this.tbBaudRate.Name = "tbBaudRate";
            this.tbBaudRate.Size = new System.Drawing.Size(131, 20);
            this.tbBaudRate.TabIndex = 3;
            this.tbBaudRate.TextChanged += new System.EventHandler(this.tbBaudRate_TextChanged);
            // 
            // rbSyncOff
            // 
            this.rbSyncOff.AutoSize = true;
            this.rbSyncOff.Location = new System.Drawing.Point(6, 26);
            this.rbSyncOff.Name = "rbSyncOff";
            this.rbSyncOff.Size = new System.Drawing.Size(56, 17);
            this.rbSyncOff.TabIndex = 5;
            this.rbSyncOff.TabStop = true;
            this.rbSyncOff.Text = "@_Off";
            this.rbSyncOff.UseVisualStyleBackColor = true;
            this.rbSyncOff.CheckedChanged += new System.EventHandler(this.rbSyncOff_CheckedChanged);
            // 
            // rbSyncOn
            // 
            this.rbSyncOn.AutoSize = true;
            this.rbSyncOn.Location = new System.Drawing.Point(78, 26);
            this.rbSyncOn.Name = "rbSyncOn";
            this.rbSyncOn.Size = new System.Drawing.Size(56, 17);
            this.rbSyncOn.TabIndex = 6;
            this.rbSyncOn.TabStop = true;
            this.rbSyncOn.Text = "@_On";
            this.rbSyncOn.UseVisualStyleBackColor = true;
            this.rbSyncOn.CheckedChanged += new System.EventHandler(this.rbSyncOn_CheckedChanged);
            // 
            // rbCANErrNoControl
            // 
            this.rbCANErrNoControl.AutoSize = true;
            this.rbCANErrNoControl.Location = new System.Drawing.Point(6, 26);
            this.rbCANErrNoControl.Name = "rbCANErrNoControl";
            this.rbCANErrNoControl.Size = new System.Drawing.Size(84, 17);
            this.rbCANErrNoControl.TabIndex = 8;
            this.rbCANErrNoControl.TabStop = true;
            this.rbCANErrNoControl.Text = "@_Nessuno";
            this.rbCANErrNoControl.UseVisualStyleBackColor = true;
            this.rbCANErrNoControl.CheckedChanged += new System.EventHandler(this.rbCANErrNoControl_CheckedChanged);
            // 
            // rbCANErrStandard
            // 
            this.rbCANErrStandard.AutoSize = true;
            this.rbCANErrStandard.Location = new System.Drawing.Point(98, 26);
            this.rbCANErrStandard.Name = "rbCANErrStandard";
            this.rbCANErrStandard.Size = new System.Drawing.Size(85, 17);
            this.rbCANErrStandard.TabIndex = 9;
            this.rbCANErrStandard.TabStop = true;
            this.rbCANErrStandard.Text = "@_Standard";
            this.rbCANErrStandard.UseVisualStyleBackColor = true;
            this.rbCANErrStandard.CheckedChanged += new System.EventHandler(this.rbCANErrStandard_CheckedChanged);
            // 
            // rbCANErrCustom
            // 
            this.rbCANErrCustom.AutoSize = true;
            this.rbCANErrCustom.Location = new System.Drawing.Point(189, 26);
            this.rbCANErrCustom.Name = "rbCANErrCustom";
            this.rbCANErrCustom.Size = new System.Drawing.Size(77, 17);
            this.rbCANErrCustom.TabIndex = 10;
            this.rbCANErrCustom.TabStop = true;
            this.rbCANErrCustom.Text = "@_Custom";
            this.rbCANErrCustom.UseVisualStyleBackColor = true;
            this.rbCANErrCustom.CheckedChanged += new System.EventHandler(this.rbCANErrCustom_CheckedChanged);
            // 
            // rbSlowPx2
            // 
            this.rbSlowPx2.AutoSize = true;
            this.rbSlowPx2.Location = new System.Drawing.Point(92, 26);
            this.rbSlowPx2.Name = "rbSlowPx2";
            this.rbSlowPx2.Size = new System.Drawing.Size(31, 17);
            this.rbSlowPx2.TabIndex = 14;
            this.rbSlowPx2.TabStop = true;
            this.rbSlowPx2.Text = "2";
            this.rbSlowPx2.UseVisualStyleBackColor = true;
            this.rbSlowPx2.CheckedChanged += new System.EventHandler(this.rbSlowPx2_CheckedChanged);
            // 
            // rbSlowPx1
            // 
            this.rbSlowPx1.AutoSize = true;
            this.rbSlowPx1.Location = new System.Drawing.Point(49, 26);
            this.rbSlowPx1.Name = "rbSlowPx1";
            this.rbSlowPx1.Size = new System.Drawing.Size(31, 17);
            this.rbSlowPx1.TabIndex = 13;
            this.rbSlowPx1.TabStop = true;
            this.rbSlowPx1.Text = "1";
            this.rbSlowPx1.UseVisualStyleBackColor = true;
            this.rbSlowPx1.CheckedChanged += new System.EventHandler(this.rbSlowPx1_CheckedChanged);
            // 
            // rbSlowPx0
            // 
            this.rbSlowPx0.AutoSize = true;
            this.rbSlowPx0.Location = new System.Drawing.Point(6, 26);
            this.rbSlowPx0.Name = "rbSlowPx0";
            this.rbSlowPx0.Size = new System.Drawing.Size(31, 17);
            this.rbSlowPx0.TabIndex = 12;
            this.rbSlowPx0.TabStop = true;
            this.rbSlowPx0.Text = "0";
            this.rbSlowPx0.UseVisualStyleBackColor = true;
            this.rbSlowPx0.CheckedChanged += new System.EventHandler(this.rbSlowPx0_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbSyncOn);
            this.groupBox1.Controls.Add(this.rbSyncOff);
            this.groupBox1.Location = new System.Drawing.Point(6, 33);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(145, 55);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "@_Sync";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rbCANErrCustom);
            this.groupBox2.Controls.Add(this.rbCANErrNoControl);
            this.groupBox2.Controls.Add(this.rbCANErrStandard);
            this.groupBox2.Location = new System.Drawing.Point(292, 33);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(276, 55);
            this.groupBox2.TabIndex = 16;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "@_Check errori CAN";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rbSlowPx2);
            this.groupBox3.Controls.Add(this.rbSlowPx0);
            this.groupBox3.Controls.Add(this.rbSlowPx1);
            this.groupBox3.Location = new System.Drawing.Point(157, 33);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(129, 55);
            this.groupBox3.TabIndex = 17;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "@_Slow Px";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.lbMappedObject);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Controls.Add(this.lbPDO_EventTime);
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Controls.Add(this.lbPDO_InhibitTime);
            this.groupBox4.Controls.Add(this.label6);
            this.groupBox4.Controls.Add(this.lbPDO_Comm);
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Controls.Add(this.lbPDO_CobId);
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Controls.Add(this.lbPDO_Byte);
            this.groupBox4.Controls.Add(this.label8);
            this.groupBox4.Controls.Add(this.lbPDO_Modo);
            this.groupBox4.Controls.Add(this.label9);
            this.groupBox4.Location = new System.Drawing.Point(6, 94);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(380, 325);
            this.groupBox4.TabIndex = 18;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "@_Dati PDO";
            // 
            // lbMappedObject
            // 
            this.lbMappedObject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbMappedObject.FormattingEnabled = true;
            this.lbMappedObject.IntegralHeight = false;
            this.lbMappedObject.Location = new System.Drawing.Point(183, 163);
            this.lbMappedObject.Name = "lbMappedObject";
            this.lbMappedObject.Size = new System.Drawing.Size(189, 156);
            this.lbMappedObject.TabIndex = 13;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(171, 140);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(103, 20);
            this.label3.TabIndex = 12;
            this.label3.Text = "@_Oggetti mappati";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbPDO_EventTime
            // 
            this.lbPDO_EventTime.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbPDO_EventTime.Location = new System.Drawing.Point(278, 116);
            this.lbPDO_EventTime.Name = "lbPDO_EventTime";
            this.lbPDO_EventTime.Size = new System.Drawing.Size(94, 20);
            this.lbPDO_EventTime.TabIndex = 11;
            this.lbPDO_EventTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(180, 116);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(92, 20);
            this.label7.TabIndex = 10;
            this.label7.Text = "@_Event_time";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbPDO_InhibitTime
            // 
            this.lbPDO_InhibitTime.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbPDO_InhibitTime.Location = new System.Drawing.Point(278, 96);
            this.lbPDO_InhibitTime.Name = "lbPDO_InhibitTime";
            this.lbPDO_InhibitTime.Size = new System.Drawing.Size(94, 20);
            this.lbPDO_InhibitTime.TabIndex = 9;
            this.lbPDO_InhibitTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(180, 96);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(92, 20);
            this.label6.TabIndex = 8;
            this.label6.Text = "@_Inhibit_time";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbPDO_Comm
            // 
            this.lbPDO_Comm.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbPDO_Comm.Location = new System.Drawing.Point(278, 76);
            this.lbPDO_Comm.Name = "lbPDO_Comm";
            this.lbPDO_Comm.Size = new System.Drawing.Size(94, 20);
            this.lbPDO_Comm.TabIndex = 7;
            this.lbPDO_Comm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(180, 76);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(92, 20);
            this.label5.TabIndex = 6;
            this.label5.Text = "@_Comm";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbPDO_CobId
            // 
            this.lbPDO_CobId.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbPDO_CobId.Location = new System.Drawing.Point(278, 56);
            this.lbPDO_CobId.Name = "lbPDO_CobId";
            this.lbPDO_CobId.Size = new System.Drawing.Size(94, 20);
            this.lbPDO_CobId.TabIndex = 5;
            this.lbPDO_CobId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(180, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(92, 20);
            this.label4.TabIndex = 4;
            this.label4.Text = "@_Cob_Id";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbPDO_Byte
            // 
            this.lbPDO_Byte.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbPDO_Byte.Location = new System.Drawing.Point(278, 36);
            this.lbPDO_Byte.Name = "lbPDO_Byte";
            this.lbPDO_Byte.Size = new System.Drawing.Size(94, 20);
            this.lbPDO_Byte.TabIndex = 3;
            this.lbPDO_Byte.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(180, 36);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(92, 20);
            this.label8.TabIndex = 2;
            this.label8.Text = "@_Byte";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbPDO_Modo
            // 
            this.lbPDO_Modo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbPDO_Modo.Location = new System.Drawing.Point(278, 16);
            this.lbPDO_Modo.Name = "lbPDO_Modo";
            this.lbPDO_Modo.Size = new System.Drawing.Size(94, 20);
            this.lbPDO_Modo.TabIndex = 1;
            this.lbPDO_Modo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(180, 16);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(92, 20);
            this.label9.TabIndex = 0;
            this.label9.Text = "@_Modo";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox5
            // 
            this.groupBox5.Location = new System.Drawing.Point(392, 94);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(176, 160);
            this.groupBox5.TabIndex = 19;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "@_Parametri";
            // 
            // VTBHWCanGeneralPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.tbBaudRate);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbCANProtocoll);
            this.Controls.Add(this.label1);
            this.Name = "VTBHWCanGeneralPage";
            this.Size = new System.Drawing.Size(672, 531);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbCANProtocoll;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbBaudRate;
        private System.Windows.Forms.RadioButton rbSyncOff;
        private System.Windows.Forms.RadioButton rbSyncOn;
        private System.Windows.Forms.RadioButton rbCANErrNoControl;
        private System.Windows.Forms.RadioButton rbCANErrStandard;
        private System.Windows.Forms.RadioButton rbCANErrCustom;
        private System.Windows.Forms.RadioButton rbSlowPx2;
        private System.Windows.Forms.RadioButton rbSlowPx1;
        private System.Windows.Forms.RadioButton rbSlowPx0;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.ListBox lbMappedObject;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lbPDO_EventTime;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lbPDO_InhibitTime;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lbPDO_Comm;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lbPDO_CobId;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lbPDO_Byte;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lbPDO_Modo;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.GroupBox groupBox5;
    }
}
