using Welnetix.Metadata;

namespace Welnetix.Administrator
{
    /// <summary>
    /// A column of the columns grid: its name, physical name, usage, default and whether it may be
    /// null.
    /// </summary>
    internal class WelnetixPageColumn : WelnetixPopupPage
    {
        public void InitializePage(WelnetixEnvironmentFile envFile, OdxColumn column)
        {
            AddText("Name", column.Name, v => column.Name = v);
            AddText("Physical", column.Physical, v => column.Physical = v);
            AddText("Usage", column.Usage, v => column.Usage = v);
            AddText("Default", column.Default, v => column.Default = v);
            AddCheck("Not Null", column.NotNull, v => column.NotNull = v);
        }
    }
}
