/*
 * Shows a small waiting dialog centered over a given window while a timer cycles its progress bar,
 * and lets the user stop the wait. Pressing Stop raises StopListening for subscribers and then
 * disposes the dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using KWConfig;
using KazaaControl;
using System.Threading;

namespace ConfigurationsWindow
{
	public class Form_WaitingForKazaa : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ProgressBar pbWebIP;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label2;
		public System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button butStop;
		private System.Timers.Timer timer1;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public event StopListeningEventHandler StopListening;

		/// <summary>
		/// The position is computed from the size InitializeComponent gives the form, before the
		/// 280 by 152 size is applied, so the centering uses the designer size.
		/// </summary>
		public Form_WaitingForKazaa(System.Drawing.Point mainLocation, System.Drawing.Size mainSize)
		{
			InitializeComponent();

			this.Location = new System.Drawing.Point(mainLocation.X + (mainSize.Width - this.Size.Width)/2,mainLocation.Y + (mainSize.Height - this.Size.Height)/2);
			this.Size = new System.Drawing.Size(280,152);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The timer is not among the components; disposing it stops it, so it no longer
				// calls into this form.
				timer1.Dispose();
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public void StopListeningNow() 
		{
            OnStopListening(EventArgs.Empty);
        } 

        protected virtual void OnStopListening(EventArgs e) 
		{
			// With no subscribers, nothing is raised.
			if (StopListening != null) 
			{
				// Invokes the delegates.
				StopListening(this,e);
			}
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form_WaitingForKazaa));
			this.pbWebIP = new System.Windows.Forms.ProgressBar();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.butStop = new System.Windows.Forms.Button();
			this.timer1 = new System.Timers.Timer();
			((System.ComponentModel.ISupportInitialize)(this.timer1)).BeginInit();
			this.SuspendLayout();
			// 
			// pbWebIP
			// 
			this.pbWebIP.Location = new System.Drawing.Point(8, 84);
			this.pbWebIP.Name = "pbWebIP";
			this.pbWebIP.Size = new System.Drawing.Size(259, 8);
			this.pbWebIP.TabIndex = 8;
			this.pbWebIP.Value = 1;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(5, 4);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(48, 48);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 7;
			this.pictureBox1.TabStop = false;
			// 
			// label2
			// 
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(8, 58);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(259, 23);
			this.label2.TabIndex = 6;
			this.label2.Text = "Please Wait";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(57, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(231, 32);
			this.label1.TabIndex = 5;
			this.label1.Text = "Kazaa Wireless is attempting to synchronize with your Kazaa application ...";
			// 
			// butStop
			// 
			this.butStop.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.butStop.Location = new System.Drawing.Point(100, 102);
			this.butStop.Name = "butStop";
			this.butStop.TabIndex = 0;
			this.butStop.Text = "&Stop";
			this.butStop.Click += new System.EventHandler(this.butStop_Click);
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.SynchronizingObject = this;
			this.timer1.Elapsed += new System.Timers.ElapsedEventHandler(this.timer1_Elapsed);
			// 
			// Form_WaitingForKazaa
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.butStop;
			this.ClientSize = new System.Drawing.Size(274, 130);
			this.ControlBox = false;
			this.Controls.Add(this.butStop);
			this.Controls.Add(this.pbWebIP);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_WaitingForKazaa";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Syncing with Kazaa";
			((System.ComponentModel.ISupportInitialize)(this.timer1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Runs on the form's thread because the timer's SynchronizingObject is the form. The value
		/// rises by one per tick and wraps to 0: at 99 the increment sets 100, the bar's default
		/// maximum, and the remainder makes it 0.
		/// </summary>
		private void timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			this.pbWebIP.Value = (++this.pbWebIP.Value) % 100;
		}

		/// <summary>
		/// Subscribers are notified before the form is disposed.
		/// </summary>
		private void butStop_Click(object sender, System.EventArgs e)
		{
			this.StopListeningNow();
			this.Dispose();
		}
	}
}
