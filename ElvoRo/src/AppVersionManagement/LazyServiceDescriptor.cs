/*
 * Pairs a service type with implementation types keyed by AppVersion, filled with one V1 and one
 * V2 entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElvoRo.AppVersionManagement
{
    public class LazyServiceDescriptor
    {
        public Type Service { get; private set; }
        public Dictionary<AppVersion, Type> ImplementationsByVersion { get; private set; }
        /// <summary>
        /// Max finds the greatest AppVersion key, and the indexer returns the type stored under it;
        /// with the constructor's two keys, that is whichever of V1 and V2 compares higher.
        /// </summary>
        public Type ImplementationOfHigherVersion => ImplementationsByVersion[ImplementationsByVersion.Max(x => x.Key)];

        public LazyServiceDescriptor(Type service, Type implementationV1, Type implementationV2)
        {
            this.Service = service;
            this.ImplementationsByVersion = new Dictionary<AppVersion, Type>()
            {
                { AppVersion.V1, implementationV1 },
                { AppVersion.V2, implementationV2 },
            };
        }
    }
}
