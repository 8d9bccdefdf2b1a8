/*
 * A fixed-size prompt with one text box and OK and Cancel buttons. The Set methods return the
 * dialog itself, so calls can be chained before showing it. InputText reads the box after it
 * closes.
 */
using System.Windows.Forms;

namespace InfinityDownloader {
	public class InputDialog : Form {
		private TextBox _txtInput = new TextBox { Left = 8, Top = 8, Width = 276 };
		/// <summary>
		/// Each button's DialogResult closes the dialog with that result when clicked, with no
		/// click handler needed.
		/// </summary>
		private Button _btnOk = new Button { Text = "OK", Left = 128, Top = 36, DialogResult = DialogResult.OK };
		private Button _btnCancel = new Button { Text = "Cancel", Left = 209, Top = 36, DialogResult = DialogResult.Cancel };

		public InputDialog() {
			ClientSize = new System.Drawing.Size(292, 68);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			Controls.AddRange(new Control[] { _txtInput, _btnOk, _btnCancel });
			// Enter presses OK and Escape presses Cancel through these two properties.
			AcceptButton = _btnOk;
			CancelButton = _btnCancel;
		}

		public string InputText {
			get { return _txtInput.Text; }
		}

		public InputDialog SetCaption(string caption) {
			Text = caption;
			return this;
		}

		public InputDialog SetBtnOkText(string text) {
			_btnOk.Text = text;
			return this;
		}

		public InputDialog SetInputText(string text) {
			_txtInput.Text = text;
			return this;
		}
	}
}
