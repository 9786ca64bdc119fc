/*
 * Flat toggle buttons built on a checkbox, plus a group that makes them behave like radio buttons.
 * A ToggleButton shows white text when checked and black text otherwise. GroupToggleButton numbers
 * each button by its position in its list and handles every button's CheckedChanged event.
 * Checking another button unchecks the old selection and raises Click. Unchecking the selected
 * button checks it again.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace Welnetix.Administrator.Panels
{
    [ToolboxItem(false)]
    public class ToggleButton : CheckBox
    {
        /// <summary>
        /// The button's position in its group's Buttons list, assigned by GroupToggleButton.Add and
        /// returned by SelectedIndex.
        /// </summary>
        private int _index;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int GroupIndex
        {
            get { return this._index; }
            set { this._index = value; }
        }

        public ToggleButton() : this(true) {}

        public ToggleButton(bool boldText)
        {
            this.Appearance = Appearance.Button;
            this.BackColor = Color.Transparent;
            this.FlatAppearance.BorderSize = 0;
            this.FlatAppearance.CheckedBackColor = System.Drawing.ColorTranslator.FromHtml("#0E95A7");
            this.FlatStyle = FlatStyle.Flat;
            this.TextAlign = ContentAlignment.MiddleCenter;
            this.UseVisualStyleBackColor = false;

            if (boldText)
            {
                // Makes a bold copy of whatever font the button has at this point.
                this.Font = new Font(this.Font, FontStyle.Bold);
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Applies the color for the starting Checked state; OnCheckedChanged keeps it in step
            // after that.
            this.ForeColor = this.Checked ? System.Drawing.Color.White : Color.Black;
        }
        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            this.ForeColor = this.Checked ? System.Drawing.Color.White : Color.Black;
        }
    }

    public class GroupToggleButton
    {
        public event EventHandler Click = null;

        private bool _boldText;
        /// <summary>
        /// Stays null until a button's CheckedChanged first runs. The SelectedIndex getter needs it
        /// to be non-null.
        /// </summary>
        private ToggleButton _selectedButton;
        /// <summary>
        /// The Checked changes the handler makes raise CheckedChanged again. This flag makes those
        /// nested calls do nothing.
        /// </summary>
        private bool _inProgress;
        private List<ToggleButton> _buttons;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ToggleButton SelectedButton
        {
            get { return this._selectedButton; }
            set
            { // Selecting updates ...
                // The button must already be in the group, because the handler updates
                // _selectedButton. A button that is already checked raises no event.
                value.Checked = true;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedIndex
        {
            get { return this._selectedButton.GroupIndex; }
            set
            { // Selecting updates ...
                // For example, 1 checks the second button added. A value outside the list throws
                // ArgumentOutOfRangeException.
                this._buttons[value].Checked = true;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public List<ToggleButton> Buttons
        {
            get { return this._buttons; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool BoldText
        {
            // I only take a set function as I have no need to ever read this information
            set { this._boldText = value; }
        }

        public GroupToggleButton()
        {
            this._boldText = true;
            this._buttons = new List<ToggleButton>();
        }

        public void Add(string text)
        {
            // BoldText is read only when a button is created, so changing it later does not affect
            // buttons already added.
            ToggleButton b = new ToggleButton(this._boldText);
            b.Margin = new Padding(1, 0, 1, 0);

            // The first button gets no anchors. Adding the second re-anchors the first to
            // top-right. Adding any later button leaves anchors alone.
            if (_buttons.Count == 0)
            {
                b.Anchor = AnchorStyles.None;
            }
            else if (_buttons.Count == 1)
            {
                this._buttons[0].Anchor = AnchorStyles.Top | AnchorStyles.Right;
            }
            b.Size = new System.Drawing.Size(90, 24);
            b.Text = text;
            
            Add(b);
        }
        public void Add(ToggleButton button)
        {
            // Equals the count before the insert, so the first button gets 0 and the third gets 2.
            button.GroupIndex = this._buttons.Count;
            button.CheckedChanged += new EventHandler(this.button_CheckedChanged);

            this._buttons.Add(button);
        }

        private void button_CheckedChanged(object sender, EventArgs e)
        {
            if (this._inProgress == false)
            {
                this._inProgress = true;
                bool setCheck = false;

                // The selected button itself changed, which means it was unchecked. It is checked
                // again so the selection cannot be cleared by clicking it.
                if (object.ReferenceEquals(this._selectedButton, sender))
                {
                    if (!this._selectedButton.Checked)
                    {
                        this._selectedButton.Checked = true;
                    }
                }
                else
                {
                    // A different button changed, so the old selection is unchecked (the guard
                    // ignores that event) and the sender becomes the selection.
                    if (this._selectedButton != null)
                    {
                        this._selectedButton.Checked = false;
                    }
                    this._selectedButton = sender as ToggleButton;
                    setCheck = true;
                }
                // Cleared before Click is raised, so a Click handler can move the selection again.
                this._inProgress = false;

                if (setCheck && this.Click != null)
                {
                    this.Click(this._selectedButton, EventArgs.Empty);
                }
            }
        }
    }
}
