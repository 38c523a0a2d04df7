/*
 * Exposes the version number of the assembly that contains this class, read through reflection
 * each time the property is read.
 */
using System;
using System.Reflection;

namespace AT288Lib.Net
{
    public static class ATLibraryInfo
    {
        /// <summary>
        /// Get Current Library version information
        /// </summary>
        public static String Version
        {
            get
            {
                return Assembly.GetAssembly(typeof(ATLibraryInfo)).GetName().Version.ToString();
            }
        }
    }
}
