/*
 * Passes the first argument to SizeMerge only when it names an existing file; otherwise it exits
 * silently.
 */
using System.IO;

namespace FeatureSize
{
    static class Program
    {
        static void Main(string[] args)
        {
            if( args.Length == 0 || File.Exists(args[0]) == false)
                return;

            FeatureSizeClass featureSize = new FeatureSizeClass();

            featureSize.SizeMerge(args[0]);
        }
    }
}
