/*
 * Provides a search filter that picks one value or a start-to-stop range from a list of slider
 * entries, shown as a text box on each side of a custom-drawn slider bar, with an optional red
 * count label. OmniSearchSlider builds the control on the first CreateRuntimeControl call and
 * after that only swaps in new entries, so SetEntries, CalculateCount and ResetSearch need that
 * first call to have happened. SliderControl keeps positions in the data's own units and converts
 * them to and from the 0 to 100 percent scale that SliderUserControl draws with. Typed values and
 * finished drags raise ValueChanged, and OmniSearchSlider answers by copying the control data into
 * its OmniSearchSliderData and marking the count as changed.
 */
using System;
using Welnetix.OmniSearch.Configuration;
using System.Windows.Forms;
using System.Drawing;

namespace Welnetix.OmniSearch.Windows
{
	class OmniSearchSlider : IOmniSearchSlider
	{
		/// <summary>
		/// Filter settings passed in at construction; SetData copies the control's current
		/// positions into it after each change.
		/// </summary>
		OmniSearchSliderData _data;
		/// <summary>
		/// Created once on the first CreateRuntimeControl call and reused for every later call.
		/// </summary>
		SliderControl _slider;

		public OmniSearchSlider(OmniSearchSliderData sliderData)
		{
			_data = sliderData;
		}
		public object CreateRuntimeControl(OmniSearchData compositeData, panelsTypePanel panel, controlsTypeControl control)
		{
			// On a later call the same control is returned with the new entries, and SetData keeps
			// the positions the user had picked.
			if (_slider == null)
			{
				_slider = new SliderControl(_data.SliderEntries);
				// The count label is shown only when the display SQL specifies a count column.
				_slider.Data.ShowCount = _data.DisplaySQL.countColumnSpecified;
				_slider.Data.IsRange = _data.IsRange;
				// The slider's ValueChanged is wrapped in an OmniSearchEvent that carries
				// compositeData, so OnSliderValueChanged receives OmniSearchEventArgs and can
				// report through them that the count changed.
				_slider.ValueChanged += new EventHandler(new OmniSearchEvent(new OmniSearchDelegate(OnSliderValueChanged), compositeData).DoEvent);
				_data.SelectedEntry = new SliderEntry();
				_data.SetData(_slider.Data);
			}
			else
			{
				_slider.SetData(_data.SliderEntries);
			}
			return _slider;
		}
		public void UnloadControl()
		{
		}
		public void SetEntries(SliderEntry[] sliderEntries)
		{
			// Needs the control from CreateRuntimeControl; unlike that method, it takes the
			// entries given here instead of reading them from the filter settings.
			_slider.SetData(sliderEntries);
		}
		public long CalculateCount()
		{
			return _slider.Data.CalculateCount();
		}
		public void ResetSearch()
		{
			// Back to the whole range, as when the control was made.
			_slider.Reset();
			_data.SelectedEntry = new SliderEntry();
			_data.SetData(_slider.Data);
		}
		/// <summary>
		/// Runs only for ValueChanged, which comes from a typed value or the release of a dragged
		/// button, not from each step of a drag.
		/// </summary>
		private void OnSliderValueChanged(object sender, OmniSearchEventArgs e)
		{
			_data.SetData(_slider.Data);
			e.CountChanged = true;
		}

		/// <summary>
		/// A table with the start box in column 0, the slider in column 1, the stop box in column 2
		/// and the count label in column 3.
		/// </summary>
		class SliderControl : TableLayoutPanel
		{
			/// <summary>
			/// Holds the entries and the chosen positions in data units, with StartValueRange and
			/// StopValueRange giving the limits.
			/// </summary>
			OmniSearchSliderControlData _data;
			TextBox _startInput;
			SliderUserControl _sliderControl;
			TextBox _stopInput;
			Label _count;

			public event EventHandler ValueChanged;

