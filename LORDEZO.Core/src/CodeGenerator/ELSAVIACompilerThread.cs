/*
 * Worker thread that runs target-code generation: OnRun calls GenerateTargetCode on Project, and
 * the before and after hooks do nothing. Project must be set before the thread runs, or the run
 * does nothing. Running reports the base class thread's IsAlive.
 */
namespace LORDEZO.Core.CodeGenerator
{
    /// <summary>
    /// Class for all target compilers
    /// </summary>
    public class ELSAVIACompilerThread : Services.Threading.PxWorkerThread
    {
        private Project.ELSAVIAProjectManager _project = null;

        public ELSAVIACompilerThread()
        {

        }

        public bool Running
        {
            get { return _thread.IsAlive; }
        }

        public Project.ELSAVIAProjectManager Project
        {
            get
            {
                return _project;
            }
            set
            {
                _project = value;
            }
        }

        protected override void OnBeforeRun(object obj)
        {
            
        }

        protected override void OnRun(object obj)
        {
            if (this.Project != null)
            {
                this.Project.GenerateTargetCode();
            }
        }

        protected override void OnAfterRun(object obj)
        {
            
        }
    }
}
