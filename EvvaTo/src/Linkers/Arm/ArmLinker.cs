/*
 * Drives a two-stage link for a CPU target and reports progress through four events. Link first
 * runs the virtual Scan, then hands the same file manager to a Build, stopping at the first stage
 * that fails. During Scan the scanner's Verbose is this object, and AddError and AddWarning fill
 * the lists that Link checks. Subclasses change the target by overriding TargetName and Scan.
 */
using System;
using EvvaTo.Utility;

namespace EvvaTo.Linkers.Arm
{
    public class ArmLinker : IPxLinker, IPxLinkVerbose, IPxVerbose
    {
        IPxVerbose _verb = new PxBuildVerbose();
        public PxBuildErrorList _logs = new PxBuildErrorList();
        public PxBuildErrorList _errors = new PxBuildErrorList();
        public PxBuildErrorList _warnings = new PxBuildErrorList();

        public PxBuildErrorList Logs { get { return _logs; } }
        public PxBuildErrorList Errors { get { return _errors; } }
        public PxBuildErrorList Warnings { get { return _warnings; } }

        public void SetMessage(string msg)
        {
        }
        public void AddError(int errNumber, string msg)
        {
            // Errors and warnings built here carry only a number and a message; the remaining
            // arguments are two empty strings and -1.
            PxBuildError error = new PxBuildError(errNumber, msg, "", "", -1);
            Errors.Add(error);
        }
        public void AddWarning(int errNumber, string msg)
        {
            PxBuildError error = new PxBuildError(errNumber, msg, "", "", -1);
            Warnings.Add(error);
        }

        //
        public bool Link(PxBuildFileManager cfg, IPxVerbose verb)
        {
            // A null verbose argument keeps the PxBuildVerbose created with the object.
            if (verb != null)
                _verb = verb;
            // One event-args object is reused for every event in a run, so a handler sees only the
            // message set just before its raise.
            LinkEventArgs e = new LinkEventArgs();
            e.Message = "--- Link for target " + TargetName + " ---\n";
            RaiseLinkStarting(e);
            // The lists are cleared after LinkStarting fires and before Scan, so errors left from
            // an earlier Link cannot fail this one.
            Errors.Clear();
            Warnings.Clear();
            bool ret = true;
            try
            {
                e.Message = "Start linking...";
                RaiseLinkMessage(e);

                // A negative scan result fails the link on its own; a non-negative result still
                // fails when any error was added during the scan.
                if (Scan(cfg) < 0)
                {
                    e.Message = "Failed\n";
                    RaiseLinkFailed(e);
                    // These early returns raise LinkFailed themselves and never reach the final
                    // raise below.
                    return false;
                }
                if (Errors.Count > 0)
                {
                    e.Message = "Failed\n";
                    RaiseLinkFailed(e);
                    return false;
                }
                e.Message = "Ok\n";
                RaiseLinkMessage(e);


                Build build = new Linkers.Build();
                e.Message = "Start build target file...";
                RaiseLinkMessage(e);
                if (!build.Compila(cfg))
                {
                    e.Message = "Failed\n";
                    RaiseLinkFailed(e);
                    return false;
                }
                // This "Ok" text is the message LinkTeminated receives on success.
                e.Message = "Ok\n";
            }
            catch (Exception ex)
            {
                // An exception from scanning or building ends the run as a failure carrying the
                // exception's message rather than propagating to the caller.
                e.Message = ex.Message;
                ret = false;
            }
            if (!ret)
                RaiseLinkFailed(e);
            else
                RaiseLinkTeminated(e);
            return ret;
        }

        /// <summary>The CPU named in the link messages.</summary>
        protected virtual string TargetName { get { return "ARM"; } }

        /// <summary>
        /// Runs the CPU's scanner over the compiled modules, with its errors reported here.
        /// </summary>
        protected virtual int Scan(PxBuildFileManager cfg)
        {
            Linkers.Arm.PxArmCod32Net cod = new Linkers.Arm.PxArmCod32Net();
            cod.Verbose = this;
            return cod.Scanner(cfg);
        }

        public event LinkStarting LinkStarting;
        void RaiseLinkStarting(LinkEventArgs e)
        {
            // Each raise checks for subscribers first, since invoking a null delegate throws
            // NullReferenceException.
            if (LinkStarting != null)
                LinkStarting(this, e);
        }

        public event LinkMessage LinkMessage;
        void RaiseLinkMessage(LinkEventArgs e)
        {
            if (LinkMessage != null)
                LinkMessage(this, e);
        }

        public event LinkTeminated LinkTeminated;
        void RaiseLinkTeminated(LinkEventArgs e)
        {
            if (LinkTeminated != null)
                LinkTeminated(this, e);
        }

        public event LinkFailed LinkFailed;
        void RaiseLinkFailed(LinkEventArgs e)
        {
            if (LinkFailed != null)
                LinkFailed(this, e);
        }
    }

}
