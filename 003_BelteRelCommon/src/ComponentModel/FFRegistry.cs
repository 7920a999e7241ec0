/*
 * Hands out registry items by type. A request for a type not yet in the dictionary scans every
 * loaded assembly for concrete IRegInfo classes, creates each one and stores it under its
 * RepoItemType; later requests for known types only read the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BelteRel.Common.ComponentModel.Base;

namespace BelteRel.Common.ComponentModel
{
    public static class FFRegistry
    {
        private static readonly Dictionary<Type, IRegInfo> _regInfos = new Dictionary<Type, IRegInfo>();

        /// <summary>
        /// The item registered under T. When T is not known yet, the IRegInfo classes of all loaded
        /// assemblies are looked up and created once each.
        /// </summary>
        public static T Get<T>()
        {
            // The lookup, the scan and the adds all run under this lock, so two threads never fill
            // the dictionary at the same time.
            lock (_regInfos)
            {
                if (!_regInfos.ContainsKey(typeof(T)))
                {
                    foreach (Type type in AppDomain.CurrentDomain.GetAssemblies().SelectMany(loadableTypes))
                    {
                        if (typeof(IRegInfo).IsAssignableFrom(type) && type.IsClass && !type.IsAbstract)
                        {
                            // Passing true also allows a non-public parameterless constructor.
                            var regInfo = (IRegInfo)Activator.CreateInstance(type, true);
                            // The first class found for a type is kept; any later class for the
                            // same type is created and then dropped.
                            if (!_regInfos.ContainsKey(regInfo.RepoItemType))
                                _regInfos.Add(regInfo.RepoItemType, regInfo);
                        }
                    }
                }
                // Throws KeyNotFoundException when no class registers T, even after the scan.
                return (T)_regInfos[typeof(T)].GetRepoItem();
            }
        }

        private static IEnumerable<Type> loadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // When an assembly fails to load some types, the ones that did load are still
                // scanned; the failed ones are null here.
                return e.Types.Where(t => t != null);
            }
        }
    }
}
