/*
 * Builds the Hword frame engine by attaching its own command, DRM, updater, actor, context menu
 * and recent-file managers to the base engine in the constructor. Init finishes setup in a fixed
 * order: it sets the resource prefix, runs base initialisation, registers a context menu factory
 * and the HWP loader, then clears the custom flag of the HWPTypeDocument command unless the
 * HwpSupport option is 1.
 */
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Frame;
using Talretec.Office.Controls.Manager;
using Talretec.Office.Dlg;

using Hword.Updater;
using Hword.Actor;
using Talretec.Office.Controls;

namespace Hword
{
	public class HwordFrameEngine : FrameEngine
	{
        public HwordFrameEngine()
            : base(false)
        {
            this.CommandManager.CommandFactory = new HwordCommandFactory();

            HwordCommandManager appCommandManager = new HwordCommandManager();
            // One HwordCommandManager instance serves as both the app command manager and the DRM
            // manager.
            this.CommandManager.AppCommandManager = appCommandManager;
            this.CommandManager.AppDRMManager = appCommandManager;

            this.ControlEngine = new OfficeDlgControlEngine(
                    new HwordOfficeFramework(), false, false, false, false, false);
            // The factories go on managers owned by the control engine, so they can only be set
            // after it is created.
            this.ControlEngine.UpdaterManager.UpdaterFactory = new HwordUpdaterFactory();
            this.ControlEngine.ActorManager.ActorFactory = new HwordActorFactory();

            this.ControlEngine.ContextMenuManager = new HwordContextMenuManager(this.ControlEngine);
            this.ControlEngine.RecentManager = new HwordRecentManager();
        }

        public override FrameEngine Create()
        {
            return new HwordFrameEngine();
        }

        public override bool Init
           (string productName,
            string versionName,
            string appName,
            string uxXmlName = null,
            string skinName = null,
            string cultureName = null,
            string helpMainUrl = null)
        {
            // 공통 리소스 경로 prefix 변경
            this.ControlEngine.PathManager.CommonResourcePrefix = "Talretec.OfficeViewer";

            // The prefix is set before base Init so that base initialisation already uses it.
            base.Init
                (productName,
                 versionName,
                 appName,
                 uxXmlName,
                 skinName,
                 cultureName,
                 helpMainUrl);

            // 컨텍스트 팩토리
            this.ControlEngine.ContextMenuManager.RegisterFactory(
                new Talretec.Office.Controls.Manager.ContextMenuFactory(this.ControlEngine));

            // HWP 오픈 지원
            LoaderRegister.Register(this);

            // Any value other than 1 marks HWPTypeDocument as not custom.
            if (HwordApp.Framework.GetOption("HwpSupport") != 1)
            {
                this.CommandManager.SetIsCustom("HWPTypeDocument", false);
            }

            return true;
        }
	}
}
