/*
 * The main window: Dispose releases the component container before the base form, and the
 * constructor builds the controls through InitializeComponent.
 */
using System.Windows.Forms;
namespace renvinix
{
	public partial class MainForm : Form
	{
		internal System.ComponentModel.BackgroundWorker BGwork;

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		//----------------------------------------------
		// コンストラクタ
		//----------------------------------------------
		public MainForm()
		{
			InitializeComponent();
		}
	}
}
