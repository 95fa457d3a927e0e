/*
 * Adapts web-based add-ins to the frame. Workspace items and dialogs are web views opened on the
 * manifest's target source. Strings come from the manifest resource for the current culture.
 * Images come from absolute URLs or from files resolved through GetFullPath.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Frame;
using Talretec.Frame.UxXml;
using System;
using System.IO;
using System.Windows;
using System.Windows.Threading;

namespace Talretec.Foundation.UI.Addin
{
    internal sealed class WebAddinAdapter : AddinAdapter
    {
        private bool disposed;

        public WebAddinAdapter(FrameEngine engine, AddinManifest manifest)
            : base(engine, manifest)
        { }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            base.Dispose(disposing);

            disposed = true;
        }

        protected override ResourceDictionary LoadStrings()
        {
            return Manifest.GetResource(FrameEngine.ControlEngine.PathManager.CultureName);
        }

        /// <summary>
        /// For WebInstall add-ins, an absolute URL or a missing local file returns null. For other
        /// types, an absolute URL is used as is; anything else, e.g. "icon.png", is resolved with
        /// GetFullPath.
        /// </summary>
        protected override Controls.Image LoadImage(string fileNameOrUrl)
        {
            Image image = null;
            if (Manifest.Type == AddinType.WebInstall)
            {
                // url
                if (Uri.IsWellFormedUriString(fileNameOrUrl, UriKind.Absolute) // for WebInstall type addin, can't find image file
                    || !File.Exists(GetFullPath(fileNameOrUrl)))
                    return null;
            }

            if (Uri.IsWellFormedUriString(fileNameOrUrl, UriKind.Absolute))
                image = new Image(FrameEngine.ControlEngine, fileNameOrUrl);
            else
                image = new Image(FrameEngine.ControlEngine, GetFullPath(fileNameOrUrl));

            return image;
        }

        /// <summary>
        /// Only a null source gives null; an empty string still creates a WebViewWS.
        /// </summary>
        protected override WorkspaceItem LoadWorkspaceItem(FrameWindow ownerFrame, string id)
        {
            string targetSource = GetTargetSource(ElementName.WorkspaceItem, id);
            if (targetSource == null)
                return null;

            WorkspaceItem item = new WebViewWS(FrameEngine.ControlEngine, targetSource);
            var images = GetWorkspaceImages(id);
            if (images != null && 0 < images.Count)
            {
                if (images.ContainsKey(AttributeName.Image))
                    item.Image = images[AttributeName.Image];
                if (images.ContainsKey(AttributeName.SelectedImage))
                    item.SelectedImage = images[AttributeName.SelectedImage];
            }

            return item;
        }

        /// <summary>
        /// Only a null source gives null; otherwise a WebViewDlg opens the source inside a fixed
        /// dialog layout.
        /// </summary>
        protected override Controls.Views.Dialog LoadDialog(string id)
        {
            string targetSource = GetTargetSource(ElementName.Dialog, id);
            if (targetSource == null)
                return null;

            return new WebViewDlg(FrameEngine.ControlEngine, targetSource, "common_web_dlg.xml");
        }
    }
}
