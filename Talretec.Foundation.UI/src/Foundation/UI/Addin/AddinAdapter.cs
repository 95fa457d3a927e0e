/*
 * Serves an add-in's strings, images, workspace items, context menus, dialogs, commands, actors
 * and updaters to the host. Each one is created on first request through abstract or virtual Load
 * methods that a subclass supplies, and most are then cached in dictionaries that are themselves
 * created on first access. Exceptions thrown by the loaders are swallowed, so a failed load
 * reaches callers as null rather than as an exception. Lookups that need configuration read the
 * manifest: its Id, Name, Desc and icons supply defaults, and its FrameOverrides XML is queried by
 * element name and id for attribute values such as sources and images. Dispose disposes the cached
 * commands, actors, updaters, images, workspace items and context menus, and drops the engine
 * references.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Frame;
using Talretec.Frame.UxXml;
using Talretec.Foundation.Interface;

namespace Talretec.Foundation.UI.Addin
{
    /// <summary>
    /// 애드인 관리 클래스.
    /// </summary>    
    public abstract class AddinAdapter : IAddonAdapter, IDisposable
    {
        /// <summary>
        /// Prefix of the keys that GetAddinCommand generates; each key is this prefix followed by a
        /// newly generated GUID string.
        /// </summary>
        public static readonly string AddinDummyCommandPrefix = "AddinDummyCommand";
        /// <summary>
        /// Built on first access of TalretecFrameEngine by wrapping FrameEngine and this adapter,
        /// then reused until Dispose disposes and clears it.
        /// </summary>
        private TalretecFrameEngine talretecFrameEngine;

        /// <summary>
        /// Commands created by GetAddinCommand, keyed by their generated name. Like the other cache
        /// fields it is only read through its property, which creates the dictionary on demand.
        /// </summary>
        Dictionary<string, Command> addinCommands;

        /// <summary>
        /// Actors and updaters are cached by the exact attribute string that produced them. Only
        /// non-null loads are stored, so a name that failed to load is tried again on every
        /// request.
        /// </summary>
        Dictionary<string, ITalretecAddonActor> addinActors;
        Dictionary<string, ITalretecAddonUpdater> addinUpdaters;

        /// <summary>
        /// 문자열테이블 리소스
        /// </summary>
        ResourceDictionary stringDic;

        /// <summary>
        /// 이미지 리소스
        /// </summary>
        Dictionary<string, Image> images;

        /// <summary>
        /// Interprets the brace-delimited expressions carried by actors that LoadAddinActor builds.
        /// </summary>
        UxXmlCommandInterpreter uxXmlCommandInterpreter;

        /// <summary>
        /// Keyed by manifest id, owner frame id and item id together, so the same item id gives a
        /// separate instance for each owner frame.
        /// </summary>
        Dictionary<string, WorkspaceItem> workspaceItems;

        /// <summary>
        /// Context menus keyed by menu id, built from manifest XML by GetContextMenu and disposed
        /// in Dispose.
        /// </summary>
        Dictionary<string, ContextMenu> contextMenus;
        
        /// <summary>
        /// Gets the addon main associated with this addin.
        /// </summary>
        public TalretecAddonBase AddonMain { get; protected set; }

        /// <summary>
        /// Gets or sets the FrameEngine instance used by the add-in.
        /// </summary>
        /// <value>This FrameEngine instance is used by the add-in to access the environment of the host process.</value>
        protected FrameEngine FrameEngine { get; set; }

        /// <summary>
        /// Created once and reused. After Dispose clears it, a later access would build a new
        /// wrapper around whatever FrameEngine then holds.
        /// </summary>
        internal TalretecFrameEngine TalretecFrameEngine
        {
            get
            {
                if (talretecFrameEngine == null)
                {
                    talretecFrameEngine = new TalretecFrameEngine(FrameEngine, this);
                }
                return talretecFrameEngine;
            }
        }

        /// <summary>
        /// The commands used by the add-in.
        /// </summary>
        private Dictionary<string, Command> AddinCommands
        {
            get
            {
                if (addinCommands == null)
                {
                    addinCommands = new Dictionary<string, Command>();
                }
                return addinCommands;
            }
        }

        /// <summary>
        /// 플러그인의 액터 모음.
        /// </summary>
        protected Dictionary<string, ITalretecAddonActor> AddinActors
        {
            get
            {
                if (addinActors == null)
                {
                    addinActors = new Dictionary<string, ITalretecAddonActor>();
                }
                return addinActors;
            }
        }

        /// <summary>
        /// 플러그인의 상태 변경자 모음.
        /// </summary>
        protected Dictionary<string, ITalretecAddonUpdater> AddinUpdaters
        {
            get
            {
                if (addinUpdaters == null)
                {
                    addinUpdaters = new Dictionary<string, ITalretecAddonUpdater>();
                }
                return addinUpdaters;
            }
        }

        /// <summary>
        /// Gets the collection of images used by the add-in.
        /// </summary>
        protected Dictionary<string, Controls.Image> Images
        {
            get
            {
                if (images == null)
                {
                    images = new Dictionary<string, Controls.Image>();
                }
                return images;
            }
        }

        /// <summary>
        /// Gets the collection of strings used by the add-in.
        /// </summary>
        /// <value>A ResourceDictionary instance that represents the collection of strings used by the add-in.</value>
        protected ResourceDictionary StringDic
        {
            // The empty dictionary is assigned before LoadStrings runs. If LoadStrings throws,
            // that empty dictionary stays and GetString finds no entries. If LoadStrings returns
            // null, the field stays null and the next access tries the load again.
            get
            {
                if (stringDic is null)
                {
                    stringDic = new ResourceDictionary();
                    try
                    {
                        stringDic = LoadStrings();
                    }
                    catch (Exception)
                    {
                    }
                }
                return stringDic;
            }
        }

        protected UxXmlCommandInterpreter UxXmlCommandInterpreter
        {
            get
            {
                if (uxXmlCommandInterpreter == null)
                {
                    uxXmlCommandInterpreter = new UxXmlCommandInterpreter();
                }
                return uxXmlCommandInterpreter;
            }
        }

        /// <summary>
        /// Represents WorkspaceItems used by the add-in.
        /// </summary>        
        protected Dictionary<string, WorkspaceItem> WorkspaceItems
        {
            get
            {
                if (workspaceItems == null)
                {
                    workspaceItems = new Dictionary<string, WorkspaceItem>();
                }
                return workspaceItems;
            }
        }

        protected Dictionary<string, ContextMenu> ContextMenus
        {
            get
            {
                if (contextMenus == null)
                {
                    contextMenus = new Dictionary<string, ContextMenu>();
                }
                return contextMenus;
            }
        }

        public AddinManifest Manifest { get; private set; }

        /// <summary>
        /// Starts false in the constructor; only this class or a subclass can change it.
        /// </summary>
        public bool IsUpdateRequired { get; protected set; }

        /// <summary>
        /// AddinAdapter 인스턴스를 초기화합니다.
        /// </summary>
        public AddinAdapter(FrameEngine engine, AddinManifest manifest)
        {
            // Only stores references; nothing is loaded until a getter first asks for it.
            FrameEngine = engine;
            Manifest = manifest;
            IsUpdateRequired = false;
        }

        #region IDisposable 멤버

        private bool disposed = false;

        /// <summary>
        /// Dispose인터페이스 구현메서드
        /// </summary>
        public void Dispose()
        {
            // Routes through the virtual overload with disposing true, so subclasses that override
            // Dispose(bool) release their own resources on the same path.
            Dispose(true);
        }
        
        /// <summary>
        /// Dispose구현 메서드
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls do nothing.
            if (disposed)
            {
                return;
            }

            // Cached objects are released only when disposing is true, but the disposed flag is
            // set either way.
            if (disposing == true)
            {
                if (addinCommands != null)
                {
                    foreach (Command command in addinCommands.Values)
                    {
                        command.Dispose();
                    }
                    addinCommands = null;
                }
                if (addinActors != null)
                {
                    foreach (ITalretecAddonActor actor in addinActors.Values)
                    {
                        actor.Dispose();
                    }
                    addinActors = null;
                }
                if (addinUpdaters != null)
                {
                    foreach (ITalretecAddonUpdater updater in addinUpdaters.Values)
                    {
                        updater.Dispose();
                    }
                    addinUpdaters = null;
                }
                // The string table is only dropped, not disposed.
                stringDic = null;
                if (images != null)
                {
                    foreach (Image image in images.Values)
                    {
                        image.Dispose();
                    }
                    // Unlike the other caches, the image dictionary is emptied rather than set to
                    // null.
                    images.Clear();
                }
                if (workspaceItems != null)
                {
                    foreach (WorkspaceItem item in workspaceItems.Values)
                    {
                        item.Dispose();
                    }
                    workspaceItems = null;
                }
                if (contextMenus != null)
                {
                    foreach (ContextMenu item in contextMenus.Values)
                    {
                        item.Dispose();
                    }
                    contextMenus = null;
                }
                if (talretecFrameEngine != null)
                {
                    talretecFrameEngine.Dispose();
                    talretecFrameEngine = null;
                }
                if (uxXmlCommandInterpreter != null)
                {
                    uxXmlCommandInterpreter.Dispose();
                    uxXmlCommandInterpreter = null;
                }

                // After this, members that read FrameEngine, such as GetContextMenu, GetFullPath
                // and brace-expression actors, can no longer reach the engine.
                FrameEngine = null;
            }

            disposed = true;
        }
        #endregion

        /// <summary>
        /// Subclass hooks called by the getters below. Their exceptions are caught there and
        /// treated as a missing result.
        /// </summary>
        protected abstract ResourceDictionary LoadStrings();

        protected abstract Controls.Image LoadImage(string fileNameOrUrl);

        protected abstract WorkspaceItem LoadWorkspaceItem(FrameWindow ownerFrame, string id);

        protected abstract Controls.Views.Dialog LoadDialog(string id);

        /// <summary>
        /// The explicit interface members forward to the public methods, so callers going through
        /// IAddonAdapter share the same caches.
        /// </summary>
        ITalretecImage IAddonAdapter.GetImage(string fileName)
        {
            return GetImage(fileName);
        }

        string IAddonAdapter.GetString(string id)
        {
            return GetString(id);
        }

        /// <summary>
        /// Returns null for a null or empty id, or when the string table is null. Otherwise the
        /// entry is cast with as, so a missing key or a non-string entry also yields null.
        /// </summary>
        public string GetString(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }
            if (StringDic is null)
            {
                return null;
            }
            return StringDic[id] as string;
        }

        public Controls.Image GetImage(string fileName)
        {
            Controls.Image image = null;
                        
            // A cache hit returns the shared instance and leaves RefCount unchanged.
            if (Images.TryGetValue(fileName, out image))
            {
                    
                return image;
            }
            try
            {
                image = LoadImage(fileName);
            }
            catch (Exception)
            {
            }
            // An image is cached and returned only when LoadImage produced one that has a Source.
            // Otherwise null is returned and nothing is stored, so the next call tries to load it
            // again.
            if (image != null && image.Source != null)
            {
                Images.Add(fileName, image);
                // RefCount is raised once, at the moment the image enters the cache.
                image.RefCount++;                
                return image;
            }
            return null;
        }

        public WorkspaceItem GetWorkspaceItem(FrameWindow ownerFrame, string id)
        {
            // The ids are joined without a separator; for example, manifest id A, frame id F and
            // item id X give the key AFX.
            string guidKey = Manifest.Id + ownerFrame.Id + id;
            WorkspaceItem workspaceItem = null;
            if (WorkspaceItems.TryGetValue(guidKey, out workspaceItem) == false)
            {
                try
                {
                    workspaceItem = LoadWorkspaceItem(ownerFrame, id);
                }
                catch (Exception)
                {
                }

                if (workspaceItem != null)
                {
                    WorkspaceItems.Add(guidKey, workspaceItem);
                }
            }

            // Defaults are filled on every call, cached items included, but only for properties
            // that are still null. Id falls back to the requested id, Caption to the manifest
            // name, and Image to the manifest icon whose size key is 16.
            if (workspaceItem != null)
            {
                // 방어 코드
                if (workspaceItem.Id == null)
                {
                    workspaceItem.Id = id;
                }
                if (workspaceItem.Caption == null)
                {
                    workspaceItem.Caption = Manifest.Name;
                }
                if (workspaceItem.Image == null)
                {
                    workspaceItem.Image = Manifest.GetIcon("16");
                }
            }
            return workspaceItem;
        }

        /// <summary>
        /// 라이브러리에 정의된 메뉴를 반환합니다.
        /// </summary>
        public ContextMenu GetContextMenu(string id)
        {
            ContextMenu contextMenu = null;
            if (ContextMenus.TryGetValue(id, out contextMenu) == false)
            {
                // Only menus the manifest defines are built. The node goes to the frame engine's
                // UxXml loader, and the result is kept only if it is a ContextMenu; otherwise null
                // is returned and the lookup repeats on the next call.
                XmlNode node = Manifest.GetContextMenuNode(id);
                if (node != null)
                {
                    contextMenu = FrameEngine.UxXmlLoader.LoadView(node, ContainerType.None) as ContextMenu;
                    if (contextMenu != null)
                    {
                        // The menu is marked managed before it is cached; this adapter disposes it
                        // in Dispose.
                        contextMenu.IsManaged = true;
                        ContextMenus.Add(id, contextMenu);
                    }
                }
            }
            return contextMenu;
        }

        /// <summary>
        /// Dialog를 반환합니다.
        /// </summary>
        /// <param name="id">Dialog id</param>
        public Controls.Views.Dialog GetDialog(string id)
        {
            // Dialogs are not cached: each call asks LoadDialog again and then applies the same Id
            // and Caption fallbacks as GetWorkspaceItem, without the image default.
            Controls.Views.Dialog dialog = null;
            try
            {
                dialog = LoadDialog(id);
            }
            catch (Exception)
            {
            }
            if (dialog != null)
            {
                // 방어 코드
                if (dialog.Id == null)
                {
                    dialog.Id = id;
                }
                if (dialog.Caption == null)
                {
                    dialog.Caption = Manifest.Name;
                }
            }
            return dialog;
        }

        public Command GetAddinCommand(string actorAttrValue, string updaterAttrValue = null)
        {
            // Because the key embeds a new GUID, each call creates and registers a distinct
            // command. Its Caption and Desc come from the manifest, and its Actor and Updater hold
            // the given attribute strings unchanged. Dispose later disposes all of them.
            string strAddinCommand = string.Format("{0}{1}", AddinDummyCommandPrefix, Guid.NewGuid().ToString());
            Command addinCommand = null;
            if (AddinCommands.TryGetValue(strAddinCommand, out addinCommand) == false)
            {
                addinCommand = Command.Create(strAddinCommand);
                addinCommand.Caption = Manifest.Name;
                addinCommand.Desc = Manifest.Desc;
                addinCommand.Actor = actorAttrValue;
                addinCommand.Updater = updaterAttrValue;

                AddinCommands.Add(strAddinCommand, addinCommand);
            }
            return addinCommand;
        }

        public ITalretecAddonActor GetAddinActor(string actorAttrValue)
        {
            ITalretecAddonActor addinActor = null;
            // A null result from LoadAddinActor, whether from no match or from a caught exception,
            // is not stored.
            if (AddinActors.TryGetValue(actorAttrValue, out addinActor) == false)
            {
                try
                {
                    addinActor = LoadAddinActor(actorAttrValue);
                }
                catch (Exception)
                {
                }
                if (addinActor != null)
                {

                    AddinActors.Add(actorAttrValue, addinActor);
                }
            }

            return addinActor;
        }

        public ITalretecAddonUpdater GetAddinUpdater(string updaterAttrValue)
        {
            ITalretecAddonUpdater addinUpdater = null;
            // The base LoadAddinUpdater returns null, so without an override nothing is cached and
            // this method returns null.
            if (AddinUpdaters.TryGetValue(updaterAttrValue, out addinUpdater) == false)
            {
                try
                {
                    addinUpdater = LoadAddinUpdater(updaterAttrValue);
                }
                catch (Exception)
                {
                }
                if (addinUpdater != null)
                {
                    AddinUpdaters.Add(updaterAttrValue, addinUpdater);
                }
            }

            return addinUpdater;
        }

        /// <summary>
        /// Handles values wrapped in braces, such as {expr}. The actor is created now, but the
        /// whole string, braces included, is interpreted only when the actor's OnRun fires, and the
        /// result goes into the event's EventData. Other values return null unless a subclass
        /// overrides this method.
        /// </summary>
        protected virtual ITalretecAddonActor LoadAddinActor(string nameOrExpression)
        {
            if (nameOrExpression.StartsWith("{") && nameOrExpression.EndsWith("}"))
            {
                UxXmlCommandActor actor = new UxXmlCommandActor();
                actor.OnRun += (s,e)=> { e.EventData = UxXmlCommandInterpreter.Interpret(FrameEngine, this, nameOrExpression); };
                return actor;
            }
            return null;
        }

        protected virtual ITalretecAddonUpdater LoadAddinUpdater(string nameOrExpression)
        {
            return null;
        }

        public string GetFullPath(string fileName)
        {
            // Joins the add-in root directory, the manifest's directory name and the file name
            // with backslashes. For example, root R, directory D and file a.png give R\D\a.png.
            return string.Format(@"{0}\{1}\{2}", FrameEngine.ControlEngine.PathManager.AddinRootDir, Manifest.DirName, fileName);
        }

        protected string GetTargetSource(string nodeName, string id)
        {
            // Reads the Source attribute of the override element that has the given element name
            // and id.
            string source = GetTargetValue(nodeName, id, AttributeName.Source);
            // The source is kept as is when it is an absolute URI and the add-in is not
            // WebInstall, or when it has no extension, which is also the case for null or empty.
            // For example, main stays main, while view.xaml becomes R\D\view.xaml through
            // GetFullPath.
            if ((Manifest.Type != AddinType.WebInstall && Uri.IsWellFormedUriString(source, UriKind.Absolute)) ||
                string.IsNullOrEmpty(Path.GetExtension(source)))
            {
                return source;
            }
            return GetFullPath(source);
        }

        /// <summary>
        /// Collects the Image and SelectedImage attributes of the WorkspaceItem override with this
        /// id, keyed by those attribute names. Returns null when neither resolves to an image, so
        /// callers never receive an empty dictionary.
        /// </summary>
        protected Dictionary<string, Controls.Image> GetWorkspaceImages(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }

            Dictionary<string, Controls.Image> imgDic = new Dictionary<string, Controls.Image>();

            Controls.Image img1 = GetWorkspaceImage(id, AttributeName.Image);
            if (img1 != null)
            {
                imgDic.Add(AttributeName.Image, img1);
            }

            Controls.Image img2 = GetWorkspaceImage(id, AttributeName.SelectedImage);
            if (img2 != null)
            {
                imgDic.Add(AttributeName.SelectedImage, img2);
            }

            if (imgDic.Count > 0)
            {
                return imgDic;
            }
            return null;
        }

        /// <summary>
        /// The attribute value is treated as an image file name and passed to GetImage, so it
        /// shares the adapter's image cache and its load rules.
        /// </summary>
        private Controls.Image GetWorkspaceImage(string id, string attrName)
        {
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }
            string value = GetTargetValue(ElementName.WorkspaceItem, id, attrName);
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            return GetImage(value);
        }

        protected string GetTargetValue(string nodeName, string id, string attr)
        {
            // Any empty argument, or a manifest without FrameOverrides, yields null.
            if (string.IsNullOrEmpty(nodeName) || string.IsNullOrEmpty(id) || string.IsNullOrEmpty(attr))
            {
                return null;
            }

            if (Manifest.FrameOverrides == null)
            {
                return null;
            }

            // Builds an XPath of the form //name[@idAttr='id'] with the id inserted verbatim
            // between single quotes. The leading // searches the whole document that holds
            // FrameOverrides, and the first match in document order is used.
            string xpath = string.Format("//{0}[@{1}='{2}']", nodeName, AttributeName.Id, id);
            XmlNode node = Manifest.FrameOverrides.SelectSingleNode(xpath);
            // Returns null when no element matches or when the match lacks the requested
            // attribute.
            if (node != null && node.Attributes[attr] != null)
            {
                return node.Attributes[attr].Value;
            }
            return null;
        }
    }
}