			public SliderControl(SliderEntry[] entries)
			{
				Dock = DockStyle.Fill;
				AutoSize = true;
				Margin = Padding.Empty;

				ColumnCount = 5;
				RowCount = 2;

				_data = new OmniSearchSliderControlData(entries);

				_startInput = new TextBox();
				_startInput.Dock = DockStyle.Fill;
				_startInput.Width = 70;
				_startInput.TextAlign = HorizontalAlignment.Right;
				_startInput.KeyDown += new KeyEventHandler(OnStartInputKeyDown);
				_startInput.Leave += new EventHandler(OnStartInputLeave);
				Controls.Add(_startInput, 0, 0);

				_sliderControl = new SliderUserControl();


				_sliderControl.AutoSize = true;
				_sliderControl.HandleCreated += new EventHandler(OnSliderHandleCreated);
				_sliderControl.SliderScroll += new EventHandler(OnSliderScroll);
				_sliderControl.ValueChanged += new EventHandler(OnValueChanged);
				Controls.Add(_sliderControl, 1, 0);

				_stopInput = new TextBox();
				_stopInput.Dock = DockStyle.Fill;
				_stopInput.Width = 70;
				_stopInput.TextAlign = HorizontalAlignment.Right;
				_stopInput.KeyDown += new KeyEventHandler(OnStopInputKeyDown);
				_stopInput.Leave += new EventHandler(OnStopInputLeave);
				Controls.Add(_stopInput, 2, 0);

				_count = new Label();
				_count.Dock = DockStyle.Fill;
				_count.AutoSize = true;
				_count.ForeColor = Color.Red;
				_count.TextAlign = ContentAlignment.MiddleLeft;
				Controls.Add(_count, 3, 0);
			}
			public OmniSearchSliderControlData Data
			{
				get
				{
					return _data;
				}
			}
			public void SetData(SliderEntry[] entries)
			{
				// The old positions are read before Entries is replaced, because setting Entries
				// moves both positions back to the whole range.
				string oldStartPos = _data.StartPosition;
				string oldStopPos = _data.StopPosition;
				_data.Entries = entries;
				int startPos = 0, stopPos;
				// If either old position is not a whole number, the method returns after setting
				// the entries, leaving the slider and text boxes unchanged.
				if (!int.TryParse(oldStartPos, out startPos))
					return;
				if (!int.TryParse(oldStopPos, out stopPos))
					return;
				int range = _data.StopValueRange - _data.StartValueRange;
				// The slider works in percent from 0 to 100, so a position is scaled by the range
				// width from its start; with a range of 200 from 0, position 50 gives 25.
				_sliderControl.StartValue = (int)(((float)(startPos - _data.StartValueRange) / (float)range) * 100);
				if (_data.IsRange)
				{
					// In range mode the stop button is placed the same way and both positions are
					// stored; otherwise only the start is stored.
					_sliderControl.StopValue = (int)(((float)(stopPos - _data.StartValueRange) / range) * 100);
					_data.SetValue(startPos, stopPos);
				}
				else
					_data.SetValue(startPos);
				UpdateUI();
			}

			public void Reset()
			{
				// Setting the entries puts both positions on the whole range again.
				_data.Entries = _data.Entries;
				// In single-value mode this setter also moves start to 100, and the next line
				// brings it back to 0.
				_sliderControl.StopValue = 100;
				_sliderControl.StartValue = 0;
				UpdateUI();
			}

