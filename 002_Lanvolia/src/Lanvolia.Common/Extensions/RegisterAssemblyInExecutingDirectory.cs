/*
 * Loads assemblies from the application base directory, plus the private bin path when that
 * directory exists, and registers every Autofac module found in them. SelectAssemblies lists *.dll
 * and *.exe files there, filters them by FileInfo, and loads the survivors with Assembly.LoadFrom.
 * The Assembly-based overload can only filter after loading, so it loads every candidate file
 * first. Transient is a shorthand for InstancePerDependency.
 */
using Autofac;
using Autofac.Builder;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Lanvolia.Common.Extensions
{
	public static class AutofacContainerBuilderExtensions
    {
        public static void RegisterAssemblyInExecutingDirectory(this ContainerBuilder builder) => builder.RegisterAssemblyInExecutingDirectoryByFileFileName(x => true);

        public static void RegisterAssemblyInExecutingDirectoryByFileFileName(this ContainerBuilder builder, Func<FileInfo, bool> fileSelector)
        {
            foreach (var assembly in SelectAssemblies(fileSelector))
            {
                builder.RegisterAssemblyModules(assembly);
            }
        }

        public static void RegisterAssemblyInExecutingDirectoryByAssembly(
            this ContainerBuilder builder, Func<Assembly, bool> assemblySelector)
        {
            // The file filter passes everything, so each .dll and .exe in the scanned folders is
            // loaded before assemblySelector runs; a file that is not a loadable assembly makes
            // LoadFrom throw.
            var assemblies =
                SelectAssemblies(x => true)
                    .Where(assemblySelector);

            foreach (var assembly in assemblies)
            {
                builder.RegisterAssemblyModules(assembly);
            }
        }

        public static IRegistrationBuilder<TLimit, TActivatorData, TRegistrationStyle> Transient<TLimit, TActivatorData,
            TRegistrationStyle>(
            this IRegistrationBuilder<TLimit, TActivatorData, TRegistrationStyle> registrationBuilder)
        {
            return registrationBuilder.InstancePerDependency();
        }

        private static IEnumerable<string> GetFilePaths()
        {
            yield return AppDomain.CurrentDomain.BaseDirectory;
            // Directory.Exists returns false for a null or missing path, in which case only the
            // base directory is scanned.
            var privateBinDirectory = AppDomain.CurrentDomain.SetupInformation.PrivateBinPath;
            if (Directory.Exists(privateBinDirectory))
                yield return privateBinDirectory;
        }

        private static IEnumerable<string> EnumerateFiles(string path, params string[] searchPatterns)
        {
            // Directory.EnumerateFiles with a pattern searches only the top directory, so
            // subfolders are not scanned.
            return searchPatterns.SelectMany(x =>
            {
                return Directory.EnumerateFiles(path, x);
            });
        }

        private static IEnumerable<Assembly> SelectAssemblies(Func<FileInfo, bool> fileSelector)
        {
            // The first ToList fixes the file list before filtering, and the second runs
            // fileSelector over all files before any assembly is loaded.
            return GetFilePaths()
                .SelectMany(x =>
                {
                    return EnumerateFiles(x, "*.dll", "*.exe");
                })
                .ToList()
                .Select(x =>
                {
                    return new FileInfo(x);
                })
                .Where(x =>
                {
                    return fileSelector(x);
                })
                .ToList()
                .Select(x =>
                {
                    // The final Select is lazy, so each assembly loads only as the caller
                    // enumerates, here in the foreach that registers modules.
                    return Assembly.LoadFrom(x.FullName);
                });
        }
    }
}
