using System;
using DrataBex.Host.Contract;
using Xunit;

namespace Talretec.Office.Tests
{
    public class DrataBexHostTests
    {
        /// <summary>
        /// FrameEngine.Init (StartHNetHostServiceManual) loads the host library from the program
        /// folder: it ships beside each program on the framework, as beside these tests.
        /// </summary>
        [Fact]
        public void HostLibraryBesideTheProgramMakesTheHost()
        {
            LoadDll hostLibs = new LoadDll();
            Assert.True(hostLibs.initialize(AppDomain.CurrentDomain.BaseDirectory));
            Assert.IsType<DrataBex.HostLib.NetworkHost>(hostLibs.getInstance());
        }
    }
}
