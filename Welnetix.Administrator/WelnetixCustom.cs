/*
 * Builds the Windows Forms pieces for toggle-style tab bars and a flat menu renderer.
 * WelnetixToggleTabControl keeps its buttons in a WelnetixGroupToggleButton, reads and writes the
 * selection through it, and lays the buttons out in one row with dividers between them. It also
 * re-raises the group's Click as ButtonClicked. WelnetixToggleBasicAdvanced builds a fixed
 * Basic/Advanced pair whose selected index stands for the mode, and passes each change on to a
 * WelnetixController. WelnetixToggleButton is a check box drawn as a flat button whose text colour
 * follows its checked state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Welnetix.Administrator
{
    [ToolboxItem(false)]
    class WelnetixToggleTabControl : TableLayoutPanel
    {
        /// <summary>
        /// Raised with whatever sender the group's Click passed, and with empty event args.
        /// </summary>
        public event EventHandler ButtonClicked;

        private WelnetixGroupToggleButton _groupButtons = null;

        /// <summary>
        /// The selection and button properties only forward to the group and are hidden from the
        /// designer, so they are neither shown in the property grid nor serialized.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public WelnetixToggleButton SelectedButton
        {
            get { return _groupButtons.SelectedButton; }
            set { _groupButtons.SelectedButton = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int SelectedIndex 
        {
            get { return _groupButtons.SelectedIndex; }
            set { _groupButtons.SelectedIndex = value; }
        } 

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public List<WelnetixToggleButton> Buttons { get { return _groupButtons.Buttons; } }

        /// <summary>
        /// Write-only and passed straight to the group; WelnetixToggleBasicAdvanced sets it before
        /// it calls AddButtons.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool BoldText { set { _groupButtons.BoldText = value; } }

        public WelnetixToggleTabControl()
        {
            this.DoubleBuffered = true;
            _groupButtons = new WelnetixGroupToggleButton();
            // Every property above dereferences the group, so it has to exist before any of them
            // is used; creating it in the constructor guarantees that.
            _groupButtons.Click += (s, a) => { OnButtonClicked(s); };
        }

        //Add the buttons to the layout panel
        public void AddButtons(params string[] buttonTexts)
        {
            // The group creates the buttons first, and the layout below then works from its whole
            // Buttons list.
            foreach (string text in buttonTexts)
            {
                _groupButtons.Add(text);
            }

            SuspendLayout();

            RowCount = 1;
            RowStyles.Clear();
            RowStyles.Add(new RowStyle());
            ColumnStyles.Clear();
            // One column per button plus one divider column between each pair: 3 buttons give
            // 3*2-1 = 5 columns, with buttons in columns 0, 2 and 4 and dividers in columns 1 and
            // 3.
            ColumnCount = _groupButtons.Buttons.Count * 2 - 1;

            for (int i = 0; i < ColumnCount; i++)
            {
                ColumnStyles.Add(new ColumnStyle());
            }

            // Only the outer columns get percent widths, 50 each; the others keep the default
            // ColumnStyle. With a single button, both settings land on column 0.
            ColumnStyles[0].SizeType = SizeType.Percent;
            ColumnStyles[0].Width = 50;
            ColumnStyles[ColumnCount - 1].SizeType = SizeType.Percent;
            ColumnStyles[ColumnCount - 1].Width = 50;

            Dock = DockStyle.Fill;
            Padding = new Padding(0, 3, 0, 3);

            // Controls fill the single row in the order they are added, so a divider goes in
            // before every button except the first to keep buttons and dividers alternating.
            for(int i = 0; i < _groupButtons.Buttons.Count; i++)
            {
                if (i != 0)
                {
                    Label divider = new Label();
                    divider.AutoSize = true;
                    divider.BorderStyle = BorderStyle.Fixed3D;
                    divider.Dock = DockStyle.Left;
                    divider.Margin = new Padding(1);
                    divider.Size = new Size(2, 23);
                    Controls.Add(divider);
                }

                Controls.Add(_groupButtons.Buttons[i]);
            }

            // Layout stayed suspended while the styles and controls changed, so one PerformLayout
            // applies everything at once.
            ResumeLayout(false);
            PerformLayout();
        }

        private void OnButtonClicked(object sender)
        {
            if (ButtonClicked != null)
            {
                ButtonClicked(sender, EventArgs.Empty);
            }
        }
    }

    [ToolboxItem(false)]
    class WelnetixToggleBasicAdvanced : WelnetixToggleTabControl
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool AdvancedMode 
        {
            // Index 0 is Basic and index 1 is Advanced, matching the order passed to AddButtons
            // below.
            get { return SelectedIndex == 1; }
            set { SelectedIndex = value ? 1 : 0; } 
        }

        public WelnetixToggleBasicAdvanced()
        {
            // In the designer the constructor stops here, so no buttons are built at design time.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                return;
            }

            BoldText = false;
            AddButtons("Basic", "Advanced");
        }

        public void Initialize(WelnetixController controller, WelnetixEnvironmentFile envFile)
        {
            // The control shows only for an enterprise license; otherwise no mode is set and no
            // handler is attached.
            Visible = envFile.OdxConnection.IsEnterpriseLicense;

            if (Visible)
            {
                // This is set before the handler is attached, so the handler neither checks this
                // starting value nor sends it to the controller.
                AdvancedMode = envFile.AdvancedMode;

                ButtonClicked += (s, a) =>
                {
                    // An environment that is not simple cannot be switched to Basic: the selection
                    // goes back to Advanced and the controller is not called.
                    if (!envFile.IsSimpleEnvironment && !AdvancedMode)
                    {
                        WelnetixMessageBox.Info("This environment requires advanced view");
                        AdvancedMode = true;
                        return;
                    }

                    controller.SetAdvancedMode(AdvancedMode);
                };
            }
        }
    }

    [ToolboxItem(false)]
    class WelnetixToggleButton : CheckBox
    {
        int _index = 0;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int GroupIndex { get { return _index; } set { _index = value; } }

        public WelnetixToggleButton()
            : this(true)
        {
        }

        public WelnetixToggleButton(bool boldText)
        {
            // Button appearance makes the check box draw as a push button; with flat style and no
            // border, the checked background colour is what marks the selected button.
            Appearance = System.Windows.Forms.Appearance.Button;

            BackColor = Color.Transparent;
            FlatAppearance.BorderSize = 0;
            FlatAppearance.CheckedBackColor = ColorTranslator.FromHtml("#0E95A7");
            FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            TextAlign = ContentAlignment.MiddleCenter;
            UseVisualStyleBackColor = false;

            // The parameterless constructor passes true, so buttons are bold unless false is
            // passed in.
            if (boldText)
            {
                Font = new Font(Font, FontStyle.Bold);
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Text colour follows Checked here and again in OnCheckedChanged, so it is right at
            // first creation and after every toggle: white when checked, black otherwise.
            ForeColor = Checked ? Color.White : Color.Black;
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            ForeColor = Checked ? Color.White : Color.Black;
        }
    }

    [ToolboxItem(false)]
    class WelnetixToolStripRenderer : ToolStripProfessionalRenderer
    {
        private class WelnetixProfessionalColorTable: ProfessionalColorTable
        {
            /// <summary>
            /// Begin and end both return the system control colour, so the menu strip gradient is
            /// drawn as one flat colour.
            /// </summary>
            public override Color MenuStripGradientBegin
            {
                get { return SystemColors.Control; }
            }
            public override Color MenuStripGradientEnd
            {
                get { return SystemColors.Control; }
            }
        };

        public WelnetixToolStripRenderer()
            : base(new WelnetixProfessionalColorTable())
        {
            RoundedEdges = false;
        }
    }
}
