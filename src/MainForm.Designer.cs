namespace renvinix
{
	partial class MainForm
	{
		/// <summary>
		/// The window's settings and its BackgroundWorker; Program.CreateEvent attaches the key,
		/// mouse, wheel and DoWork handlers, and Main watches IsDisposed for the closed window.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.BGwork = new System.ComponentModel.BackgroundWorker();
			this.SuspendLayout();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(1280, 720);
			this.KeyPreview = true;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.ResumeLayout(false);
		}
	}
}