			#region Textbox Event Handlers
			private void OnStopInputLeave(object sender, EventArgs e)
			{
				int pos = 0;
				// Text that is not a whole number is replaced by the current stop position and
				// nothing else changes.
				if (!int.TryParse(_stopInput.Text, out pos))
				{
					_stopInput.Text = _data.StopValuePosition.ToString();
					return;
				}
				// The stop position is kept between the current start position and the top of the
				// range; with a start of 40 and a range top of 200, typing 250 becomes 200 and
				// typing 10 becomes 40.
				if (pos < _data.StartValuePosition)
				{
					pos = _data.StartValuePosition;
					_stopInput.Text = pos.ToString();
				}
				else if (pos > _data.StopValueRange)
				{
					pos = _data.StopValueRange;
					_stopInput.Text = pos.ToString();
				}
				_data.SetValue(_data.StartValuePosition, pos);
				int range = _data.StopValueRange - _data.StartValueRange;
				_sliderControl.StopValue = (int)(((float)(pos - _data.StartValueRange) / range) * 100);
				if (_data.ShowCount)
					_count.Text = _data.CalculateCount().ToString("N0");
				// Enter and leaving the box both run this handler, so ValueChanged can be raised
				// once for each.
				OnValueChanged(sender, e);
			}
			private void OnStartInputLeave(object sender, EventArgs e)
			{
				int pos = 0;
				if (!int.TryParse(_startInput.Text, out pos))
				{
					_startInput.Text = _data.StartValuePosition.ToString();
					return;
				}
				// The start is kept at or above the bottom of the range, and at or below the stop
				// position in range mode or the top of the range in single-value mode.
				if (pos < _data.StartValueRange)
				{
					pos = _data.StartValueRange;
					_startInput.Text = pos.ToString();
				}
				else if (_data.IsRange)
				{
					if (pos > _data.StopValuePosition)
					{
						pos = _data.StopValuePosition;
						_startInput.Text = pos.ToString();
					}
				}
				else
				{
					if (pos > _data.StopValueRange)
					{
						pos = _data.StopValueRange;
						_startInput.Text = pos.ToString();
					}
				}
				_data.SetValue(pos);
				int range = _data.StopValueRange - _data.StartValueRange;
				_sliderControl.StartValue = (int)(((float)(pos - _data.StartValueRange) / range) * 100);
				if (_data.ShowCount)
					_count.Text = _data.CalculateCount().ToString("N0");
				OnValueChanged(sender, e);
			}
			private void OnStopInputKeyDown(object sender, KeyEventArgs e)
			{
				// Enter applies the typed value at once, through the same checks as leaving the
				// box.
				if (e.KeyCode == Keys.Return)
					OnStopInputLeave(sender, e);
			}
			private void OnStartInputKeyDown(object sender, KeyEventArgs e)
			{
				if (e.KeyCode == Keys.Return)
					OnStartInputLeave(sender, e);
			}
			#endregion
			#region SliderUserControl Event Handlers
			/// <summary>
			/// IsRange and ShowCount are assigned after construction, so visibility is set here
			/// once the slider's handle exists (a PowerSearch panel takes the cells out of this
			/// table, which then gets no handle). When the data is not numeric, values can only
			/// come from the slider.
			/// </summary>
			private void OnSliderHandleCreated(object sender, EventArgs e)
			{
				_sliderControl.IsRange = _data.IsRange;
				_stopInput.Visible = _data.IsRange;
				_count.Visible = _data.ShowCount;
				_startInput.ReadOnly = !_data.IsNumeric;
				_stopInput.ReadOnly = !_data.IsNumeric;
				UpdateUI();
			}
			private void OnValueChanged(object sender, EventArgs e)
			{
				if (ValueChanged != null)
					ValueChanged(sender, e);
			}

			/// <summary>
			/// Updates the data and text boxes on each drag step but does not raise ValueChanged;
			/// SliderUserControl raises that on mouse release.
			/// </summary>
			private void OnSliderScroll(object sender, EventArgs e)
			{
				int range = _data.StopValueRange - _data.StartValueRange;
				// This is the reverse of the percent scaling: 25 percent of a range of 200 from 0
				// gives position 50.
				int startPos = (int)((_sliderControl.StartValue / 100f) * range) + _data.StartValueRange;
				if (_data.IsRange)
				{
					int stopPos = (int)((_sliderControl.StopValue / 100f) * range) + _data.StartValueRange;
					_data.SetValue(startPos, stopPos);
				}
				else
					_data.SetValue(startPos);
				UpdateUI();
			}
			#endregion

