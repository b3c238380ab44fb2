using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace DraraLin.Infrastructure.Common
{
    public static class AssemblyHelper
    {
        private static readonly Dictionary<string, Assembly> _loaded = new Dictionary<string, Assembly>();

        /// <summary>
        /// Loads an assembly from the file's bytes, so the file stays unlocked. One file gives one
        /// assembly, however often it is asked for, so its types stay the same for every caller.
        /// </summary>
        public static Assembly Load(string path)
        {
            var full = Path.GetFullPath(path);
            lock (_loaded)
            {
                Assembly assembly;
                if (!_loaded.TryGetValue(full, out assembly))
                {
                    assembly = Assembly.Load(File.ReadAllBytes(full));
                    _loaded[full] = assembly;
                }
                return assembly;
            }
        }
    }
}
