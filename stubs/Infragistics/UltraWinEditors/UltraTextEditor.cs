// Stand-in for the Infragistics WinForms library, written for this project.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// A TextBox that shows NullText (in NullTextAppearance) while it is empty and not focused,
	/// and can carry editor buttons docked on its right edge.
	/// </summary>
	public class UltraTextEditor : TextBox, ISupportInitialize
	{
		readonly Label nullLabel = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, Cursor = Cursors.IBeam };
		readonly AppearanceHolder nullTextAppearance;
		DefaultableBoolean useFlatMode;
		bool hasFocus;

		public UltraTextEditor()
		{
			// The designer sizes these editors taller than one text line.
			AutoSize = false;
			ButtonsRight = new EditorButtonsCollection(this);
			nullTextAppearance = new AppearanceHolder(nullLabel);
			nullLabel.Click += delegate { Focus(); };
			Controls.Add(nullLabel);
			UpdateNullText();
		}

		public event EditorButtonEventHandler EditorButtonClick;

		public EditorButtonsCollection ButtonsRight { get; }

		public string NullText { get => nullLabel.Text; set { nullLabel.Text = value; UpdateNullText(); } }

		public Appearance NullTextAppearance { get => nullTextAppearance.Value; set => nullTextAppearance.Value = value; }

		public ShowInkButton ShowInkButton { get; set; }

		public DefaultableBoolean UseFlatMode
		{
			get => useFlatMode;
			set { useFlatMode = value; BorderStyle = value == DefaultableBoolean.True ? BorderStyle.FixedSingle : BorderStyle.Fixed3D; }
		}

		public ScrollBars Scrollbars { get => ScrollBars; set => ScrollBars = value; }

		public void BeginInit() { }

		public void EndInit() { }

		internal void OnEditorButtonClick(EditorButton button) => EditorButtonClick?.Invoke(this, new EditorButtonEventArgs(button));

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			UpdateNullText();
		}

		protected override void OnGotFocus(EventArgs e)
		{
			hasFocus = true;
			base.OnGotFocus(e);
			UpdateNullText();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			hasFocus = false;
			base.OnLostFocus(e);
			UpdateNullText();
		}

		protected override void OnReadOnlyChanged(EventArgs e)
		{
			base.OnReadOnlyChanged(e);
			UpdateNullText();
		}

		void UpdateNullText()
		{
			nullLabel.BackColor = BackColor;
			nullLabel.Visible = TextLength == 0 && !hasFocus && nullLabel.Text.Length > 0;
		}
	}

	public class EditorButtonsCollection
	{
		readonly UltraTextEditor owner;

		internal EditorButtonsCollection(UltraTextEditor owner)
		{
			this.owner = owner;
		}

		public void Add(EditorButton button)
		{
			owner.Controls.Add(button.View);
			button.View.Click += delegate { owner.OnEditorButtonClick(button); };
		}
	}

	/// <summary>A button shown inside an UltraTextEditor; its clicks raise the editor's EditorButtonClick.</summary>
	public class EditorButton
	{
		internal readonly Misc.UltraButton View = new Misc.UltraButton
		{
			Dock = DockStyle.Right,
			AutoSize = true,
			AutoSizeMode = AutoSizeMode.GrowAndShrink,
			Cursor = Cursors.Default,
			TabStop = false,
		};

		public EditorButton(string key)
		{
			Key = key;
		}

		public string Key { get; set; }

		public string Text { get => View.Text; set => View.Text = value; }

		public Appearance Appearance { get => View.Appearance; set => View.Appearance = value; }

		public UIElementButtonStyle ButtonStyle { get => View.ButtonStyle; set => View.ButtonStyle = value; }
	}

	public delegate void EditorButtonEventHandler(object sender, EditorButtonEventArgs e);

	public class EditorButtonEventArgs : EventArgs
	{
		public EditorButtonEventArgs(EditorButton button)
		{
			Button = button;
		}

		public EditorButton Button { get; }
	}
}
