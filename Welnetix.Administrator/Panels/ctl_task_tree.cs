/*
 * Builds tree nodes for tasks: a folder node whose constructor adds three child nodes, for active,
 * completed and scheduled tasks, all given the folder's worker. A separate node stands for
 * connections. Each node sets its caption and icon in its constructor.
 */
namespace Welnetix.Administrator.Panels
{
    #region Task Folder

    [System.ComponentModel.ToolboxItem(false)]
    class WelnetixTreeNodeTasks : WelnetixTreeNode
    {
        public WelnetixTreeNodeTasks(WelnetixWorker worker)
            : base(worker, "Tasks")
        {
            SetFolderIcon();

            Nodes.Add(new WelnetixTreeNodeTask(_worker, TaskType.ACTIVE_TASK));
            Nodes.Add(new WelnetixTreeNodeTask(_worker, TaskType.COMPLETED_TASK));
            Nodes.Add(new WelnetixTreeNodeTask(_worker, TaskType.SCHEDULED_TASK));
        }
    }

    #endregion

    #region Tasks

    [System.ComponentModel.ToolboxItem(false)]
    class WelnetixTreeNodeTask : WelnetixTreeNode
    {
        /// <summary>
        /// Records which task list this node represents; the caption below is derived from it.
        /// </summary>
        private TaskType _taskType;

        /// <summary>
        /// The base receives a null caption because the switch sets Text from the task type.
        /// </summary>
        public WelnetixTreeNodeTask(WelnetixWorker worker, TaskType taskType)
            : base(worker, (string)null)
        {
            _taskType = taskType;
            // Any task type other than these three leaves Text unset by this switch.
            switch (taskType)
            {
                case TaskType.ACTIVE_TASK:
                    Text = "Active Tasks";
                    break;
                case TaskType.COMPLETED_TASK:
                    Text = "Completed Tasks";
                    break;
                case TaskType.SCHEDULED_TASK:
                    Text = "Scheduled Tasks";
                    break;
            }

            SetDefaultIcon();
        }
    }

    #endregion

    #region Connections

    [System.ComponentModel.ToolboxItem(false)]
    class WelnetixTreeNodeConnections : WelnetixTreeNode
    {
        public WelnetixTreeNodeConnections(WelnetixWorker worker)
            : base(worker, "Connections")
        {
            SetDefaultIcon();
        }
    }

    #endregion
}
