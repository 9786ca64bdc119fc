namespace Welnetix.Administrator.Utilities
{
    /// <summary>
    /// The types of buttons usable in the AdministratorWizard.
    /// </summary>
    [System.Flags]
    public enum AdministratorWizardButtons
    {
        /// <summary>
        /// No buttons.
        /// </summary>
        None = 0,
        /// <summary>
        /// Previous button.
        /// </summary>
        Previous = 1,
        /// <summary>
        /// Next button.
        /// </summary>
        Next = 2,
        /// <summary>
        /// Finish button.
        /// </summary>
        Finish = 4,
        /// <summary>
        /// Close button.
        /// </summary>
        Close = 8
    }
}
