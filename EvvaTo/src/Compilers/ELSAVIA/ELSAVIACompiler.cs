/*
 * Runs one compilation through ElsaviaCompNet and reports the outcome in three lists (errors,
 * warnings, logs) and through four events. Compile first clears the lists and raises the starting
 * event, then calls fnVtbcomp and copies its returned lists. At the end it raises either the
 * failed or the terminated event. Any exception becomes two entries: the full stack trace goes to
 * logs and a short message goes to errors. Any errors and warnings the wrapped compiler had
 * already collected are then added, and its streams are reset.
 */
using System;
using EvvaTo;

namespace EvvaTo.Compilers.ELSAVIA
{
    /// <summary>
    /// Oggetto di gestione del compilatore ELSAVIA.
    /// </summary>
    public class ELSAVIACompiler : IPxCompiler
    {
        #region Variabili protette		

        /// <summary>
        /// Each Compile call clears these lists, so they only describe the most recent run.
        /// </summary>
        public PxBuildErrorList _errors = new PxBuildErrorList();
        public PxBuildErrorList _warnings = new PxBuildErrorList();
        public PxBuildErrorList _logs = new PxBuildErrorList();

        #endregion

        #region Costruttori
        /// <summary>
        /// Costruttore.
        /// </summary>
        public ELSAVIACompiler()
        {
        }
        #endregion

        #region Proprietà IPxCompiler

        public PxBuildErrorList Errors
        {
            get { return _errors; }
        }

        public PxBuildErrorList Warnings
        {
            get { return _warnings; }
        }

        public PxBuildErrorList Logs
        {
            get { return _logs; }
        }

        #endregion

        #region Metodi IPxCompiler

        /// <summary>
        /// Compila il progetto.
        /// </summary>
        /// <returns>True per elaborazione completata senza errori</returns>
        public bool Compile(PxBuildFileManager cfg, IPxVerbose verb)
        {
            // Inizializzazione variabili
            bool res = false;

            // Invia lista errori
            PxBuildErrorList loc_err;
            PxBuildErrorList loc_war;
            int nCountSource = 0;

            // Invia messaggio
            CompilerEventArgs cpArgs = new CompilerEventArgs();
            // One CompilerEventArgs instance is reused for every event in this call, so a handler
            // that keeps a reference will see its Message change afterwards.
            cpArgs.Message = "--- Compile for ELSAVIA language ---\n";
            RaiseCompileStarting(cpArgs);

            // Reset liste e messaggi derivati dal compilatore
            _errors.Clear();
            _warnings.Clear();
            _logs.Clear();

            // Crea compilatore
            ElsaviaCompNet myComp = null;
            try
            {
                // Crea ElsaViaComp
                myComp = new ElsaviaCompNet();

                // Avverte
                cpArgs.Message = "Start compiling modules...";
                RaiseCompileMessage(cpArgs);
                // Setting "Ok\n" right after the progress message makes it the text of the final
                // event, unless a failure path replaces it with "Failed\n".
                cpArgs.Message = "Ok\n";

                // Compila modules
                res = myComp.fnVtbcomp(cfg, verb, out loc_err, out loc_war, ref nCountSource);
                // On failure, both the errors and the warnings from fnVtbcomp are kept. On
                // success, only the warnings are kept and loc_err is not read.
                if (!res)
                {
                    _errors.AddRange(loc_err);
                    _warnings.AddRange(loc_war);
                    cpArgs.Message = "Failed\n";
                }
                else
                {
                    _warnings.AddRange(loc_war);
                }
            }
            catch (Exception e)
            {
                // Errori
                PxBuildError err = new PxBuildError(-1, e.Message + "\n" + e.StackTrace, "", "", -1);

                // Aggiunge errore
                _logs.Add(err);

                // Termina
                cpArgs.Message = "Failed\n";

                // exc stays an empty string when there is no inner exception; otherwise the same
                // text fills both string slots of the error entry.
                string exc = "";
                if (e.InnerException != null)
                    exc = "Exception:" + e.InnerException.Message;
                PxBuildError errFinal = new PxBuildError(-1, e.Message, exc, exc, -1);
                _errors.Add(errFinal);

                // Messaggi d'errore
                if (myComp != null)
                {
                    // If the ElsaviaCompNet constructor itself threw, myComp is still null and
                    // only the two exception entries above are recorded.
                    _errors.AddRange(myComp.MyErrors);
                    _warnings.AddRange(myComp.MyWarnings);
                }

                // Libera X VTBCOMP
                if (myComp != null)
                    myComp.ResetStreams();

                // This forces a failed result even if fnVtbcomp had already returned true and the
                // exception came from a later step.
                res = false;
            }

            // Invia messaggi
            if (!res)
                RaiseCompileFailed(cpArgs);
            else
                RaiseCompileTeminated(cpArgs);

            // The return value always matches the event just raised: false after CompileFailed,
            // true after CompileTeminated.
            return res;
        }

        /// <summary>
        /// Evento di inizio compilazione.
        /// </summary>
        public event CompileStarting CompileStarting;
        private void RaiseCompileStarting(CompilerEventArgs e)
        {
            // Checking for null means raising with no subscribers does nothing instead of
            // throwing.
            if (CompileStarting != null)
                CompileStarting(this, e);
        }

        /// <summary>
        /// Evento di stato compilazione.
        /// </summary>
        public event CompileMessage CompileMessage;
        private void RaiseCompileMessage(CompilerEventArgs e)
        {
            if (CompileMessage != null)
                CompileMessage(this, e);
        }

        /// <summary>
        /// Evento di COmpletamento avvenuto.
        /// </summary>
        public event CompileTeminated CompileTeminated;
        private void RaiseCompileTeminated(CompilerEventArgs e)
        {
            if (CompileTeminated != null)
                CompileTeminated(this, e);
        }

        /// <summary>
        /// Evento di errore compilazione.
        /// </summary>
        public event CompileFailed CompileFailed;
        private void RaiseCompileFailed(CompilerEventArgs e)
        {
            if (CompileFailed != null)
                CompileFailed(this, e);
        }
        #endregion
    }

}
