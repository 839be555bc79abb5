using System.IO;

namespace BraviNo.Utils
{
    public static class Helper
    {
        /// <summary>
        /// Deletes the files in dir whose names match pattern, such as "*.bak".
        /// </summary>
        public static void FilesDelete(string dir, string pattern)
        {
            foreach (string file in Directory.GetFiles(dir, pattern))
            {
                File.Delete(file);
            }
        }
    }
}
