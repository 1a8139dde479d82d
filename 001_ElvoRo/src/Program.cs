using ElvoRo.Views;

namespace ElvoRo
{
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    static class Program
    {
        #region Accessor-Methods

        /// <summary>
        /// This is the main entry point of the application.
        /// </summary>
        static void Main()
        {
        }

        #endregion
    }
}
