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
            // The phone is a stand-in (stubs/Android): it starts the app as Android does and
            // shows it on a text screen that reads the user's commands from the input.
            global::Android.StandIn.StandInDevice.Run(typeof(Program).Assembly, Console.In, Console.Out);
        }

        #endregion
    }
}
