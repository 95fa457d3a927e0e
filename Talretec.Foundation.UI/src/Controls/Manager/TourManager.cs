/*
 * Shows a series of guide popups, one per TourData entry in the order they were added, the first
 * time the application's tour runs. RegisterPopup builds the single shared TourPopup and two
 * entries, and SetPlacementTarget must then attach a target element to each entry, since an entry
 * without one is never shown. StartPopup shows the entry at dataIndex when the tour is enabled and
 * not yet marked as shown, and each close of the popup advances dataIndex and shows the next
 * entry. The shown state is cached in isFirstTime and stored through the RecentManager per
 * application name.
 */
using Talretec.Controls.Widgets;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Text and command for one tour step; PlacementTarget stays null until SetPlacementTarget
    /// matches this Id.
    /// </summary>
    public class TourData
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Desc { get; set; }
        public string ButtonCaption { get; set; }
        public string ButtonCommand { get; set; }
        public FrameworkElement PlacementTarget { get; set; }

        public TourData(string id, string title, string desc, string buttonCaption = null, string buttonCommand = null)
        {
            this.Id = id;
            this.Title = title;
            this.Desc = desc;
            this.ButtonCaption = buttonCaption;
            this.ButtonCommand = buttonCommand;
        }
    }

    public class TourManager : IDisposable
    {
        private TourPopup tourPopup;
        private List<TourData> tourDatas;

        /// <summary>
        /// Starts at 0 and only ever increases, and nothing resets it, so the steps run at most
        /// once per manager instance.
        /// </summary>
        private int dataIndex;

        public Engine Engine { get; set; }
        public virtual bool IsEnabled
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Null means not yet read from the RecentManager.
        /// </summary>
        public bool? isFirstTime = null;
        public virtual bool IsFirstTime
        {
            get
            {
                // The first read asks the RecentManager whether the tour was shown for this
                // application name and inverts the answer. The setter stores the inverse too, so
                // setting false records the tour as shown.
                if (!isFirstTime.HasValue)
                    isFirstTime = !this.Engine.RecentManager.GetTourIsShow(this.Engine.PathManager.AppName);

                return isFirstTime.Value;
            }
            set
            {
                isFirstTime = value;

                this.Engine.RecentManager.AddTourIsShow(this.Engine.PathManager.AppName, !value);
            }
        }

        private Boolean disposed;

        public TourManager(Engine engine)
        {
            this.Engine = engine;
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                UnregisterEvent();

                if (tourPopup != null)
                {
                    // The Closed handler is removed before the popup is disposed, so no further
                    // steps are chained from it.
                    tourPopup.GetImpl().Closed -= TourPopup_Closed;
                    tourPopup.Dispose();
                    tourPopup = null;
                }

                if (tourDatas != null)
                {
                    tourDatas.Clear();
                }

                this.Engine = null;
            }

            this.disposed = true;
        }

        private void UnregisterEvent()
        {
        }

        private void TourPopup_Closed(object sender, EventArgs e)
        {
            // Each close moves on to the next step; closing the last one leaves dataIndex equal to
            // the entry count.
            SetNextPopup();
        }

        public void Init()
        {
            RegisterPopup();
        }

        /// <summary>
        /// The order of the AddTourData calls sets the tour order: the assistant step comes first,
        /// then the draft step.
        /// </summary>
        public virtual void RegisterPopup()
        {
            tourPopup = new TourPopup(Engine);
            tourPopup.GetImpl().Closed += TourPopup_Closed;

            var aiTourData = new TourData("IDC_MenuBarAiTour",
                Engine.StringManager.GetString("IDS_AssistantMeet_Title"),
                Engine.StringManager.GetString("IDS_AssistantMeet_Desc"),
                Engine.StringManager.GetString("IDS_AssistantTryNow"),
                Engine.OfficeAIManager.AIAssistantWSCommandName);
            AddTourData(aiTourData);

            var draftTourData = new TourData("IDC_DraftAiTour",
                Engine.StringManager.GetString("IDS_AssistantDraft_Title"),
                Engine.StringManager.GetString("IDS_AssistantDraft_Desc"),
                Engine.StringManager.GetString("IDS_AssistantTryNow"),
                "BrinevexAIPopup");
            AddTourData(draftTourData);
        }

        public void AddTourData(TourData tourData)
        {
            if (tourDatas == null)
            {
                tourDatas = new List<TourData>();
            }

            tourDatas.Add(tourData);
        }

        public virtual void SetPlacementTarget(string id, FrameworkElement target)
        {
            // Null arguments are ignored. tourDatas is created only by AddTourData, so this needs
            // at least one entry added first. Every entry with a matching Id gets the target.
            if (id == null || target == null)
                return;

            foreach(var tourData in tourDatas)
            {
                if(tourData.Id.Equals(id))
                {
                    tourData.PlacementTarget = target;
                }
            }
        }

        public void StartPopup()
        {
            if (IsEnabled == false)
                return;

            // Once IsFirstTime is false, which happens as soon as the first step opens, later
            // calls do nothing.
            if (IsFirstTime == false)
                return;

            ShowPopup();
        }

        private void SetNextPopup()
        {
            dataIndex++;
            // With two entries, closing step 0 makes dataIndex 1 and shows it; closing that makes
            // it 2, which is not below 2, so the tour ends.
            if (dataIndex < tourDatas.Count)
            {
                ShowPopup();
            }
        }

        private void ShowPopup()
        {
            // Polls with a new timer every second until the current entry has a placement target,
            // so a step waits for its target to be registered. The timer stops only after the
            // popup opens or once tourPopup is null; otherwise it keeps ticking.
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(1000);
            timer.Tick += (s, ex) =>
            {
                 // The tick's work is queued on the application dispatcher at Send priority.
                 Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                 {
                     if (tourPopup != null &&
                         -1 < dataIndex && dataIndex < tourDatas.Count &&
                         tourDatas[dataIndex] != null &&
                         tourDatas[dataIndex].PlacementTarget != null)
                     {
                         tourPopup.SetPlacementTarget(tourDatas[dataIndex].PlacementTarget);
                         tourPopup.SetTourPopup(tourDatas[dataIndex].Title,
                             tourDatas[dataIndex].Desc,
                             tourDatas[dataIndex].ButtonCaption,
                             tourDatas[dataIndex].ButtonCommand);
                         tourPopup.IsOpen = true;
                         timer.Stop();

                         // The shown state is stored once the first step opens, so a restart does
                         // not replay the tour even if later steps were never seen.
                         IsFirstTime = false;
                     }
                     else if (tourPopup == null)
                     {
                         timer.Stop();
                     }
                 }));
            };
            timer.Start();
        }
    }
}
