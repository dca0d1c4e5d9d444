/*
 * Builds the bundle collection by walking a folder under the process's current directory. A leaf
 * folder that holds files becomes one bundle of its own files. A folder with an options.json at
 * its top level becomes one bundle covering every file beneath it, keyed by relative path. Any
 * other folder is descended into. Unity .meta files are skipped, and options.json is parsed into
 * the bundle's Options instead of being registered as a resource.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using JsonFx.Json;
using Elravan.Resources;
using UnityEngine;
using Environment = System.Environment;

namespace Elravan.Rambo.Resources.Local
{
    public class BundleProvider : Elravan.Resources.BundleProvider
    {
        public BundleProvider(string remotePath, StringBuilder content) : base(remotePath, content)
        {
        }

        public override BundleCollection CreateBundleCollection()
        {
            var collection = new BundleCollection();
            // The scanned path is the current directory, a separator and _path; when that folder
            // does not exist the collection comes back empty.
            var dirInfo = new DirectoryInfo(Environment.CurrentDirectory + Path.DirectorySeparatorChar + _path);
            // Without the folder (a player has no asset folders) there are no bundles.
            if (dirInfo.Exists)
                ProcessDirectory(dirInfo, collection);
            return collection;
        }

        private void ProcessDirectory(DirectoryInfo directory, BundleCollection bundles) 
        {
            var directories = directory.GetDirectories();
            var files = directory.GetFiles();
            // A folder without subfolders yields a bundle only if it contains files; an empty leaf
            // adds nothing.
            if (directories.Length == 0) 
            {
                if (files.Length > 0) 
                {
                    // Url is the folder path made relative to the current directory; for example,
                    // with current directory "C:\Game", the folder "C:\Game\Data\Ui" gives
                    // "Data\Ui".
                    Bundle result = new Bundle(directory.FullName.Replace(Environment.CurrentDirectory + Path.DirectorySeparatorChar, string.Empty));
                    foreach (var file in files) 
                    {
                        if (file.Extension == ".meta") 
                        {
                            continue;
                        }
                        if (file.Name == "options.json") 
                        {
                            // Read and JSON parse errors are not caught here and propagate out of
                            // CreateBundleCollection.
                            result.Options = ParseOptions(file);
                        }
                        else
                        {
                            result.AddResourceName(file.Name);
                        }
                    }
                    bundles.Add(result);
                }
            }
            else if (files.Any(f => f.Name == "options.json")) 
            {
                // Files are listed from the whole subtree, so this folder's subfolders are never
                // visited as separate bundles; an options.json found deeper down also sets
                // Options, and the last one enumerated wins.
                var filesFromDir = directory.GetFiles("*.*", SearchOption.AllDirectories);
                Bundle result = new Bundle(directory.FullName.Replace(Environment.CurrentDirectory + Path.DirectorySeparatorChar, string.Empty));
                foreach (var fileFromDir in filesFromDir) 
                {
                    if (fileFromDir.Extension == ".meta") 
                    {
                        continue;
                    }

                    if (fileFromDir.Name == "options.json") 
                    {
                        result.Options = ParseOptions(fileFromDir);
                    }
                    else
                    {
                        // The path is made relative to the bundle folder; for example
                        // "C:\Game\Data\Ui\icons\sword.png" becomes "icons\sword.png", which
                        // AddResourceName keys as "sword".
                        string path = fileFromDir.FullName.Replace(directory.FullName, string.Empty)
                                                            .TrimStart('/', '\\');
                        result.AddResourceName(path);
                    }
                }
                bundles.Add(result);
            }
            else
            {
                // Files lying directly in a folder that has subfolders but no options.json are not
                // bundled.
                foreach (var subDirectory in directories)
                {
                    ProcessDirectory(subDirectory, bundles);
                }
            }
        }

        private BundleOptions ParseOptions(FileInfo file) 
        {
            var content = File.ReadAllText(file.FullName);
            return JsonReader.Deserialize<BundleOptions>(content);
        }
    }
}
