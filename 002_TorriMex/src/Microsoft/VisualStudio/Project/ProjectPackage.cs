using System;
using System.ComponentModel.Design;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;

namespace Microsoft.VisualStudio.Project
{
    #region ProjectPackage

    /// <summary>
    /// This is the package class to inherit from instead of Package.
    /// It provides support for solution listeners
    /// </summary>
    [ComVisible(true)]
    [CLSCompliant(false)]
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification ="Reviewed OK by Microsoft")]
    public abstract class ProjectPackage : Package
    {
        #region fields
        /// <summary>
        /// Filled by Initialize and walked again by Dispose; a listener added here but never
        /// initialized would still be disposed.
        /// </summary>
        private List<SolutionListener> solutionListeners = new List<SolutionListener>();
        #endregion

        #region ctors
        protected ProjectPackage()
        {
        }
        #endregion

        #region overridden methods

        /// <summary>
        /// Inititialize the package.
        /// This implementation will setup the solution listeners and then 
        /// allow derived classes to initialize their stuff and their solution listeners
        /// In your solution listener constructor make sure you add them into the collection. This will
        /// allow them to be initialized and destroyed.
        /// </summary>
        protected override void Initialize()
        {
            // The base package must be sited before the listeners are built, since they take this
            // package as their service provider.
            base.Initialize();

            // Set up the solution listeners
            solutionListeners.Add(new SolutionListenerForProjectReferenceUpdate(this));
            solutionListeners.Add(new SolutionListenerForProjectOpen(this));
            solutionListeners.Add(new SolutionListenerForBuildDependencyUpdate(this));
            solutionListeners.Add(new SolutionListenerForProjectEvents(this));

            // Initialize all solution listeners
            foreach(SolutionListener solutionListener in this.solutionListeners)
            {
                // Listeners are constructed first and initialized in a separate pass, in the order
                // they were added.
                solutionListener.Init();
            }
        }

        
        /// <summary>
        /// Overriden method for disposing resources
        /// </summary>
        /// <param name="disposing"></param>
        [SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly", Justification="Suppression is OK here temporarily")]
        protected override void Dispose(bool disposing)
        {
            // The finally block makes the base dispose run even if a listener or the UI thread
            // helper throws while being disposed.
            try
            {
                if(disposing)
                {
                    // Dispose all solution listeners
                    foreach(SolutionListener solutionListener in this.solutionListeners)
                    {
                        solutionListener.Dispose();
                    }

                    // The shared UI thread instance is released only on an explicit dispose, never
                    // on the finalizer path.
                    UIThread.Instance.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
        #endregion

        #region properties
        /// <summary>
        /// Gets the product user context.
        /// </summary>
        public abstract string ProductUserContext
        {
            get;
        }

        /// <summary>
        /// Get the proctect solution listeners.
        /// </summary>
        protected internal IList<SolutionListener> SolutionListeners
        {
            // Hands out the live list rather than a copy, so derived packages can add listeners
            // that Initialize and Dispose will then cover.
            get { return this.solutionListeners; }
        }

        #endregion
    }
    #endregion

}
