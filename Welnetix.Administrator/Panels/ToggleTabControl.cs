/*
 * Lays out a group of toggle buttons in a single table row, with a thin separator label between
 * neighbouring buttons. Selection state lives in the GroupToggleButton, and SelectedButton,
 * SelectedIndex, Buttons and BoldText simply forward to it. Clicks from the group are raised again
 * as ButtonClicked. The buttons only appear once AddButtons has been called, because that method
 * builds the columns and adds the controls.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

namespace Welnetix.Administrator.Panels
{
    [ToolboxItem(false)]
    public class ToggleTabControl : BufferedTableLayoutPanel
    {
        #region Private Fields
        private GroupToggleButton _groupButtons;
        #endregion

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public ToggleButton SelectedButton
        {
            get { return _groupButtons.SelectedButton; }
            set { _groupButtons.SelectedButton = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public int SelectedIndex
        {
            get { return _groupButtons.SelectedIndex; }
            set { _groupButtons.SelectedIndex = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public List<ToggleButton> Buttons
        {
            get { return _groupButtons.Buttons; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public bool BoldText
        {
            set { _groupButtons.BoldText = value; }
        }
        #endregion

        #region Events
        [property: SuppressMessage( "Microsoft.Design", "CA1003:UseGenericEventHandlerInstances" )]
        public event EventHandler ButtonClicked;
        #endregion

        #region Constructors
        public ToggleTabControl()
        {
            DoubleBuffered = true;
            _groupButtons = new GroupToggleButton();
            // Handlers of ButtonClicked receive the sender supplied by the group's Click, not this
            // panel.
            _groupButtons.Click += ( sender, e ) => OnButtonClicked( sender );
        }
        #endregion

        #region Methods
        /// <summary>
        /// Needs at least one button in the group, because with none ColumnCount below would be -1.
        /// </summary>
        public void AddButtons( params string[] buttonTexts )
        {
            foreach ( var s in buttonTexts )
                _groupButtons.Add( s );

            SuspendLayout();

            RowCount = 1;
            RowStyles.Clear();
            RowStyles.Add( new RowStyle() );

            ColumnStyles.Clear();

            // Buttons and separators alternate, so 3 buttons give 5 columns: buttons in 0, 2 and
            // 4, separators in 1 and 3.
            ColumnCount = _groupButtons.Buttons.Count * 2 - 1;

            for ( int i = 0; i < ColumnCount; i++ )
                ColumnStyles.Add( new ColumnStyle() );
            // The outer columns share the spare width at 50% each, and the inner columns keep the
            // default ColumnStyle sizing. With a single button, the first and last column are the
            // same one.
            ColumnStyles[ 0 ].SizeType = SizeType.Percent;
            ColumnStyles[ 0 ].Width = 50f;
            ColumnStyles[ ColumnCount - 1 ].SizeType = SizeType.Percent;
            ColumnStyles[ ColumnCount - 1 ].Width = 50f;

            Dock = DockStyle.Fill;

            Padding = new Padding( 0, 3, 0, 3 );

            for ( int i = 0; i < _groupButtons.Buttons.Count; i++ )
            {
                // A separator comes before every button except the first: a 2-pixel-wide,
                // 23-pixel-high sunken label.
                if ( i != 0 )
                    Controls.Add( new Label()
                    {
                        AutoSize = true,
                        BorderStyle = BorderStyle.Fixed3D,
                        Dock = DockStyle.Left,
                        Margin = new Padding( 1 ),
                        Size = new Size( 2, 23 )
                    } );
                Controls.Add( _groupButtons.Buttons[ i ] );
            }

            // Layout is resumed without an immediate pass and then performed once, after all
            // styles and controls are in place.
            ResumeLayout( false );
            PerformLayout();
        }

        private void OnButtonClicked( object sender )
        {
            // The null check skips raising the event when nothing has subscribed.
            if ( ButtonClicked != null )
                ButtonClicked( sender, EventArgs.Empty );
        }
        #endregion
    }
}
