/*
 * Loads the application's DataSource objects lazily, in two stages like the command table: a base
 * list from the engine's XML loader, then a deferred list loaded either at once or on a background
 * thread after the first frame loads. Every DataSource the dictionary takes gets its RefCount
 * raised by one. Init gives those counts back without disposing; Dispose gives them back and
 * disposes each one. Reads of DataSources always wait for the background thread, so callers see
 * the merged dictionary.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Talretec.Util;
using Talretec.Controls;

namespace Talretec.Frame
{
    /// <summary>
    /// DataSource manager class
    /// </summary>
    public sealed class DataSourceManager : IDisposable
    {
        #region Declaration + Property Part
        /// <summary>
        /// Runs LoadDelayDataSources after the first frame loads; null when the deferred list was
        /// loaded synchronously.
        /// </summary>
        private System.Threading.Thread delayLoadThread = null;

        /// <summary>
        /// Set only at the end of a successful deferred merge, and cleared by Init.
        /// </summary>
        private bool isLoadedDelayDataSources = false;

        /// <summary>
        /// DataSource items
        /// </summary>
        IDictionary<string, DataSource> dataSources = null;
        /// <summary>
        /// Only this class reads the dictionary, through this property or the field directly.
        /// </summary>
        IDictionary<string, DataSource> DataSources
        {
            get
            {
                if (this.dataSources == null)
                    this.InitInternal();

                // Unlike the command table, the join here has no exception for initialisation in
                // progress.
                if (this.delayLoadThread != null && this.delayLoadThread.IsAlive == true)
                {
                    this.delayLoadThread.Join();
                }

                return this.dataSources;
            }
            
        }

        /// <summary>
        /// Dispose flag
        /// </summary>
        private bool disposed = false;

        private FrameEngine FrameEngine { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="engine">Imported engine</param>
        public DataSourceManager(FrameEngine engine)
        {
            // Only the engine is stored; loading waits for the first GetAt.
            this.FrameEngine = engine;
        }
        #endregion

        #region Functions
        /// <summary>
        /// Clean up object
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Clean up object
        /// </summary>
        /// <param name="disposing">Determines whether it will clean up managed code</param>
        private void Dispose(bool disposing)
        {
            // A second Dispose call returns here and does nothing.
            if (this.disposed == true)
                return;

            if (disposing == true)
            {
                // Release managed code
                if (this.delayLoadThread != null && this.delayLoadThread.IsAlive == true)
                {
                    // Waiting first means the background merge cannot add entries while the loop
                    // below walks the dictionary.
                    this.delayLoadThread.Join();
                }

                if (this.dataSources != null)
                {
                    foreach (DataSource dataSource in dataSources.Values)
                    {
                        // Gives back the count taken at load time before disposing the DataSource.
                        dataSource.RefCount--;

                        dataSource.Dispose();
                    }
                    this.dataSources = null;
                }

                if(this.delayLoadThread != null)
                {
                    if (this.delayLoadThread.IsAlive == true)
                    {
                        try { this.delayLoadThread.Abort(); }
                        catch { }
                    }

                    this.delayLoadThread = null;
                }

                // Release unmanaged code
                this.FrameEngine = null;
            }
            this.disposed = true;
        }

        /// <summary>
        /// 내부 리소스를 초기화합니다.
        /// </summary>
        public void Init()
        {
            // Drops the dictionary after releasing each RefCount, but without disposing, unlike
            // Dispose; the next access reloads.
            if (this.delayLoadThread != null && this.delayLoadThread.IsAlive == true)
            {
                // Joining first keeps the delay thread from adding to the dictionary while it is
                // released.
                this.delayLoadThread.Join();
            }

            if (this.dataSources != null)
            {
                foreach (DataSource dataSource in this.dataSources.Values)
                {
                    // Each count taken at load is given back; a later load raises it again.
                    dataSource.RefCount--;
                }
                this.dataSources = null;
            }

            // Cleared so the next InitInternal or GetAt miss repeats the deferred merge.
            this.isLoadedDelayDataSources = false;
        }

        /// <summary>
        /// Always reloads the base list, even if the deferred merge has already run.
        /// </summary>
        public void InitInternal()
        {
            this.LoadDataSources();

            // 메인 윈도우에서는 즉시 로딩들어감.
            if ((Application.Current != null && Application.Current.MainWindow is Controls.Native.FrameWindowImpl) || this.FrameEngine.ControlEngine.ActiveXMode == true)
            {
                // Main window or ActiveX mode: the deferred list is merged at once on the calling
                // thread.
                this.LoadDelayDataSources();
            }
            else
            {
                // The handler unsubscribes itself after the first event.
                this.FrameEngine.FrameManager.FirstFrameLoaded += new EventHandler(FrameManager_FirstFrameLoaded);
            }
        }


        /// <summary>
        /// DataSource item을 get합니다.
        /// </summary>
        /// <param name="id">DataSource item의 ID</param>
        public DataSource GetAt(string id)
        {
            // A null or empty id returns null without reading DataSources, so no load is
            // triggered.
            if(string.IsNullOrEmpty(id) == true)
                return null;

            DataSource dataSource = null;
            if (this.DataSources.TryGetValue(id, out dataSource) == true)
                return dataSource;

            // On a miss before the deferred merge, the deferred list is loaded on this thread and
            // the lookup retried once.
            if (this.isLoadedDelayDataSources == false)
            {
                this.LoadDelayDataSources();
                if (this.DataSources.TryGetValue(id, out dataSource) == true)
                    return dataSource;
            }

            return null;
        }
        #endregion

        private void LoadDataSources()
        {
            this.dataSources = this.FrameEngine.UxXmlLoader.LoadDataSources();
            // The loader's dictionary becomes the manager's own, and each entry's count rises by
            // one.
            if (this.dataSources != null)
            {
                foreach (Talretec.Controls.DataSource ds in this.dataSources.Values)
                {
                    ds.RefCount += 1;
                }
            }


            return;
        }

        private void LoadDelayDataSources()
        {
            IDictionary<string, Controls.DataSource> dataSources = this.FrameEngine.UxXmlLoader.LoadDelayDataSources();
            // A null result leaves the flag false, so a later GetAt miss tries again.
            if (dataSources == null)
                return;

            foreach (KeyValuePair<string, Controls.DataSource> item in dataSources)
            {
                //  default 값들 복사 일별 dataSource는 중복이니까 내용을 무시한다.
                if (this.dataSources.ContainsKey(item.Key) == false)
                {
                    // Only newly added entries get a count, so a skipped duplicate is never
                    // counted.
                    item.Value.RefCount += 1;
                    this.dataSources.Add(item.Key, item.Value);
                }
            }

            ProfileUtil.Current(dataSources.Count.ToString() + "개의 DataSource가 지연 목록으로부터 로드됨");

            // Set last, so a reader after the join or synchronous call sees the merge as done.
            this.isLoadedDelayDataSources = true;
        }

        private void FrameManager_FirstFrameLoaded(object sender, EventArgs e)
        {
            if (this.isLoadedDelayDataSources == false)
            {
                // Started only when no synchronous GetAt miss has merged the deferred list yet.
                this.delayLoadThread = new System.Threading.Thread(this.LoadDelayDataSources);
                this.delayLoadThread.IsBackground = true;
                this.delayLoadThread.Start();
            }
            // Removing with a new delegate works because delegates with the same target and method
            // compare equal.
            this.FrameEngine.FrameManager.FirstFrameLoaded -= new EventHandler(FrameManager_FirstFrameLoaded);
        }
    }
}
