#region Using directives

using System;

#endregion

namespace NgProg.Core.Communication
{
	/// <summary>
	/// Classe dedita al passaggio di informazione all'oggetto Progress
	/// </summary>
	public class TextArgs : EventArgs
	{
		public TextArgs(string message)
		{
			Message = message;
			// null means the caller did not choose, which is distinct from false.
			IsIndeterminate = null;
		}
        /// <summary>
        /// Indica se visualizzare barra di avanzamento anonima
        /// </summary>
        /// <param name="message"></param>
        /// <param name="indeter"></param>
        public TextArgs(string message, bool indeter)
        {
            Message = message;
            IsIndeterminate = indeter;
        }

		public string Message { get; private set;}
        /// <summary>
        /// Se true indica se visualizzare barra di avanzamento anonima
        /// </summary>
        public bool? IsIndeterminate { get; private set;}
	}
}
