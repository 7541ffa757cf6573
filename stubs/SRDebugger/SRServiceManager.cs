// Stand-in for SRF.Service.SRServiceManager: a registry of services, the debug service made on its first request.
using System;
using System.Collections.Generic;
using SRDebugger.Services;
using SRDebugger.Services.Implementation;

namespace SRF.Service
{
    public static class SRServiceManager
    {
        private static readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        public static T GetService<T>() where T : class
        {
            object service;
            if (!_services.TryGetValue(typeof(T), out service) && typeof(T) == typeof(IDebugService))
            {
                service = new SRDebugService();
                RegisterService<T>(service);
            }
            return service as T;
        }

        public static bool HasService<T>() where T : class
        {
            return _services.ContainsKey(typeof(T));
        }

        public static void RegisterService<T>(object service) where T : class
        {
            _services[typeof(T)] = service;
        }
    }
}
