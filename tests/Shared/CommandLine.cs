// Test set-up shared by the apps' command-line tests (linked into their projects).
using Talretec.Static;

namespace Shared.Tests
{
    /// <summary>
    /// The arguments an app's Main hands its command parser, parsed as it parses them.
    /// </summary>
    internal static class CommandLine
    {
        public static T Parse<T>(params string[] args) where T : CommandParser, new()
        {
            T parser = new T();
            parser.ExecuteParsing(args);
            return parser;
        }
    }
}
