// Stand-in for the Infragistics WinForms library, written for this project.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Colours, font, text alignment and image for a control or tree node. Only the values that
	/// were set are applied; the rest stay as the control has them.
	/// </summary>
	public class Appearance
	{
		Color foreColor, backColor;
		HAlign textHAlign;
		VAlign textVAlign;
		object image;

		public Appearance()
		{
			FontData = new FontData(this);
		}

		internal event EventHandler Changed;

		public FontData FontData { get; }

		public Color ForeColor { get => foreColor; set { foreColor = value; OnChanged(); } }

		public Color BackColor { get => backColor; set { backColor = value; OnChanged(); } }

		/// <summary>Only an <see cref="System.Drawing.Image"/> is shown; other values are ignored.</summary>
		public object Image { get => image; set { image = value; OnChanged(); } }

		public HAlign TextHAlign { get => textHAlign; set { textHAlign = value; OnChanged(); } }

		public VAlign TextVAlign { get => textVAlign; set { textVAlign = value; OnChanged(); } }

		public string TextHAlignAsString
		{
			get => textHAlign.ToString();
			set => TextHAlign = (HAlign)Enum.Parse(typeof(HAlign), value, true);
		}

		public string TextVAlignAsString
		{
			get => textVAlign.ToString();
			set => TextVAlign = (VAlign)Enum.Parse(typeof(VAlign), value, true);
		}

		internal void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

		/// <summary>Replaces the set parts of <paramref name="current"/> with TextHAlign and TextVAlign.</summary>
		ContentAlignment Align(ContentAlignment current)
		{
			// ContentAlignment is one bit per cell: bit (4 * row + column).
			int bit = 0;
			while ((1 << bit) != (int)current)
				bit++;
			int column = textHAlign == HAlign.Default ? bit % 4 : (int)textHAlign - 1;
			int row = textVAlign == VAlign.Default ? bit / 4 : (int)textVAlign - 1;
			return (ContentAlignment)(1 << (4 * row + column));
		}

		internal void ApplyTo(Control control)
		{
			Font font = FontData.Resolve(control.Parent?.Font ?? Control.DefaultFont);
			if (font != null)
				control.Font = font;
			if (!foreColor.IsEmpty)
				control.ForeColor = foreColor;
			if (!backColor.IsEmpty)
				control.BackColor = backColor;
			if (control is ButtonBase button)
			{
				button.TextAlign = Align(button.TextAlign);
				if (image is Image picture)
					button.Image = picture;
			}
			else if (control is Label label)
			{
				label.TextAlign = Align(label.TextAlign);
				if (image is Image picture)
					label.Image = picture;
			}
		}
	}

	public class FontData
	{
		readonly Appearance owner;
		string name;
		float sizeInPoints;
		DefaultableBoolean bold, italic;

		internal FontData(Appearance owner)
		{
			this.owner = owner;
		}

		public string Name { get => name; set { name = value; owner.OnChanged(); } }

		public float SizeInPoints { get => sizeInPoints; set { sizeInPoints = value; owner.OnChanged(); } }

		public DefaultableBoolean Bold { get => bold; set { bold = value; owner.OnChanged(); } }

		public DefaultableBoolean Italic { get => italic; set { italic = value; owner.OnChanged(); } }

		public string BoldAsString { get => bold.ToString(); set => Bold = Parse(value); }

		public string ItalicAsString { get => italic.ToString(); set => Italic = Parse(value); }

		static DefaultableBoolean Parse(string value) => (DefaultableBoolean)Enum.Parse(typeof(DefaultableBoolean), value, true);

		static FontStyle With(FontStyle style, FontStyle flag, DefaultableBoolean value) =>
			value == DefaultableBoolean.Default ? style : value == DefaultableBoolean.True ? style | flag : style & ~flag;

		/// <summary>The font made from <paramref name="baseFont"/> and the set values, or null when none is set.</summary>
		internal Font Resolve(Font baseFont)
		{
			if (string.IsNullOrEmpty(name) && sizeInPoints <= 0 && bold == DefaultableBoolean.Default && italic == DefaultableBoolean.Default)
				return null;
			FontStyle style = With(With(baseFont.Style, FontStyle.Bold, bold), FontStyle.Italic, italic);
			return new Font(string.IsNullOrEmpty(name) ? baseFont.FontFamily.Name : name, sizeInPoints > 0 ? sizeInPoints : baseFont.SizeInPoints, style);
		}
	}

	/// <summary>Holds the appearance of one control or node and applies it again whenever it changes.</summary>
	internal sealed class AppearanceHolder
	{
		readonly Action<Appearance> apply;
		Appearance value;

		public AppearanceHolder(Action<Appearance> apply)
		{
			this.apply = apply;
		}

		/// <summary>For a control, which is also updated when it moves to a parent with another font.</summary>
		public AppearanceHolder(Control control) : this(a => a.ApplyTo(control))
		{
			control.ParentChanged += delegate { Apply(); };
		}

		public Appearance Value
		{
			get
			{
				if (value == null)
					Value = new Appearance();
				return value;
			}
			set
			{
				if (this.value != null)
					this.value.Changed -= OnChanged;
				this.value = value;
				if (value != null)
					value.Changed += OnChanged;
				Apply();
			}
		}

		void OnChanged(object sender, EventArgs e) => Apply();

		void Apply()
		{
			if (value != null)
				apply(value);
		}
	}
}
