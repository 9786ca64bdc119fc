/*
 * Tells the user why a node cannot be shown and offers a link that connects the host, opens the
 * environment file when the node is an environment, and then selects the node again. One of the
 * InitializePanel overloads must set the label, the link text and the node to return to before the
 * link is clicked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Welnetix.Administrator
{
    /// <summary>
    /// Shown in place of a node's panel while its host is not connected or its environment file
    /// is not open: a link that connects (and opens), then shows the node again.
    /// </summary>
    internal class WelnetixPanelLink : WelnetixUserControl
    {
        private WelnetixController _controller;
        private WelnetixTreeNode _treeNode;
        private WelnetixTreeNodeEnvironment _envNode;
        private Label labelText;
        private LinkLabel linkAction;

        public WelnetixPanelLink(WelnetixController controller)
        {
            _controller = controller;
            labelText = new Label { Location = new Point(20, 20), AutoSize = true };
            linkAction = new LinkLabel { Location = new Point(20, 50), AutoSize = true };
            linkAction.LinkClicked += linkAction_LinkClicked;
            Controls.Add(labelText);
            Controls.Add(linkAction);
        }

        /// <summary>
        /// Chooses the message by whether the file's host connection is up at this moment.
        /// </summary>
        public void InitializePanel(WelnetixTreeNodeEnvironment envNode)
        {
            InitializePanel(envNode, envNode.OdxEnvironmentFile.OdxConnection.IsConnected);
        }

        public void InitializePanel(WelnetixTreeNodeHost hostNode, WelnetixTreeNode treeNode)
        {
            _treeNode = treeNode;
            // With no environment node, a click only connects the host and then selects treeNode
            // again.
            _envNode = null;
            labelText.Text = String.Format("{0} is not connected.", hostNode.Text);
            linkAction.Text = String.Format("Connect to {0}", hostNode.Text);
        }

        public void InitializePanel(WelnetixTreeNodeEnvironment envNode, bool connected)
        {
            _treeNode = _envNode = envNode;
            string name = envNode.OdxEnvironmentFile.ConnectionString;
            // When connected, the text names the file's connection string. Otherwise it names the
            // host.
            labelText.Text = connected ? String.Format("{0} is not open.", name) : String.Format("{0} is not connected.", envNode.OdxEnvironmentFile.OdxConnection.HostName);
            linkAction.Text = connected ? "Open Environment" : "Connect and Open Environment";
        }

        private void linkAction_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Each step stops on failure and leaves this panel in place. The node is selected
            // again only when every step succeeds.
            if (!_controller.ConnectHost(_treeNode)) { return; }
            if (_envNode != null && !_envNode.OdxEnvironmentFile.IsOpened && !_envNode.OpenEnvironment()) { return; }
            _controller.OnNodeSelected(_treeNode);
        }
    }
}
