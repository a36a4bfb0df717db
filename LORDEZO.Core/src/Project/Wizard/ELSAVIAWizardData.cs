using System.IO.Ports;
namespace LORDEZO.Core.Project.Wizard
{
    /// <summary>Data managing class for new project wizard</summary>
    public sealed class ELSAVIAWizardData
    {
        #region Types
        /// <summary>Wizard check error execution</summary>
        public enum WizardDataError
        {
            /// <summary>No error</summary>
            wdeNoError,
            /// <summary>Target is not valid or not defined</summary>
            wdeTargetNotValid,
            /// <summary>Project name is not defined</summary>
            wdeProjectNameNotValid,
            /// <summary>Project is not valid or not defined for creation</summary>
            wdeProjectPathNotValid
		}
		#endregion
		#region Singleton
		/// <summary>
		/// One shared instance is created eagerly; values stay from one wizard run to the next
		/// unless they are reset.
		/// </summary>
		private static ELSAVIAWizardData _instance = new ELSAVIAWizardData();

		private ELSAVIAWizardData()
		{
			// A new wizard defaults to an empty project that is not built from a template.
			FromTemplate = false;
			SourcePath = "";
		}

		/// <summary>Restituisce l'istanza corrente</summary>
		public static ELSAVIAWizardData Instance
		{
			get { return _instance; }
		}
		#endregion
		#region Interface
		private Services.Target.ELSAVIATargetData _target = null;
		private string _projectPath = string.Empty;
		private string _projectName = string.Empty;
		public Services.Target.ELSAVIATargetData Target
		{
			get { return _target;  }
			set { _target = value; }
		}
		public string ProjectPath
		{
			get { return _projectPath;  }
			set { _projectPath = value; }
		}
		public string ProjectName
		{
			get { return _projectName;  }
			set { _projectName = value; }
		}
		public string SourcePath
		{
			get;
			set;
		}

		public bool FromTemplate
		{
			get;
			set;
		}

		public WizardDataError Check()
		{
			// Checks run in order, so only the first missing field is reported: target, then name,
			// then path.
			if (Target == null)
				return WizardDataError.wdeTargetNotValid;
			else if (string.IsNullOrEmpty(ProjectName))
				return WizardDataError.wdeProjectNameNotValid;
			else if (string.IsNullOrEmpty(ProjectPath))
				return WizardDataError.wdeProjectPathNotValid;
			// Only null or empty values are rejected here; whether the path exists or can be
			// written is not checked.
			return WizardDataError.wdeNoError;
		}
		#endregion
	}
}
