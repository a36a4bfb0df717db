using System;

namespace LORDEZO.Core.Services.Objects
{
    /// <summary>
    /// Carries the object an event refers to. Object is null for the event raised by Clear.
    /// </summary>
    public class ELSAVIAObjectsCollectionEventArgs : EventArgs
	{
        // Fields...
        private ELSAVIAObject _object;

        public ELSAVIAObject Object
        {
            get { return _object; }
            set { _object = value; }
        }
    }

}
