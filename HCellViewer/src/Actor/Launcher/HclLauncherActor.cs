/*
 * Drives the launcher's body panel. Each subclass names a panel type, and the shared OnRun focuses
 * the matching category, then shows an existing panel of that type or builds one on first use. The
 * new-document actor also handles a direct trigger by closing the launcher and creating a
 * document.
 */
using static Hcl.Define.HclDef;
using Hcl.Dialog;

using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;

namespace Hcl.Actor.Launcher
{
    abstract class HclLauncherActor : HclFrameActor
    {
        public abstract LauncherBodyType GetBodyType();

        protected override bool OnRun(RunEventArgs args)
        {
            LauncherBodyType bodyType = GetBodyType();

            // Only a run that has a sender focuses a category, and the command's name selects
            // which one.
            if (args.Sender != null)
            {
                HclApp.ControlEngine.FrameSite.CurrentFrame.Launcher.CategoryFocus(args.Command.Name);
            }

            // A panel the launcher already holds is reused, so the panels below are constructed
            // only on the first run for their type.
            if (HclApp.ControlEngine.FrameSite.CurrentFrame.Launcher.ContainBodyPanel(bodyType))
            {
                HclApp.ControlEngine.FrameSite.CurrentFrame.Launcher.SetBodyPanel(bodyType);
            }
            else
            {

                // Body types not listed leave the launcher unchanged, yet the run still returns
                // true.
                switch (bodyType)
                {
                    case LauncherBodyType.NewDocument:
                        bool isEnableNew = true;
                        // Starts as true and is read from app property 136u. Viewer mode forces it
                        // to false, in which case the launcher shows no body panel.
                        HclApp.Instance.AppProperty.GetProperty(136u, ref isEnableNew);
                        if (HclApp.Instance.IsViewer())
                        {
                            isEnableNew = false;
                        }
                        if (!isEnableNew)
                        {
                            HclApp.ControlEngine.FrameSite.CurrentFrame.Launcher.SetBodyPanel(LauncherBodyType.None);
                        }
                        else
                        {
                            HclApp.ControlEngine.FrameSite.CurrentFrame.Launcher.SetBodyPanel(bodyType, new LauncherNewDocument(HclApp.ControlEngine));
                        }
                        break;
                    case LauncherBodyType.ContentsDownload:
                        // When the web browser cannot be used, false is returned before any panel
                        // is set.
                        if (!Talretec.Util.TalretecWebBrowserUtil.IsUsable("IDS_NetfficeDlg")) return false;

                        HcellContentsDownloadPanel control = new HcellContentsDownloadPanel(HclApp.ControlEngine);
                        control.SpecificUrl = DramezaAssetWrapper.GetPublicFontUrl(HclApp.ControlEngine);
                        HclApp.ControlEngine.FrameSite.CurrentFrame.Launcher.SetBodyPanel(bodyType, control);
                        break;
                    case LauncherBodyType.ViewAllApps:
                        HclApp.ControlEngine.FrameSite.CurrentFrame.Launcher.SetBodyPanel(bodyType, new Talretec.Office.Dlg.ViewAllAppsPanel(HclApp.ControlEngine));
                        break;
                }
            }

            return true;
        }
    }

    class LauncherNewDocumentActor : HclLauncherActor
    {
        public override LauncherBodyType GetBodyType()
        {
            return LauncherBodyType.NewDocument;
        }

        protected override bool OnIsShowLauncher()
        {
            return true;
        }

        protected override bool OnRun(RunEventArgs args)
        {
            // A trigger closes the launcher and opens a new document unless the app is still
            // loading, returning true in both cases. Other command types go through the base panel
            // logic.
            if (args.CommandType == CommandType.Trigger)
            {
                HclApp.ControlEngine.FrameSite.CurrentFrame.Launcher.Close();

                if (!HclApp.ControlEngine.FrameSite.CurrentFrame.Launcher.IsAppLoading)
                {
                    HclFileManager.Instance.NewDocument(FrameMode.Launcher, false);
                }
                return true;
            }

            return base.OnRun(args);
        }
    }

    class LauncherContentsDownloadActor : HclLauncherActor
    {
        public override LauncherBodyType GetBodyType()
        {
            return LauncherBodyType.ContentsDownload;
        }

        protected override bool OnIsShowLauncher()
        {
            return true;
        }
    }

    class LauncherViewAllAppsActor : HclLauncherActor
    {
        public override LauncherBodyType GetBodyType()
        {
            return LauncherBodyType.ViewAllApps;
        }

        protected override bool OnIsShowLauncher()
        {
            return true;
        }
    }
}
