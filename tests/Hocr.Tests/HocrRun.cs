using System;
using System.Reflection;
using System.Runtime.Serialization;
using Shared.Tests;
using Talretec.Controls;

namespace Hocr.Tests
{
    /// <summary>
    /// A start of Hocr as far as Mono can take it: a temp per-user AppData folder and
    /// HocrApp.Instance on an engine that holds only its paths and Hocr's recent manager, since
    /// the engines' constructors make the WPF managers.
    /// </summary>
    public sealed class HocrRun : IDisposable
    {
        readonly UserFolders folders = new UserFolders();

        public string Root { get { return this.folders.Root; } }

        /// <summary>
        /// A new start: HocrApp.Instance and HocrManager.Instance are made again on Hocr's
        /// recentInfo.xml of the version.
        /// </summary>
        public void Start()
        {
            Engine engine = UserFolders.CreateEngine(HocrAppMain.ProductName, HocrAppMain.VersionName, HocrAppMain.AppName);
            HocrRecentManager recentManager = new HocrRecentManager();
            recentManager.Init(engine);
            engine.RecentManager = recentManager;

            HocrFrameEngine frameEngine = (HocrFrameEngine)FormatterServices.GetUninitializedObject(typeof(HocrFrameEngine));
            frameEngine.ControlEngine = engine;
            HocrApp app = (HocrApp)FormatterServices.GetUninitializedObject(typeof(HocrApp));
            typeof(HocrApp).GetProperty("FrameEngine").GetSetMethod(true).Invoke(app, new object[] { frameEngine });
            typeof(HocrApp).GetField("s_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, app);
            typeof(HocrManager).GetField("s_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        public void Dispose()
        {
            typeof(HocrApp).GetField("s_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(HocrManager).GetField("s_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            this.folders.Dispose();
        }
    }
}