			/// <summary>
			/// Both boxes are written even when the stop box is hidden; the count is shown with
			/// group separators, so 12345 becomes "12,345" under an English culture.
			/// </summary>
			private void UpdateUI()
			{
				_startInput.Text = _data.StartValuePosition.ToString();
				_stopInput.Text = _data.StopValuePosition.ToString();
				if (_data.ShowCount)
					_count.Text = _data.CalculateCount().ToString("N0");
			}
		}

		/// <summary>
		/// Draws a track with one button, or two in range mode, and lets the user drag them; values
		/// are percentages from 0 to 100.
		/// </summary>
		class SliderUserControl : UserControl
		{
			public event EventHandler SliderScroll;
			public event EventHandler ValueChanged;

			bool _isRange;
			/// <summary>
			/// Stop starts at 100, so a new range slider spans the whole track.
			/// </summary>
			int _startValue, _stopValue = 100;
			Size _buttonSize = new Size(10, 16);
			int _buttonBorderSize = 2;

			Brush _buttonBackground;
			Pen _buttonBorderTopLeft, _buttonBorderBottomRight;
			Rectangle _leftButton, _rightButton;

			Brush _trackOutsideBackground, _trackInsideBackground;
			Pen _trackBorderTopLeft, _trackBorderBottomRight;

			bool _leftButtonPressed, _rightButtonPressed;
			/// <summary>
			/// When true, the next paint places the buttons from the percent values; after a drag
			/// the buttons stay at the pixel positions the mouse moved them to.
			/// </summary>
			bool _valueChanged = true;

			/// <summary>
			/// _range is the number of pixels a button can travel, set on every paint; _delta is
			/// the last clamped mouse move and _prevPos the x position it is measured from.
			/// </summary>
			int _range, _delta, _prevPos;

