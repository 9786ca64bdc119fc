/*
 * Shows label text that may contain a small set of HTML-like tags, turning them into WinForms
 * label settings. Setting Text runs Format, which removes each tag, turns line-break tags into
 * newlines plus extra height, and turns center, bold and italic tags into alignment and font
 * changes. Constructors make the label fill its container and store the formatted text as
 * OriginalText.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Welnetix.OmniSearch.Configuration;

namespace Welnetix.OmniSearch.Windows
{
	[ToolboxItem(false)]
	internal class OmniSearchLiteral : Label
	{
		/// <summary>
		/// Trims newlines, spaces and NUL from both ends; the character set is built on the first
		/// call and kept in a static field.
		/// </summary>
		public static string Trim(string buffer)
		{
			if (_trimCharacters == null)
			{
				_trimCharacters = new char[Environment.NewLine.Length + 2];
				for (int i = 0; i < Environment.NewLine.Length; i++)
				{
					_trimCharacters[i] = Environment.NewLine[i];
				}
				_trimCharacters[Environment.NewLine.Length] = ' ';
				_trimCharacters[Environment.NewLine.Length + 1] = '\0';
			}
			return buffer.Trim(_trimCharacters);
		}

		/* Properties */
		public static OmniSearchLiteral Empty
		{
			// Each access returns a new zero-height instance.
			get { return new OmniSearchLiteral(0); }
		}
		public string Text
		{
			get { return base.Text; }
			set { base.Text = Format(value); }
		}
		public string OriginalText
		{
			get { return _originalText; }
		}
		public bool Bold
		{
			set
			{
				if (Font != null)
				{
					if (Font.Bold != value) Font = new Font(Font, value ? FontStyle.Bold : FontStyle.Regular);
				}
				else if (value)
				{
					if (Parent != null) Font = new Font(Parent.Font, FontStyle.Bold);
					else Font = new Font(Font, FontStyle.Bold);
				}
			}
		}


		/* Constructor */
		public OmniSearchLiteral()
		{
			Dock = DockStyle.Fill;
			TextAlign = ContentAlignment.MiddleLeft;
			Margin = new Padding(3, 1, 3, 1);
		}
		public OmniSearchLiteral(int height) : this()
		{
			Height = height;
		}
		public OmniSearchLiteral(string text) : this()
		{
			Height = DEFAULT_HEIGHT;
			Text = text;
			// Holds the text after the Text setter has run Format, not the raw argument.
			_originalText = Text;
		}
		public OmniSearchLiteral(string text, bool autoSize) : this()
		{
			AutoSize = autoSize;
			Text = text;
			_originalText = Text;
		}
		public OmniSearchLiteral(string text, ContentAlignment textAlign) : this(text, true)
		{
			TextAlign = textAlign;
		}
		public OmniSearchLiteral(string text, OmniSearchData compositeData) : this(text)
		{
			compositeData.AddReplacementControl(this);
		}

		/* Public */
		public void ResizeWidth()
		{
			Size size = new Size(Width, int.MaxValue);
			// Measures the wrapped text at the current width; the height is only raised, never
			// lowered.
			size = TextRenderer.MeasureText(Text, Font, size, TextFormatFlags.WordBreak);
			size.Height += Padding.Vertical + Margin.Vertical;
			if (Height < size.Height) Height = size.Height;
		}

		private string Format(string text)
		{
			if (!string.IsNullOrEmpty(text))
			{
				text = text.Replace("&nbsp;", " ");
				int start;
				// Each pass removes one tag, so "A<br>B" becomes "A", a newline and "B", with
				// AutoSize off and Height raised by 24. A '<' with no later '>' stops the loop and
				// leaves the rest of the text unchanged.
				while ((start = text.IndexOf('<')) >= 0)
				{
					int end = text.IndexOf('>', start);
					if (end < 0) break;

					// Upper-casing makes the match ignore case, and a closing "</bold>" also
					// contains BOLD.
					string prefix = text.Substring(start + 1, end - start - 1).ToUpper();
					string replace;
					if (prefix.StartsWith("BR"))
					{
						replace = Environment.NewLine;
						AutoSize = false;
						Height += DEFAULT_HEIGHT;
					}
					else
					{
						replace = string.Empty;
						if (prefix.Contains("CENTER")) TextAlign = ContentAlignment.MiddleCenter;
						if (prefix.Contains("BOLD")) Font = new Font(Font, FontStyle.Bold);
						if (prefix.Contains("ITALIC")) Font = new Font(Font, FontStyle.Italic);
					}

					if (start == 0) text = replace + text.Substring(end + 1);
					else text = text.Substring(0, start) + replace + text.Substring(end + 1);
				}
				text = Trim(text);
			}
			return text;
		}


		/* Private */
		private static char[] _trimCharacters;

		private string _originalText;
		private const int DEFAULT_HEIGHT = 24;
	}
}
