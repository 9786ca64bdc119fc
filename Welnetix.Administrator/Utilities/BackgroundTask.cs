namespace Welnetix.Administrator.Utilities
{
    /// <summary>
    /// Delegate for background tasks
    /// </summary>
    /// <param name="args">arguments</param>
    public delegate void BackgroundTask(object args);
}