			public SliderUserControl()
			{
				_buttonBackground = new SolidBrush(ColorTranslator.FromHtml("#666"));
				_buttonBorderTopLeft = new Pen(ColorTranslator.FromHtml("#999"));
				_buttonBorderBottomRight = new Pen(ColorTranslator.FromHtml("#333"));
				_trackInsideBackground = new SolidBrush(Color.Blue);
				_trackOutsideBackground = new SolidBrush(ColorTranslator.FromHtml("#bbb"));
				// The track and the buttons share one pen for their top and left edges.
				_trackBorderTopLeft = _buttonBorderTopLeft;
				_trackBorderBottomRight = new Pen(ColorTranslator.FromHtml("#ddd"));
			}
			public bool IsRange
			{
				set
				{
					_isRange = value;
				}
			}
			public int StartValue
			{
				get
				{
					return _startValue;
				}
				set
				{
					// Values outside 0 to 100 and, in range mode, values above the stop value are
					// ignored without an error.
					if ((_startValue != value) && (value >= 0) && (value <= 100))
					{
						if ((!_isRange) || (value <= _stopValue))
						{
							_startValue = value;
							_valueChanged = true;
							Invalidate();
						}
					}
				}
			}
			public int StopValue
			{
				get
				{
					return _stopValue;
				}
				set
				{
					if ((_stopValue != value) && (value >= 0) && (value <= 100))
					{
						// In range mode a stop value below the start value is ignored.
						if ((!_isRange) || (value >= _startValue))
						{
							_stopValue = value;
							if (!_isRange)
								_startValue = _stopValue;
							_valueChanged = true;
							Invalidate();
						}
					}

				}
			}
			public override Size GetPreferredSize(Size proposedSize)
			{
				// The track is given 100 pixels plus one button width, and one more in range mode;
				// at this size OnPaint computes _range as 100, one pixel per percent.
				Size size = new Size(100 + _buttonSize.Width + Margin.Horizontal, _buttonSize.Height + Margin.Vertical);
				if (_isRange)
					size.Width += _buttonSize.Width;
				return size;
			}
			protected override void OnMouseDown(MouseEventArgs e)
			{
				base.OnMouseDown(e);
				if (e.Button == MouseButtons.Left)
				{
					// The left button is tested first, so where the two buttons touch a press
					// picks the left one.
					if (_leftButton.Contains(e.Location))
					{
						_leftButtonPressed = true;
						_prevPos = e.X;
					}
					else if (_isRange)
					{
						if (_rightButton.Contains(e.Location))
						{
							_rightButtonPressed = true;
							_prevPos = e.X;
						}
					}
				}
			}
			protected override void OnMouseUp(MouseEventArgs e)
			{
				base.OnMouseUp(e);
				// ValueChanged is raised for any press on a button that is then released, even if
				// the button did not move.
				if ((_leftButtonPressed) || (_rightButtonPressed))
				{
					_leftButtonPressed = _rightButtonPressed = false;
					_prevPos = 0;

					if (ValueChanged != null)
						ValueChanged(this, EventArgs.Empty);
				}
			}
			protected override void OnMouseMove(MouseEventArgs e)
			{
				base.OnMouseMove(e);

				if (_leftButtonPressed)
				{
					// Each move is clamped so the left button stays right of the margin and, in
					// range mode, left of the right button, or within the travel in single-value
					// mode.
					_delta = e.X - _prevPos;
					if (_leftButton.X + _delta < Margin.Left)
					{
						_delta = Margin.Left - _leftButton.X;
					}
					else if (_isRange)
					{
						if (_leftButton.X + _delta + _buttonSize.Width > _rightButton.X)
							_delta = _rightButton.X - _buttonSize.Width - _leftButton.X;
					}
					else if (_leftButton.X + _delta > Margin.Left + _range)
						_delta = Margin.Left + _range - _leftButton.X;
					if (_delta != 0)
					{
						_leftButton.X += _delta;
						// _prevPos moves by the clamped amount, not to the mouse; after the
						// pointer passes a limit, the button moves again only once the pointer
						// comes back across the spot where the button stopped.
						_prevPos += _delta;
						OnSliderScroll();
					}
				}
				else if (_rightButtonPressed)
				{
					_delta = e.X - _prevPos;
					// The right button stays right of the left button's right edge and no further
					// than one button width past the end of the travel.
					if (_rightButton.X + _delta < _leftButton.X + _buttonSize.Width)
						_delta = (_leftButton.X + _buttonSize.Width) - _rightButton.X;
					else if (_rightButton.X + _delta > Margin.Left + _buttonSize.Width + _range)
						_delta = Margin.Left + _range + _buttonSize.Width - _rightButton.X;
					if (_delta != 0)
					{
						_rightButton.X += _delta;
						_prevPos += _delta;
						OnSliderScroll();
					}
				}
			}
			static int _trackSize = 6;
			static int _trackBorderSize = 1;

			protected override void OnPaint(PaintEventArgs e)
			{
				Rectangle bound = ClientRectangle;
				bound.Y += Margin.Top;
				bound.X += Margin.Left;
				bound.Width -= Margin.Horizontal;

				// The travel is the track width less one button, or less two in range mode,
				// because the right button sits one button width to the right of its value.
				_range = bound.Width - _buttonSize.Width;
				if (_isRange)
					_range -= _buttonSize.Width;

				PaintTrack(e.Graphics, bound);
				if (_valueChanged)
				{
					_leftButton = PaintButton(e.Graphics, bound, _startValue, false);
					if (_isRange)
						_rightButton = PaintButton(e.Graphics, bound, _stopValue, true);
					_valueChanged = false;
				}
				else
				{
					PaintButton(e.Graphics, _leftButton);
					if (_isRange)
						PaintButton(e.Graphics, _rightButton);
				}
				// The blue fill between the buttons is drawn only in range mode and only when the
				// two values differ.
				if ((_isRange) && (_startValue != _stopValue))
				{
					PaintInsideTrack(e.Graphics, bound, _leftButton.Right, _rightButton.Left);
				}
			}
			void PaintTrack(Graphics g, Rectangle bound)
			{
				Rectangle track = bound;
				track.Height = _trackSize;
				// The track is centred on the buttons: with a 16 pixel button and a 6 pixel track
				// it starts 5 pixels down.
				track.Y += (_buttonSize.Height - _trackSize) / 2;

				DrawBorder(g, track, _trackBorderTopLeft, _trackBorderBottomRight, _trackBorderSize);
				track.Inflate(-_trackBorderSize, -_trackBorderSize);
				g.FillRectangle(_trackOutsideBackground, track);
			}
			void PaintInsideTrack(Graphics g, Rectangle bound, int left, int right)
			{
				Rectangle track = bound;
				track.Height = _trackSize - (_trackBorderSize * 2);
				// Inset by the border width so the fill lies inside the track border.
				track.Y = track.Y + ((_buttonSize.Height - _trackSize) / 2) + _trackBorderSize;
				track.X = left;
				track.Width = right - left;
				g.FillRectangle(_trackInsideBackground, track);
			}

