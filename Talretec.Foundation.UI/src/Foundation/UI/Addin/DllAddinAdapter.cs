/*
 * Loads add-ins that ship as .NET assemblies and turns their manifest entries into workspace
 * items, dialogs, actors, updaters, strings and images for the frame. The private Assembly
 * property loads the assembly on first use, builds the add-in main object and calls its non-public
 * OnStartup; every later member reaches the assembly through that property. A workspace item or
 * dialog whose source has no file extension comes from a UserControl type hosted in a
 * CustomControlHost. Any other source comes from UX XML embedded in the assembly under the current
 * culture, paired with a matching TalretecWorkspaceItemBase or TalretecDialogBase subclass. After
 * an actor runs, a JSON summary of its command is sent to the add-in, and Dispose calls OnShutdown
 * before releasing what the adapter created.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows;
using System.Xml.XPath;
using System.Windows.Controls;
using System.Diagnostics;
using System.IO;
using Talretec.Frame;
using Talretec.Util;
using Talretec.Frame.UxXml;
using Talretec.Controls;
using Talretec.Controls.Views;
using System.Reflection;
using Talretec.Controls.Widgets;
using System.Linq;
using Talretec.Controls.Manager;
using Talretec.Foundation.Interface;
using Newtonsoft.Json;

namespace Talretec.Foundation.UI.Addin
{
    /// <summary>
    /// 扩展类
    /// </summary>
    internal class DllAddinDialog : Talretec.Controls.Views.Dialog, ITalretecAddonDialog
    {
        /// <summary>
        /// Makes Dispose run its cleanup at most once; a second call returns at once.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Add-in object paired with an XML-built dialog by LoadUxXmlDialog; this dialog owns it
        /// and disposes it.
        /// </summary>
        public TalretecDialogBase DialogBase { get; set; }

        /// <summary>
        /// Adapter of the add-in that made this dialog.
        /// </summary>
        public AddinAdapter AddinAdapter { get; set; }

        /// <summary>
        /// Set only by the user-control constructor; it is attached to the host control in
        /// OnInitDialog and disposed with the dialog.
        /// </summary>
        private UserControl uc { get; set; }

        /// <summary>
        /// Builds the dialog from an embedded UX XML node. IsCacheable is cleared here and in the
        /// other constructor.
        /// </summary>
        public DllAddinDialog(Engine engine, XmlNode dialogNode) : base(engine, dialogNode)
        {
            IsCacheable = false;
        }

        /// <summary>
        /// The user control is only stored here, because the IDC_AddonHost control it goes into is
        /// looked up later, in OnInitDialog.
        /// </summary>
        public DllAddinDialog(Engine engine, UserControl userControl) : base(engine, "common_addon_userhost.xml")
        {
            IsCacheable = false;
            uc = userControl;
        }

        /// <summary>
        /// When disposing is true, DialogBase and the user control are disposed and cleared before
        /// the base dialog; with false, only the base runs. The flag is set last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                if (DialogBase != null)
                {
                    DialogBase.Dispose();
                    DialogBase = null;
                }

                // A UserControl does not have to implement IDisposable, so it is disposed only
                // when it does.
                if (uc != null && uc is IDisposable)
                {
                    (uc as IDisposable).Dispose();
                }
                uc = null;
            }

            base.Dispose(disposing);

            disposed = true;
        }

        /// <summary>
        /// Explicit interface members let add-in code close the dialog and change IsResizable
        /// without the concrete Dialog type.
        /// </summary>
        void ITalretecAddonDialog.Close()
        {
            this.Close();
        }

        bool ITalretecAddonDialog.IsResizable
        {
            get { return this.IsResizable; }
            set { this.IsResizable = value; }
        }

        /// <summary>
        /// Runs after the base has built the layout. If no CustomControlHost named IDC_AddonHost is
        /// found, the user control is left unattached and no error is raised.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            if (uc != null)
            {
                CustomControlHost attachControl = this.Find("IDC_AddonHost", true) as CustomControlHost;
                if (attachControl == null)
                    return;

                attachControl.Attach(uc);
            }
        }

        /// <summary>
        /// Closing also disposes the dialog, which releases DialogBase and the user control.
        /// </summary>
        protected override void OnClosed()
        {
            base.OnClosed();
            this.Dispose();
        }
    }

    internal sealed class DllAddinAdapter : AddinAdapter
    {
        /// <summary>
        /// Resource name that LoadStrings resolves through GetResourceUri.
        /// </summary>
        private const string StringResourceFileName = "strings.xaml";

        private Assembly assembly = null;
        /// <summary>
        /// Lazy loader. A load failure is only logged and leaves the field null, so the next access
        /// tries again. On success, types are scanned; each direct TalretecAddonBase subclass is
        /// tried with an (engine) constructor, then an (engine, adapter) constructor, and the first
        /// non-null instance becomes AddonMain.
        /// </summary>
        private Assembly Assembly
        {
            get
            {
                if (assembly == null)
                {
                    try
                    {
                        assembly = Assembly.LoadFile(Manifest.GetEntryAssemblyPath());
                    }
                    catch (Exception e)
                    {
                        Debug.WriteLine(e.Message);
                    }
                    if (assembly != null)
                    {
                        try
                        {
                            var types = assembly.GetTypes();
                            foreach (Type type in types)
                            {
                                // Only types whose direct base is TalretecAddonBase qualify, so a
                                // deeper subclass is skipped. The first one constructed becomes
                                // AddonMain.
                                if (type.BaseType != typeof(TalretecAddonBase))
                                    continue;

                                TalretecAddonBase addonMainOfAssembly = null;
                                try
                                {
                                    // Any exception from the one-argument constructor, including a
                                    // missing constructor, falls through to the two-argument form
                                    // that also passes this adapter.
                                    addonMainOfAssembly = Activator.CreateInstance(type, new object[] { TalretecFrameEngine }) as TalretecAddonBase;
                                }
                                catch
                                {
                                    try
                                    {
                                        addonMainOfAssembly = Activator.CreateInstance(type, new object[] { TalretecFrameEngine, this }) as TalretecAddonBase;
                                    }
                                    catch (Exception e) 
                                    { 
                                        Debug.WriteLine(e.Message);
                                    }
                                }

                                if (addonMainOfAssembly != null)
                                {
                                    AddonMain = addonMainOfAssembly;
                                    break;
                                }
                            }
                            // Runs once, right after the scan, since the assembly field is then
                            // set. With no AddonMain, InvokeAddinBaseMethod does nothing.
                            InvokeAddinBaseMethod("OnStartup");
                        }
                        catch (Exception e)
                        {
                            // An exception while enumerating or constructing types flags the
                            // add-in as needing an update; the loaded assembly is still kept and
                            // returned.
                            IsUpdateRequired = true;
                            Debug.WriteLine(e.Message);
                        }
                    }
                }
                return assembly;
            }
        }

        private Dictionary<string, TalretecWorkspaceItemBase> workspaceItemBases;
        /// <summary>
        /// Keyed by owner frame id followed by workspace item id, e.g. "main" and "ws1" give
        /// "mainws1". Created on first use; Dispose disposes every value.
        /// </summary>
        private Dictionary<string, TalretecWorkspaceItemBase> WorkspaceItemBases
        {
            get
            {
                if (workspaceItemBases == null)
                {
                    workspaceItemBases = new Dictionary<string, TalretecWorkspaceItemBase>();
                }
                return workspaceItemBases;
            }
        }

        private bool disposed;

        public DllAddinAdapter(FrameEngine engine, AddinManifest manifest) : base(engine, manifest)
        {
            // Subscribed for the adapter's lifetime; Dispose removes the handler.
            engine.ControlEngine.ActorManager.AfterRunActor += new ActorRunEventHandler(ActorManager_AfterRunActor);
        }

        /// <summary>
        /// OnShutdown is called first, while AddonMain is still set. The workspace item objects are
        /// then disposed and references dropped before the base is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                InvokeAddinBaseMethod("OnShutdown");
                if (FrameEngine != null)
                    FrameEngine.ControlEngine.ActorManager.AfterRunActor -= new ActorRunEventHandler(ActorManager_AfterRunActor);

                if (workspaceItemBases != null)
                {
                    foreach (TalretecWorkspaceItemBase workspaceItemBase in workspaceItemBases.Values)
                    {
                        workspaceItemBase.Dispose();
                    }
                    workspaceItemBases = null;
                }

                AddonMain = null;
                assembly = null;
            }

            base.Dispose(disposing);

            disposed = true;
        }

        /// <summary>
        /// Checking the file first returns null without touching the Assembly property when the
        /// entry assembly is absent.
        /// </summary>
        protected override ResourceDictionary LoadStrings()
        {
            if (File.Exists(Manifest.GetEntryAssemblyPath()))
            {
                string s = GetResourceUri(StringResourceFileName);
                return new ResourceDictionary { Source = new Uri(s) };
            }
            return null;
        }

        /// <summary>
        /// The image is taken from the add-in assembly's Resource folder as a pack URI,
        /// culture-neutral or culture-specific per GetResourceUri.
        /// </summary>
        protected override Controls.Image LoadImage(string fileName)
        {
            string s = GetResourceUri(fileName);
            return new Controls.Image(FrameEngine.ControlEngine, s);
        }

        /// <summary>
        /// Matches on the simple type name only, and the type must derive from UserControl and
        /// implement classType (GetInterfaces includes inherited interfaces). It needs a public
        /// parameterless constructor; any exception is logged and gives null.
        /// </summary>
        private UserControl CreateAddinUserControl(string source, Type classType)
        {
            if (string.IsNullOrEmpty(source) || Assembly == null)
                return null;
            try
            {
                Type[] types = Assembly.GetTypes();
                foreach (var type in types)
                {
                    if (type.Name == source && type.IsSubclassOf(typeof(UserControl)))
                    {
                        if (type.GetInterfaces().Any(i => i == classType))
                        {
                            return Activator.CreateInstance(type) as UserControl;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.Message);
            }
            return null;
        }

        private WorkspaceItem LoadUxXmlWorkspaceItem(string ownerFrameId, string id)
        {
            // Both ids are needed because the pair forms the WorkspaceItemBases key.
            if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(ownerFrameId))
                return null;

            var xmlNode = GetEmbededUxXmlDoc(ElementName.WorkspaceItem, id);
            if (xmlNode == null)
                return null;

            // A loaded view that is not a WorkspaceItem gives null and no add-in object is
            // created.
            WorkspaceItem wsItem = FrameEngine.UxXmlLoader.LoadView(xmlNode) as WorkspaceItem;

            if (wsItem != null)
            {
                var types = Assembly.GetTypes();
                foreach (Type type in types)
                {
                    if (type.BaseType != typeof(TalretecWorkspaceItemBase))
                        continue;
                    // Every direct TalretecWorkspaceItemBase subclass is constructed so its Id can
                    // be compared. Only the instance whose Id equals the requested id is kept.
                    var wsItemBase = Activator.CreateInstance(type, new object[] { AddonMain, ownerFrameId, wsItem, TalretecFrameEngine }) as TalretecWorkspaceItemBase;
                    if (wsItemBase != null && wsItemBase.Id == id)
                    {
                        // Adding the same frame and id pair a second time throws from
                        // Dictionary.Add.
                        string wsItemBaseId = ownerFrameId + id;
                        WorkspaceItemBases.Add(wsItemBaseId, wsItemBase);
                        break;
                    }
                }
            }

            return wsItem;
        }

        /// <summary>
        /// A source without an extension, e.g. "MyPanel", names a UserControl type. One with an
        /// extension, e.g. "panel.xml", or an empty source goes to the UX XML path.
        /// </summary>
        protected override WorkspaceItem LoadWorkspaceItem(FrameWindow ownerFrame, string id)
        {
            string targetSource = GetTargetSource(ElementName.WorkspaceItem, id);
            if (!string.IsNullOrEmpty(targetSource) && string.IsNullOrEmpty(System.IO.Path.GetExtension(targetSource)))
            {
                UserControl userControl = CreateAddinUserControl(targetSource, typeof(ITalretecWorkspaceBody));
                if (userControl == null)
                    return null;
                
                // The control is wrapped in a CustomControlHost inside a new WorkspaceItem; it
                // gets the engine and parent workspace only after the item is fully set up.
                var customHost = CustomControlHost.Create(FrameEngine.ControlEngine);
                customHost.Attach(userControl);
                WorkspaceItem item = new WorkspaceItem(FrameEngine.ControlEngine);
                item.Add(customHost);

                // Only images present in the returned map are applied; others keep the item
                // defaults.
                var images = GetWorkspaceImages(id);
                if (images != null && 0 < images.Count)
                {
                    if (images.ContainsKey(AttributeName.Image))
                        item.Image = images[AttributeName.Image];
                    if (images.ContainsKey(AttributeName.SelectedImage))
                        item.SelectedImage = images[AttributeName.SelectedImage];
                }
                // Values other than Show, Hide and Collapse leave TitleVisibility unchanged.
                string vis = GetTargetValue(ElementName.WorkspaceItem, id, AttributeName.TitleVisibility);
                if (!string.IsNullOrEmpty(vis))
                {
                    if (AttributeValue.Show.Equals(vis))
                        item.TitleVisibility = AttrType.Visibility.Show;
                    else if (AttributeValue.Hide.Equals(vis))
                        item.TitleVisibility = AttrType.Visibility.Hide;
                    else if (AttributeValue.Collapse.Equals(vis))
                        item.TitleVisibility = AttrType.Visibility.Collapse;
                }
                
                (userControl as ITalretecWorkspaceBody).FrameEngine = TalretecFrameEngine;
                (userControl as ITalretecWorkspaceBody).ParentWorkspace = item;
                return item;
            }
            return LoadUxXmlWorkspaceItem(ownerFrame.Id, id);
        }

        /// <summary>
        /// The dialog is created before the add-in object so it can be passed to that object's
        /// constructor.
        /// </summary>
        private Controls.Views.Dialog LoadUxXmlDialog(string id)
        {
            var xmlNode = GetEmbededUxXmlDoc(ElementName.Dialog, id);
            if (xmlNode == null)
                return null;

            // AddinAdapter is set only on this XML path.
            DllAddinDialog dlg = new DllAddinDialog(FrameEngine.ControlEngine, xmlNode);
            dlg.AddinAdapter = this;

            var types = Assembly.GetTypes();
            foreach (Type type in types)
            {
                if (type.BaseType != typeof(TalretecDialogBase))
                    continue;
                // Each direct TalretecDialogBase subclass is constructed, and only the one whose
                // Id matches is attached. The dialog is returned even when none matches.
                var dlgBase = Activator.CreateInstance(type, new object[] { AddonMain, dlg, this.TalretecFrameEngine }) as TalretecDialogBase;
                if (dlgBase != null && dlgBase.Id == id)
                {
                    dlg.DialogBase = dlgBase;
                    break;
                }
            }

            return dlg;
        }

        /// <summary>
        /// Same source rule as LoadWorkspaceItem: an extensionless source names a UserControl
        /// implementing ITalretecDialogBody; any other source loads embedded UX XML.
        /// </summary>
        protected override Controls.Views.Dialog LoadDialog(string id)
        {
            string targetSource = GetTargetSource(ElementName.Dialog, id);
            if (!string.IsNullOrEmpty(targetSource) && string.IsNullOrEmpty(System.IO.Path.GetExtension(targetSource)))
            {
                UserControl userControl = CreateAddinUserControl(targetSource, typeof(ITalretecDialogBody));
                if (userControl == null)
                    return null;
                DllAddinDialog dlg = new DllAddinDialog(FrameEngine.ControlEngine, userControl);
                (userControl as ITalretecDialogBody).FrameEngine = TalretecFrameEngine;
                (userControl as ITalretecDialogBody).ParentDialog = dlg;
                return dlg;
            }
            return LoadUxXmlDialog(id);
        }

        /// <summary>
        /// Null or empty command strings become "", so the JSON always has all six keys, e.g.
        /// {"Command":{"Name":"Save","Caption":"","Desc":"","SmallImage":"","LargeImage":"","Tag":"..."}},
        /// with Tag holding RunningSourceType's name.
        /// </summary>
        private void ActorManager_AfterRunActor(object sender, RunEventArgs e)
        {
            if (FrameEngine == null || sender == null || e == null)
                return;

            Dictionary<string, object> dic = new Dictionary<string, object>
            {
                { "Command", new Dictionary<string, object>
                    {
                        { "Name", string.IsNullOrEmpty(e.Command.Name)? "": e.Command.Name },
                        { "Caption", string.IsNullOrEmpty(e.Command.Caption)? "": e.Command.Caption },
                        { "Desc", string.IsNullOrEmpty(e.Command.Desc)? "": e.Command.Desc },
                        { "SmallImage", string.IsNullOrEmpty(e.Command.SmallImage)? "": e.Command.SmallImage },
                        { "LargeImage", string.IsNullOrEmpty(e.Command.LargeImage)? "": e.Command.LargeImage },
                        { "Tag", e.RunningSourceType.ToString() },
                    }
                }
            };
            // The payload is addressed by this add-in's manifest id.
            FrameEngine.SendDataToAddin(Manifest.Id, JsonConvert.SerializeObject(dic));

            return;
        }

        protected override ITalretecAddonActor LoadAddinActor(string nameOrExpression)
        {
            // Base resolution is tried first. Only a null result leads to creating a type from the
            // add-in assembly, and an object that does not implement ITalretecAddonActor gives
            // null.
            ITalretecAddonActor addinActor = base.LoadAddinActor(nameOrExpression);
            if (addinActor == null)
                addinActor = CreateAddinActorFromAssembly(nameOrExpression);

            return addinActor;
        }

        /// <summary>
        /// Same order as LoadAddinActor: base resolution, then the assembly; an object not
        /// implementing ITalretecAddonUpdater gives null.
        /// </summary>
        protected override ITalretecAddonUpdater LoadAddinUpdater(string nameOrExpression)
        {
            ITalretecAddonUpdater addinUpdater = base.LoadAddinUpdater(nameOrExpression);
            if (addinUpdater == null)
                addinUpdater = CreateAddinUpdaterFromAssembly(nameOrExpression);

            return addinUpdater;
        }

        private string GetResourceUri(string resourceName)
        {
            try
            {
                string resourceUri = string.Format("pack://application:,,,/{0};component/Resource/{1}",
                        Assembly.GetName().Name, resourceName);
                if (Application.GetResourceStream(new Uri(resourceUri)) != null)
                    return resourceUri;
                return string.Format("pack://application:,,,/{0};component/Resource/{1}/{2}",
                        Assembly.GetName().Name, FrameEngine.ControlEngine.PathManager.CultureName, resourceName);
            }
            catch (Exception)
            {
                return string.Format("pack://application:,,,/{0};component/Resource/{1}/{2}",
                        Assembly.GetName().Name, FrameEngine.ControlEngine.PathManager.CultureName, resourceName);
            }
        }

        /// <summary>
        /// The file name comes from the manifest source attribute; without one, null is returned.
        /// </summary>
        private XmlNode GetEmbededUxXmlDoc(string nodeName, string id)
        {
            string file = Manifest.GetSourceAttrValue(nodeName, id);
            if (file == null)
                return null;

            string name = string.Format("{0}.Resource.{1}.{2}", 
                Assembly.GetName().Name, FrameEngine.ControlEngine.PathManager.CultureName, file);
            // toolbar_help-ko-KR.xml -> toolbar_help_ko_KR.xml
            name = name.Replace("-", "_"); 
            XmlDocument doc = FrameEngine.UxXmlLoader.GetXmlDocFromAssembly(name, Assembly);
            if (doc == null)
                return null;

            // The manifest id is added to the document before its root is returned, so views built
            // from it carry it.
            AddinManifestLoader.AddAddinIdAttr(doc, doc.DocumentElement, Manifest.Id);
            return doc.DocumentElement;
        }

        /// <summary>
        /// Whatever ReflectionUtil creates is accepted only when it implements ITalretecAddonActor.
        /// </summary>
        private ITalretecAddonActor CreateAddinActorFromAssembly(string name)
        {
            var obj = ReflectionUtil.CreateInstance(Assembly, name);
            if (obj == null)
                return null;

            if (obj is ITalretecAddonActor)
                return obj as ITalretecAddonActor;
            return null;
        }

        private ITalretecAddonUpdater CreateAddinUpdaterFromAssembly(string name)
        {
            var obj = ReflectionUtil.CreateInstance(Assembly, name);
            if (obj == null)
                return null;

            if (obj is ITalretecAddonUpdater)
                return obj as ITalretecAddonUpdater;
            return null;
        }

        /// <summary>
        /// Looks up a non-public instance method declared on TalretecAddonBase by name. Any
        /// exception is swallowed and reported as false.
        /// </summary>
        private bool InvokeAddinBaseMethod(string methodName)
        {
            try
            {
                if (AddonMain != null)
                {
                    var mi = typeof(TalretecAddonBase).GetMethod(methodName,
                        BindingFlags.NonPublic | BindingFlags.Instance);
                    if (mi != null)
                    {
                        // Invoked with no arguments, so a method with parameters throws; that
                        // exception, like an ambiguous name, is swallowed and false is returned.
                        mi.Invoke(AddonMain, null);
                        return true;
                    }
                }
            }
            catch { }

            return false;
        }
    }
}
