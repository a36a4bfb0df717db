/*
 * Keeps one process-wide project manager in a static field that any code can read or replace.
 */
namespace LORDEZO.Core {
	using LORDEZO.Core.Project;

	public class ELSAVIAGlobalProject {
		private static ELSAVIAProjectManager _project;

		public static ELSAVIAProjectManager GlobalProject {
			get {
				return _project;
			}
			set {
				_project = value;
			}
		}
	}
}