			Rectangle PaintButton(Graphics g, Rectangle bound, int value, bool rightButton)
			{
				Rectangle button = bound;
				button.Size = _buttonSize;
				if (value != 0)
				{
					// With a travel of 100 pixels, a value of 50 puts the button 50 pixels from
					// the left edge, or 60 pixels for the right button, which is shifted by one 10
					// pixel button width.
					button.X += (int)(value / 100f * _range);
					if (rightButton)
						button.X += _buttonSize.Width;
				}
				PaintButton(g, button);
				return button;
			}
			void PaintButton(Graphics g, Rectangle bound)
			{
				Rectangle button = bound;
				DrawBorder(g, button, _buttonBorderTopLeft, _buttonBorderBottomRight, _buttonBorderSize);
				button.Inflate(-_buttonBorderSize, -_buttonBorderSize);
				g.FillRectangle(_buttonBackground, button);
			}
			void DrawBorder(Graphics g, Rectangle bound, Pen topLeft, Pen bottomRight, int width)
			{
				Rectangle border = bound;
				// Width and height are reduced by one because DrawLine draws both end pixels, so
				// the last row and column stay inside the rectangle.
				border.Width--;
				border.Height--;
				g.DrawLine(topLeft, border.Left, border.Bottom, border.Left, border.Top);
				g.DrawLine(topLeft, border.Left, border.Top, border.Right, border.Top);
				g.DrawLine(bottomRight, border.Right, border.Top + 1, border.Right, border.Bottom);
				g.DrawLine(bottomRight, border.Right, border.Bottom, border.Left + 1, border.Bottom);
				// A width of 2 adds a second ring one pixel inside the first; any other width
				// draws only the outer ring.
				if (width == 2)
				{
					g.DrawLine(topLeft, border.Left + 1, border.Bottom - 1, border.Left + 1, border.Top + 1);
					g.DrawLine(topLeft, border.Left + 1, border.Top + 1, border.Right - 1, border.Top + 1);
					g.DrawLine(bottomRight, border.Right - 1, border.Top + 2, border.Right - 1, border.Bottom - 1);
					g.DrawLine(bottomRight, border.Right - 1, border.Bottom - 1, border.Left + 2, border.Bottom - 1);
				}
			}

			void OnSliderScroll()
			{
				if (_leftButtonPressed)
				{
					// With a travel of 100 pixels this adds exactly the number of pixels dragged;
					// in single-value mode stop follows start.
					_startValue += (int)((_range / 100f) * _delta);
					if (!_isRange)
					{
						_stopValue = _startValue;
					}
				}
				else if (_rightButtonPressed)
					_stopValue += (int)((_range / 100f) * _delta);
				if (SliderScroll != null)
					SliderScroll(this, EventArgs.Empty);
				Invalidate();
				// Update repaints at once so the button follows the mouse during the drag.
				Update();
			}
		}

	}
}
