namespace SerialConsoleUpdater
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private string Scs4000 = "SCS 4000";
        private string Scs4070 = "SCS 4070";
        private string Scs4400 = "SCS 4400";
        private string Scs4600 = "SCS 4600";
        private string Scs5000 = "SCS 5000";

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
            this.searchButton = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.label1 = new System.Windows.Forms.Label();
            this.UpdateFileTextBox = new System.Windows.Forms.TextBox();
            this.UpdateSerialConsoleButton = new System.Windows.Forms.Button();
            this.SendingFlowData = new System.Windows.Forms.TextBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.ProgressLabel = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.details = new System.Windows.Forms.Button();
            this.LessDetails = new System.Windows.Forms.Button();
            this.consoleTypeLabel = new System.Windows.Forms.Label();
            this.consoleTypeComboBox = new System.Windows.Forms.ComboBox();
            this.PortCB = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // searchButton
            // 
            this.searchButton.Location = new System.Drawing.Point(432, 85);
            this.searchButton.Name = "searchButton";
            this.searchButton.Size = new System.Drawing.Size(75, 23);
            this.searchButton.TabIndex = 0;
            this.searchButton.Text = "Browse";
            this.searchButton.UseVisualStyleBackColor = true;
            this.searchButton.Click += new System.EventHandler(this.searchButton_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 71);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(105, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Update File Location";
            // 
            // UpdateFileTextBox
            // 
            this.UpdateFileTextBox.Location = new System.Drawing.Point(13, 87);
            this.UpdateFileTextBox.Name = "UpdateFileTextBox";
            this.UpdateFileTextBox.Size = new System.Drawing.Size(413, 20);
            this.UpdateFileTextBox.TabIndex = 2;
            // 
            // UpdateSerialConsoleButton
            // 
            this.UpdateSerialConsoleButton.Location = new System.Drawing.Point(12, 137);
            this.UpdateSerialConsoleButton.Name = "UpdateSerialConsoleButton";
            this.UpdateSerialConsoleButton.Size = new System.Drawing.Size(153, 23);
            this.UpdateSerialConsoleButton.TabIndex = 3;
            this.UpdateSerialConsoleButton.Text = "Update Serial Console";
            this.UpdateSerialConsoleButton.UseVisualStyleBackColor = true;
            this.UpdateSerialConsoleButton.Click += new System.EventHandler(this.UpdateSerialConsoleButton_Click);
            // 
            // SendingFlowData
            // 
            this.SendingFlowData.Location = new System.Drawing.Point(12, 253);
            this.SendingFlowData.Multiline = true;
            this.SendingFlowData.Name = "SendingFlowData";
            this.SendingFlowData.Size = new System.Drawing.Size(653, 243);
            this.SendingFlowData.TabIndex = 4;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(13, 198);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(559, 23);
            this.progressBar.TabIndex = 5;
            this.progressBar.Visible = false;
            // 
            // ProgressLabel
            // 
            this.ProgressLabel.AutoSize = true;
            this.ProgressLabel.Location = new System.Drawing.Point(214, 182);
            this.ProgressLabel.Name = "ProgressLabel";
            this.ProgressLabel.Size = new System.Drawing.Size(111, 13);
            this.ProgressLabel.TabIndex = 6;
            this.ProgressLabel.Text = "Progress ( 0 of 0 lines)";
            this.ProgressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ProgressLabel.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 237);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(49, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Sending:";
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(12, 137);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(153, 23);
            this.cancelButton.TabIndex = 8;
            this.cancelButton.Text = "Cancel Update";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Visible = false;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // details
            // 
            this.details.Location = new System.Drawing.Point(591, 198);
            this.details.Name = "details";
            this.details.Size = new System.Drawing.Size(75, 23);
            this.details.TabIndex = 9;
            this.details.Text = "More Details";
            this.details.UseVisualStyleBackColor = true;
            this.details.Click += new System.EventHandler(this.details_Click);
            // 
            // LessDetails
            // 
            this.LessDetails.Location = new System.Drawing.Point(591, 198);
            this.LessDetails.Name = "LessDetails";
            this.LessDetails.Size = new System.Drawing.Size(75, 23);
            this.LessDetails.TabIndex = 10;
            this.LessDetails.Text = "Less Details";
            this.LessDetails.UseVisualStyleBackColor = true;
            this.LessDetails.Visible = false;
            this.LessDetails.Click += new System.EventHandler(this.LessDetails_Click);
            // 
            // consoleTypeLabel
            // 
            this.consoleTypeLabel.AutoSize = true;
            this.consoleTypeLabel.Location = new System.Drawing.Point(9, 18);
            this.consoleTypeLabel.Name = "consoleTypeLabel";
            this.consoleTypeLabel.Size = new System.Drawing.Size(75, 13);
            this.consoleTypeLabel.TabIndex = 11;
            this.consoleTypeLabel.Text = "Console Type:";
            // 
            // consoleTypeComboBox
            // 
            this.consoleTypeComboBox.FormattingEnabled = true;
            this.consoleTypeComboBox.Location = new System.Drawing.Point(13, 34);
            this.consoleTypeComboBox.Name = "consoleTypeComboBox";
            this.consoleTypeComboBox.Size = new System.Drawing.Size(243, 21);
            this.consoleTypeComboBox.TabIndex = 12;
            this.consoleTypeComboBox.Text = "Choose a Console";
            this.consoleTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.consoleTypeComboBox_SelectedIndexChanged);
            // 
            // PortCB
            // 
            this.PortCB.FormattingEnabled = true;
            this.PortCB.Location = new System.Drawing.Point(305, 34);
            this.PortCB.Name = "PortCB";
            this.PortCB.Size = new System.Drawing.Size(121, 21);
            this.PortCB.TabIndex = 13;
            this.PortCB.Text = "Choose Port";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(302, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "Port:";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(682, 174);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.PortCB);
            this.Controls.Add(this.consoleTypeComboBox);
            this.Controls.Add(this.consoleTypeLabel);
            this.Controls.Add(this.LessDetails);
            this.Controls.Add(this.details);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.ProgressLabel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.SendingFlowData);
            this.Controls.Add(this.UpdateSerialConsoleButton);
            this.Controls.Add(this.UpdateFileTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.searchButton);
            this.Controls.Add(this.cancelButton);
            this.Name = "Form1";
            this.Text = "Contoso Console Updater";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button searchButton;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox UpdateFileTextBox;
        private System.Windows.Forms.Button UpdateSerialConsoleButton;
        private System.Windows.Forms.TextBox SendingFlowData;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label ProgressLabel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button details;
        private System.Windows.Forms.Button LessDetails;
        private System.Windows.Forms.Label consoleTypeLabel;
        private System.Windows.Forms.ComboBox consoleTypeComboBox;
        private System.Windows.Forms.ComboBox PortCB;
        private System.Windows.Forms.Label label2;
    }
}
