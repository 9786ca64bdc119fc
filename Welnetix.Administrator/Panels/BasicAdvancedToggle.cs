/*
 * Provides a two-button Basic/Advanced switch on top of ToggleTabControl, where index 0 means
 * Basic and index 1 means Advanced. Initialize hides it for small-business and starter license
 * types. Otherwise it takes the starting mode from the environment file and, on each click, either
 * forces advanced mode back on for environments that are not simple or passes the chosen mode to
 * the worker.
 */
using System.ComponentModel;
using Welnetix.Library;

namespace Welnetix.Administrator.Panels
{
    [ToolboxItem( false )]
    internal class BasicAdvancedToggle : ToggleTabControl
    {
        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public bool AdvancedMode
        {
            get { return SelectedIndex == 1; }
            set { SelectedIndex = value ? 1 : 0; }
        }
        #endregion

        #region Constructors
        public BasicAdvancedToggle()
        {
            // At design time the constructor returns before adding buttons, so the designer shows
            // an empty panel.
            if ( LicenseManager.UsageMode == LicenseUsageMode.Designtime )
                return;

            BoldText = false;
            AddButtons( "Basic", "Advanced" );
        }
        #endregion

        #region Methods
        public void Initialize( WelnetixWorker worker, WelnetixEnvironmentFile envFile )
        {
            Visible = envFile.OdxConnection.LicenseType != OdxDL.OACLI_LICENSE_TYPE_SMALL_BUSINESS
                      && envFile.OdxConnection.LicenseType != OdxDL.OACLI_LICENSE_TYPE_STARTER;
            if ( Visible )
            {
                AdvancedMode = envFile.AdvancedMode;
                ButtonClicked += ( s, e ) =>
                {
                    // Switching to Basic is refused here, so the worker is not called in this
                    // branch.
                    if ( !envFile.IsSimpleEnvironment && !AdvancedMode )
                    {
                        WelnetixMessageBox.Info( "This environment requires advanced view", "Welnetix Administrator" );
                        AdvancedMode = true;
                    }
                    else
                        worker.SetAdvancedMode( AdvancedMode );
                };
            }
        }
        #endregion
    }
}
