/*
 * Builds a collection of delayed-load bundles by walking a folder under the process's current
 * directory. A leaf folder that holds files becomes one bundle, a folder with a top-level
 * options.json becomes one bundle of its whole subtree, and any other folder is descended into.
 * Unity .meta files are skipped, and options.json is parsed into Options instead of being
 * registered as a resource.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using JsonFx.Json;
using Elravan.Common;
using Elravan.Resources;
using UnityEngine;
using Environment = System.Environment;

namespace Elravan.Rambo.Resources.LocalDelayed
{
    public class BundleProvider : Elravan.Resources.BundleProvider
    {
        public BundleProvider(string remotePath, StringBuilder content) : base(remotePath, content)
        {
        }

        public override BundleCollection CreateBundleCollection()
        {
            var collection = new BundleCollection();
            var dirInfo = new DirectoryInfo(Environment.CurrentDirectory + Path.DirectorySeparatorChar + _path);
            // This method does not check whether the folder exists; if it is missing,
            // GetDirectories throws DirectoryNotFoundException.
            ProcessDirectory(dirInfo, collection);
            return collection;
        }

        private void ProcessDirectory(DirectoryInfo directory, BundleCollection bundles) 
        {
            var directories = directory.GetDirectories();
            var files = directory.GetFiles();
            if (directories.Length == 0) 
            {
                // An empty leaf folder adds no bundle.
                if (files.Length > 0) 
                {
                    // Url is the folder path relative to the current directory; for example
                    // "C:\Game\Data\Ui" with current directory "C:\Game" gives "Data\Ui".
                    Bundle result = new Bundle(directory.FullName.Replace(Environment.CurrentDirectory + Path.DirectorySeparatorChar, string.Empty));
                    foreach (var file in files) 
                    {
                        if (file.Extension == ".meta") 
                        {
                            continue;
                        }
                        if (file.Name == "options.json") 
                        {
                            // Read and parse errors propagate out of CreateBundleCollection.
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
                // Covers the whole subtree, so subfolders are never bundled separately; an
                // options.json deeper down also overwrites Options.
                var files1 = directory.GetFiles("*.*", SearchOption.AllDirectories);
                Bundle result = new Bundle(directory.FullName.Replace(Environment.CurrentDirectory + Path.DirectorySeparatorChar, string.Empty));
                foreach (var file in files1)
                {
                    if (file.Extension == ".meta")
                    {
                        continue;
                    }

                    if (file.Name == "options.json")
                    {
                        result.Options = ParseOptions(file);
                    }
                    else
                    {
                        // "C:\Game\Data\Ui\icons\sword.png" becomes "icons\sword.png", keyed as
                        // "sword".
                        string path = file.FullName.Replace(directory.FullName, string.Empty)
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
