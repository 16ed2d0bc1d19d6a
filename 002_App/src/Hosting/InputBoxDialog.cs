using System;
using System.Drawing;
using System.Windows.Forms;

namespace Hosting
{
	/// <summary>
	/// The prompt behind AppHelpers.PromptForInput: a caption, a prompt, a text box with the
	/// default value and OK / Cancel. InputResponse holds the text after OK, "" after Cancel.
	/// </summary>
	internal sealed class InputBoxDialog : Form
	{
		private readonly Label promptLabel = new Label();

		private readonly TextBox inputText = new TextBox();

		public InputBoxDialog()
		{
			Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(226, 76), Size = new Size(75, 25) };
			Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(307, 76), Size = new Size(75, 25) };
			this.promptLabel.SetBounds(12, 9, 370, 30);
			this.inputText.SetBounds(12, 45, 370, 20);
			this.Controls.AddRange(new Control[] { this.promptLabel, this.inputText, okButton, cancelButton });
			this.AcceptButton = okButton;
			this.CancelButton = cancelButton;
			this.ClientSize = new Size(394, 113);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.InputResponse = "";
		}

		public string FormPrompt
		{
			get { return this.promptLabel.Text; }
			set { this.promptLabel.Text = value; }
		}

		public string FormCaption
		{
			get { return this.Text; }
			set { this.Text = value; }
		}

		public string DefaultValue
		{
			get { return this.inputText.Text; }
			set { this.inputText.Text = value; }
		}

		public string InputResponse { get; private set; }

		/// <summary>
		/// Masks the typed text with the given character.
		/// </summary>
		public void SetPasswordChar(char passwordChar)
		{
			this.inputText.PasswordChar = passwordChar;
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			this.InputResponse = (this.DialogResult == DialogResult.OK) ? this.inputText.Text : "";
			base.OnFormClosing(e);
		}
	}
}
