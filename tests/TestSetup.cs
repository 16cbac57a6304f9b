using System.IO;
using Xunit;

// The engine stand-in is static: tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestSetup
{
    // A fresh save folder for one test.
    public static string NewDataDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "gametests", Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        return dir;
    }
}
