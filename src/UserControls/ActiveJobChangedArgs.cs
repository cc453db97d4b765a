/*
 * Carries the job that became active and the job it replaced for an active-job change event. The
 * private setters mean both values are fixed by the constructor. The constructor takes the new job
 * first, then the old one.
 */
using System;
using LANNOLOR.Amelia.Tools.ImportUI.Data;

namespace LANNOLOR.Amelia.Tools.ImportUI.UserControls
{
    ///<summary>
    /// Event argument class that holds data for the ActiveJobChanged event.
    /// </summary>
    public class ActiveJobChangedArgs : EventArgs
    {
        public ActiveJobChangedArgs(JobPropertyValue newJob, JobPropertyValue oldJob)
        {
            NewJob = newJob;
            OldJob = oldJob;
        }

        /// <summary>
        /// Gets the OldJob
        /// </summary>
        public JobPropertyValue OldJob { get; private set; }

        /// <summary>
        /// Gets the NewJob
        /// </summary>
        public JobPropertyValue NewJob { get; private set; }
    
    }
}
