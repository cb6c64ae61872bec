namespace NorlaRix.progress
{
    /// <summary>
    /// Progress of one export, shared between the exporting thread and the progress window.
    /// </summary>
    public interface IProgressManager
    {
        void passedStep();
        void passedNSteps(int steps);
        void setProgressText(string text);
        /// <summary>
        /// Stops the export at its next check and closes the progress window.
        /// </summary>
        void cancelProgress();
        bool isCanceled();
        int getTotalSteps();
        int getPassedSteps();
        string getProgressText();
    }
}
