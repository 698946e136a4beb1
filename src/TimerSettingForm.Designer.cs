namespace MamClient2.UploadPart
{
    partial class TimerSettingForm
    {
        private void InitializeComponent()
        {
            this.checkBoxEnable = new System.Windows.Forms.CheckBox();
            this.dateTimePickerActTime = new System.Windows.Forms.DateTimePicker();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // checkBoxEnable
            // 
            this.checkBoxEnable.Location = new System.Drawing.Point(12, 12);
            this.checkBoxEnable.Name = "checkBoxEnable";
            this.checkBoxEnable.Size = new System.Drawing.Size(220, 20);
            this.checkBoxEnable.Text = "启用定时上载";
            // 
            // dateTimePickerActTime
            // 
            this.dateTimePickerActTime.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.dateTimePickerActTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerActTime.Location = new System.Drawing.Point(12, 40);
            this.dateTimePickerActTime.Name = "dateTimePickerActTime";
            this.dateTimePickerActTime.Size = new System.Drawing.Size(220, 21);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(76, 76);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 25);
            this.buttonOK.Text = "确定";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(157, 76);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.Text = "取消";
            // 
            // TimerSettingForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(244, 113);
            this.Controls.Add(this.checkBoxEnable);
            this.Controls.Add(this.dateTimePickerActTime);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TimerSettingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "定时上载";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.CheckBox checkBoxEnable;
        private System.Windows.Forms.DateTimePicker dateTimePickerActTime;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
