/*
 * Holds the program's shared state in static members: a registry of services keyed by type, plus
 * the target catalogue, network interface list, serial port list and logger that Initialize
 * builds. Initialize must register the UI provider before it builds the targets, because
 * TargetManager.Initialize looks that provider up through GetService and throws if it is missing.
 * The two string helpers turn a communication kind ("COM" or "ETH") into file dialog settings for
 * the image format that kind uses.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace NgProg.Core
{
    public class NgProgServices
    {
        /// <summary>
        /// Keyed by the type a service was registered under, which may differ from its runtime
        /// type; created lazily by Initialize or AddService, so services can be added before
        /// Initialize runs.
        /// </summary>
        private static Dictionary<Type, object> _services;

        public static void Initialize(string appPath, INgProgUIProvider uiProvider)
        {
            if (_services == null)
                _services = new Dictionary<Type, object>();

            // Registered under the interface type so that GetService<INgProgUIProvider>() finds it
            // whatever concrete class the caller passes.
            AddService(uiProvider, typeof(INgProgUIProvider));


            Targets = new TargetManager();
            Targets.Initialize();

            NetworkInterfaces = new NetworkInterfacesList();
            NetworkInterfaces.Initialize();

            SerialPorts = new ComPortsList();
            SerialPorts.Initialize();

            Logger = new NgProgLogger();
            // The log file is placed directly in the application folder passed in.
            string logPath = Path.Combine(appPath, "NgProg.log");
            Logger.Initialize(logPath);
        }

        public static TargetManager Targets
        {
            get;
            private set;
        }

        public static NgProgLogger Logger
        {
            get;
            private set;
        }

        public static ComPortsList SerialPorts
        {
            get;
            private set;
        }
        public static NetworkInterfacesList NetworkInterfaces
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns a filter in the description|pattern form used by file dialogs; any other value,
        /// null included, falls to the all-files filter.
        /// </summary>
        public static string GetFilterFileDataFromCommunication(string commType)
        {
            switch (commType)
            {
                case "COM":
                    return "SREC files (*.srec)|*.srec";
                    
                case "ETH":
                    return "BIN files (*.bin)|*.bin";

                default: return "All files (*.*)|*.*";
            }
        }

        public static string GetDefaultExtensionFromCommunication(string commType)
        {
            switch (commType)
            {
                case "COM":
                    return ".srec";

                case "ETH":
                    return ".bin";
                
                // Unknown kinds get no default extension.
                default: return "";
            }
        }

        /// <summary>
        /// Registers under defType when given, otherwise under the object's runtime type;
        /// registering again under the same key replaces the earlier service. Returns false only
        /// for a null service.
        /// </summary>
        public static bool AddService(object service, Type defType=null)
        {
            if (service == null)
                return false;

            if (_services == null)
                _services = new Dictionary<Type, object>();

            Type type = service.GetType();

            if (defType != null)
                type = defType;

            if (!_services.ContainsKey(type))
                _services.Add(type, service);
            else
                _services[type] = service;
            return true;
        }

        /// <summary>
        /// Matches only the exact registration key, so a service added under its concrete type is
        /// not found through an interface it implements. Returns default(T) when nothing is
        /// registered, and the cast throws if the stored object is not a T.
        /// </summary>
        public static T GetService<T>()
        {
            Type tt = typeof(T);
            if (tt == null)
                return default(T);

            if (_services == null)
                return default(T);

            if (!_services.ContainsKey(tt))
                return default(T);

            return (T)_services[tt];
        }
    }
}
