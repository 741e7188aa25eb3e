/*
 * Thin pass-through to System.IO.File with no handling of its own, so missing files, bad paths and
 * access errors surface as the exceptions File throws.
 */
using System.IO;

namespace PRIDALIN
{
    /// <summary>
    /// Whole-file reads and writes, relative paths from the working folder.
    /// </summary>
    public static class PRIDALINFile
    {
        public static string ReadAllText(string path)
        {
            return File.ReadAllText(path);
        }

        /// <summary>
        /// An existing file's contents are replaced entirely.
        /// </summary>
        public static void WriteAllText(string path, string contents)
        {
            File.WriteAllText(path, contents);
        }

        public static byte[] ReadAllBytes(string path)
        {
            return File.ReadAllBytes(path);
        }

        public static void WriteAllBytes(string path, byte[] bytes)
        {
            File.WriteAllBytes(path, bytes);
        }
    }
}
