/*
 * Fills a popup with read-only text boxes for the fields of a connection row and, when one is
 * given, of a statement row under a bold heading. Captions are paired with row values by position,
 * so each caption array must follow its row's column order.
 */
using System;
using System.Windows.Forms;

namespace Welnetix.Administrator
{
    /// <summary>
    /// Popup of the activity grids: every field of a connection row and, for a statement row, of
    /// the statement too (the server records as GetOpenConnections/GetOpenStatements lay them out).
    /// </summary>
    internal class WelnetixPageActivityDetail : WelnetixPopupPage
    {
        /// <summary>
        /// Index 0 is null, so the first element of each row is never shown.
        /// </summary>
        static readonly string[] ConnectionFields = { null, "Environment", "Type", "Server PID", "Client PID", "Client", "Port",
            "Started", "Connection ID", "Client Connection ID", "Role", "Environment ID", "Last Activity", "State", "Host", "Node" };
        static readonly string[] StatementFields = { null, "Environment", "SQL Statement", "Retrieved", "Elapsed", "State",
            "Statement ID", "Connection ID", "Client Connection ID", "Started", "Last Activity", "Type", "CPU", "Error", "Node", "Environment ID" };

        public void InitializePage(object[] connection, object[] statement)
        {
            // Clearing first lets the same page be refilled for another row.
            ClearFields();
            AddFields(ConnectionFields, connection);
            if (statement != null)
            {
                AddRow(new Label { Text = "Statement", AutoSize = true, Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold) }, null);
                AddFields(StatementFields, statement);
            }
        }

        private void AddFields(string[] captions, object[] data)
        {
            // Stops at the shorter of the two arrays: a short row shows fewer fields, and values
            // past the last caption are ignored.
            for (int i = 0; i < captions.Length && i < data.Length; i++)
            {
                if (captions[i] != null)
                {
                    // Convert.ToString turns a null value into an empty string.
                    AddField(captions[i], new TextBox { Text = Convert.ToString(data[i]), ReadOnly = true });
                }
            }
        }
    }
}
