/*
 * Stores and reads downloaded bytes on disk, one file per name with the version as the file's
 * extension, so a name's cache is found by listing the folder. SetBytes first clears every version
 * of the name, so at most one version stays on disk. GetBytes without a version reads whichever
 * version is highest. Every lookup lists the files that start with the name and a dot, and keeps
 * only those whose remainder parses as an integer.
 */
using System.IO;
using UnityEngine;

namespace Elravan.Network.WebRequestBridge
{
    /// <summary>
    /// Keeps cached downloads as files under persistentDataPath/WebCache, one file a name named
    /// "name.version"; storing a version replaces the older ones.
    /// </summary>
    public class CacheProvider : ICacheProvider
    {
        /// <summary>
        /// Built anew on each read. Nothing is created on disk until SetBytes calls
        /// CreateDirectory.
        /// </summary>
        private static string Folder
        {
            get { return Path.Combine(Application.persistentDataPath, "WebCache"); }
        }

        public void ClearCache()
        {
            if (Directory.Exists(Folder))
                Directory.Delete(Folder, true);
        }

        public void ClearCache(string name)
        {
            if (string.IsNullOrEmpty(name) || !Directory.Exists(Folder))
                return;

            foreach (var file in Directory.GetFiles(Folder, name + ".*"))
            {
                if (VersionOf(name, file) >= 0)
                    File.Delete(file);
            }
        }

        public CacheData GetBytes(string name)
        {
            var version = GetVersion(name);
            return version < 0 ? null : GetBytes(name, version);
        }

        public CacheData GetBytes(string name, int version)
        {
            var file = FileOf(name, version);
            return File.Exists(file) ? new CacheData(File.ReadAllBytes(file)) : null;
        }

        public int GetVersion(string name)
        {
            var latest = -1;
            if (string.IsNullOrEmpty(name) || !Directory.Exists(Folder))
                return latest;

            // Example: with files atlas.3, atlas.7 and atlas.ui.2, the last gives -1 and the
            // result is 7. With no matching file the result stays -1.
            foreach (var file in Directory.GetFiles(Folder, name + ".*"))
            {
                var version = VersionOf(name, file);
                if (version > latest)
                    latest = version;
            }
            return latest;
        }

        public void SetBytes(string name, int version, byte[] data)
        {
            ClearCache(name);
            // Needed because ClearCache() removes the whole folder. It does nothing when the
            // folder already exists.
            Directory.CreateDirectory(Folder);
            File.WriteAllBytes(FileOf(name, version), data);
        }

        private static string FileOf(string name, int version)
        {
            return Path.Combine(Folder, name + "." + version);
        }

        /// <summary>
        /// The version in a file name of this name, or -1 for another name that shares the start.
        /// </summary>
        private static int VersionOf(string name, string file)
        {
            int version;
            // The callers' pattern makes the file name at least as long as the name plus the dot,
            // so this substring always exists and may be empty.
            var suffix = Path.GetFileName(file).Substring(name.Length + 1);
            return int.TryParse(suffix, out version) ? version : -1;
        }
    }
}
