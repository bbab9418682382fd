using System.IO;
using System.Reflection;
using Xunit;
using ZALRILOR;

namespace BririTor.Common.Tests
{
    public class ZalrilorAssemblyResolverTests
    {
        [Fact]
        public void AssemblyThatBindingCannotFindIsLoadedFromTheLibraryFolder()
        {
            ZalrilorAssemblyResolver.Initialize();

            // Ordinary binding looks for an assembly of another culture in a subfolder, where there
            // is none.
            Assembly assembly = Assembly.Load("Microsoft.Practices.Unity, Culture=de");

            string libraryFolder = Path.GetDirectoryName(typeof(ZalrilorAssemblyResolver).Assembly.Location);
            Assert.Equal(Path.Combine(libraryFolder, "Microsoft.Practices.Unity.dll"), assembly.Location);
        }
    }
}
