using Autofac;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Lanvolia.Common.Extensions
{
	public static class LanvoliaContainerBuilderExtensions
	{
		/// <summary>
		/// Scans for and registers modules in assemblies in the application base directory whose file name starts with "LANVOLIA." (case-insensitive)
		/// </summary>
		/// <param name="builder"></param>
		/// <param name="pathFilter">Allows you to exclude certain paths from being evaluated. Return true to include, false to exclude.</param>
		/// <param name="additionalAssemblyPathsToInclude">Allows you to manually include specific assemblies. Must be the full file path.</param>
		public static void RegisterAssemblyOfLanvoliaFromApplicationBaseDirectory(this ContainerBuilder builder, Func<string, bool> pathFilter = null, IEnumerable<string> additionalAssemblyPathsToInclude = null) =>
			builder.RegisterAssemblyInExecutingDirectoryByFileFileName(fileInfo => IsLanvoliaAssembly(fileInfo.FullName, pathFilter ?? (_ => true), additionalAssemblyPathsToInclude ?? new string[0]));

		/// <summary>
		/// An assembly counts when its file name starts with "lanvolia." in any case, or when its
		/// full path is listed exactly as given. pathFilter applies to both kinds and can still
		/// exclude either.
		/// </summary>
		private static bool IsLanvoliaAssembly(string path, Func<string, bool> pathFilter, IEnumerable<string> additionalAssembliesToInclude) =>
			(Path.GetFileName(path).ToLowerInvariant().StartsWith("lanvolia.") || additionalAssembliesToInclude.Contains(path))
			&& pathFilter(path);
	}
}
