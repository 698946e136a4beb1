using System;
using System.Windows.Forms;

namespace MamClient2.UploadPart
{
    /// <summary>
    /// 定时上载设置: whether the timer is on and when it starts the upload.
    /// </summary>
    public partial class TimerSettingForm : Form
    {
        public TimerSettingForm(bool enableTimer, DateTime actTime)
        {
            InitializeComponent();
            checkBoxEnable.Checked = enableTimer;
            dateTimePickerActTime.Value = actTime;
        }

        public bool EnableTimer
        {
            get { return checkBoxEnable.Checked; }
        }

        public DateTime ActTime
        {
            get { return dateTimePickerActTime.Value; }
        }
    }
}
