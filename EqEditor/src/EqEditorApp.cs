/*
 * Keeps one editor application object that ties together the frame engine, the native equation
 * proxy, the dialog frame and the caller's equation data set. InitInstance must run first. It
 * builds the engine, stores the data set, and creates the proxy and the frame. Unless bit 16 of
 * appMode is set, it also feeds command icon files and macro items to the proxy, and it ends by
 * handing the data set to the proxy's own InitInstance. Show then runs the frame modally.
 * ExitInstance pushes the edited data back into the set, tears down the engine, proxy and frame,
 * and clears the instance so the next Instance access builds a fresh one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using EqAppModule;
using BrineVo;

namespace EqEditor
{
    sealed class EqEditorApp
    {
        #region Constructors

        public EqEditorApp()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Created lazily on first access, without locking, so the code assumes a single thread;
        /// ExitInstance sets it back to null.
        /// </summary>
        public static EqEditorApp Instance
        {
            get
            {
                if (s_Instance == null)
                    s_Instance = new EqEditorApp();
                return s_Instance;
            }
        }

        public Talretec.Frame.FrameEngine Engine { get; private set; }

        public EqAppProxy AppProxy { get; private set; }

        public EqEditorFrame Frame { get; private set; }

        public CEqDataSet EqSet { get; private set; }

        /// <summary>
        /// Goes through Engine, so it works only between InitInstance and ExitInstance; the cast
        /// returns the EqRecentManager that EqEditorFrameEngine's constructor installs.
        /// </summary>
        public EqRecentManager RecentManager
        {
            get { return EqEditorApp.Instance.Engine.ControlEngine.RecentManager as EqRecentManager; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// For each listed resource name, resolves a full path through the image manager and
        /// rebuilds it with a .png extension. The pair is registered with the proxy only when that
        /// file exists, so a missing image is skipped without error.
        /// </summary>
        void SetCommandIconImagesForSDS()
        {
            var imageManager = EqEditorApp.Instance.Engine.ControlEngine.ImageManager;
            List<string> fileNameList = new List<string>();

            fileNameList.Add("eq_arithsymbollist.png");
            fileNameList.Add("eq_arrowsymbollist.png");
            fileNameList.Add("eq_decoratorlist.png");
            fileNameList.Add("eq_etcsymbollist.png");
            fileNameList.Add("eq_greeklowerlist.png");
            fileNameList.Add("eq_greeksymbollist.png");
            fileNameList.Add("eq_greekupperlist.png");
            fileNameList.Add("eq_integrallist.png");
            fileNameList.Add("eq_limlist.png");
            fileNameList.Add("eq_matrixlist.png");
            fileNameList.Add("eq_parenlist.png");
            fileNameList.Add("eq_rellist.png");
            fileNameList.Add("eq_setsymbollist.png");
            fileNameList.Add("eq_subsuplist.png");
            fileNameList.Add("eq_sumlist.png");

            fileNameList.Add("sm_eqover.png");
            fileNameList.Add("sm_eqsqrt.png");
            fileNameList.Add("sm_eqsum.png");
            fileNameList.Add("sm_eqlongdiv.png");
            fileNameList.Add("sm_eqladder.png");
            fileNameList.Add("sm_eqsladder.png");
            fileNameList.Add("sm_eqrel.png");
            fileNameList.Add("sm_eqparen.png");
            fileNameList.Add("sm_eqcases.png");
            fileNameList.Add("sm_eqpiles.png");
            fileNameList.Add("sm_eqmatrix.png");
            fileNameList.Add("sm_eqamp.png");
            fileNameList.Add("sm_eqenter.png");
            fileNameList.Add("sm_eqgoleft.png");
            fileNameList.Add("sm_eqgoright.png");
            fileNameList.Add("sm_eqmacro.png");

            for (var i = 0; i < fileNameList.Count; ++i)
            {
                var resourcePath = fileNameList.ElementAt(i);
                var imagePath = imageManager.GetFullPath(resourcePath);

                // Rebuilding from directory and base name replaces whatever extension GetFullPath
                // returned with ".png"; the proxy gets the short resource name as its key and this
                // path as the file.
                var resourceName = "";
                resourceName += Path.GetDirectoryName(imagePath);
                resourceName += Path.DirectorySeparatorChar;
                resourceName += Path.GetFileNameWithoutExtension(imagePath);
                resourceName += ".png";

                if (File.Exists(resourceName))
                    AppProxy.AddCommandIconImage(resourcePath, resourceName);
            }
        }

        /// <summary>
        /// Clears the proxy's macro items, then re-adds every macro from the manager by index in
        /// manager order, so the proxy mirrors the current list.
        /// </summary>
        public void UpdateMacroItemsForSDS()
        {
            AppProxy.ResetMacroItems();
            for (int i = 0; i < EqMacro.EqMacroManager.Instance.GetCount(); ++i)
            {
                var macroItem = EqMacro.EqMacroManager.Instance.GetItemAt(i);
                AppProxy.AddMacroItem(macroItem.Name, macroItem.Script);
            }
        }

        public bool InitInstance(CEqDataSet managedSet, IntPtr ownerHandle, int appMode)
        {
            // The engine must exist before the frame, because EqEditorFrame's constructor creates
            // its window through Engine.FrameManager.
            Engine = new EqEditorFrameEngine();
            Engine.Init("bravomex", "130", "EqEditor");

            EqMacro.EqMacroManager.Instance.IsDirty = true;

            EqSet = managedSet;

            AppProxy = new EqAppProxy();

            // Created after AppProxy, because the frame's load and close handlers call AppProxy
            // through the singleton.
            Frame = new EqEditorFrame(ownerHandle, appMode);

            // When bit 16 of appMode is set, icons and macros are skipped; the frame tests the
            // same bit to choose which floating toolbar to look up.
            if (!Convert.ToBoolean(appMode & 16))
            {
                SetCommandIconImagesForSDS();

                // The macro list is loaded only if the manager has not already loaded it, so
                // repeated sessions reuse it.
                if (!EqMacro.EqMacroManager.Instance.IsInitMacroList())
                    EqMacro.EqMacroManager.Instance.InitMacroList();

                UpdateMacroItemsForSDS();
            }

            return AppProxy.InitInstance(EqSet);
        }

        /// <summary>
        /// Order matters here. UpdateEqDataSet calls AppProxy, so it must run before the proxy is
        /// exited and disposed, and the frame is disposed last.
        /// </summary>
        public void ExitInstance()
        {
            EqMacro.EqMacroManager.Instance.IsDirty = true;

            UpdateEqDataSet();

            Engine.Exit();
            Engine = null;

            AppProxy.ExitInstance();

            AppProxy.Dispose();
            AppProxy = null;

            Frame.Dispose();
            Frame = null;

            // Clearing the static field lets a later Instance access start a new application
            // object.
            s_Instance = null;
        }

        public void Show()
        {
            // Blocks until the frame window closes.
            Frame.ShowDialog();
        }

        /// <summary>
        /// Lets the proxy write its current equation state into EqSet.
        /// </summary>
        public void UpdateEqDataSet()
        {
            AppProxy.OnUpdateSet(EqSet);
        }

        #endregion

        #region Fields

        static EqEditorApp s_Instance = null;
        #endregion
    }
    
}
