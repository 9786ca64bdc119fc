/*
 * A label that takes fixed white-on-teal header colours at run time, but keeps its defaults in the
 * designer.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Welnetix.Administrator
{
  [ToolboxItem(false)]
  class WelnetixHeaderLabel: Label
  {
    public WelnetixHeaderLabel()
    {
      if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
        return;

      ForeColor = ColorTranslator.FromHtml("#FFF");
      BackColor = ColorTranslator.FromHtml("#0E95A7");
    }
  }
}
