/*
 * Runs an unused-variable search on a worker thread. It hands the run argument to a find manager's
 * started, search and terminated calls, in that order. OnRun calls no base method, unlike the two
 * hooks around it.
 */
using LORDEZO.Core.Services.Threading;


namespace LORDEZO.Core.Finder
{
    public class ELSAVIAFindUnusedVarsThread : PxWorkerThread
    {
        
       public ELSAVIAFindUnusedVarsThread ()
       {
       }

        protected override void OnBeforeRun (object obj)
        {
            base.OnBeforeRun(obj);
            // Each hook does nothing when obj is not a ELSAVIAFindManager.
            ELSAVIAFindManager mgr = obj as ELSAVIAFindManager;
            if (mgr == null)
                return;
            mgr.FindUnusedVariablesStarted();
        }

        protected override void OnRun (object obj)
        {
            ELSAVIAFindManager mgr = obj as ELSAVIAFindManager;
            if (mgr == null)
                return;
            // The search itself runs here, on the worker, between the started and terminated
            // notifications.
            mgr.FindUnusedVariablesAsync();
        }

        protected override void OnAfterRun (object obj)
        {
            base.OnAfterRun(obj);
            ELSAVIAFindManager mgr = obj as ELSAVIAFindManager;
            if (mgr == null)
                return;
            mgr.FindUnusedVariablesTerminated();
        }
    }
}
