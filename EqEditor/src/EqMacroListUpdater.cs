/*
 * Fills a list widget with lazily drawn thumbnails of equation macros. Update rebuilds the list
 * only while the macro manager is marked dirty, and gives each item a placeholder image tagged
 * with an OwnerDrawingInfo that pairs the item with its macro. When an image raises RequestSource,
 * ReOwnerDrawItem queues a background dispatcher job that renders the macro script through the app
 * proxy and sets the caption. A non-null DispatcherOperation on the image keeps a second job from
 * being queued while one is pending.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using EqMacro;

namespace EqEditor
{
    public class EqMacroListUpdater : IUpdater
    {
        protected int ImageWidth { get; set; }
        protected int ImageHeight { get; set; }

        public EqMacroListUpdater()
        {
            // Thumbnail size in pixels: each macro is rendered at 300 x 70, and the same numbers
            // size the list in Update.
            this.ImageWidth = 300;
            this.ImageHeight = 70;
        }

        // 섬네일 그리기 priority
        private DispatcherPriority GetDispatcherPriority()
        {
            return DispatcherPriority.Background;
        }

        private void OnInitList(List list)
        {
            // Drops any selection before the items are rebuilt.
            list.SelectedIndex = -1;
        }

        private void Image_RequestSource(object sender, RoutedEventArgs e)
        {
            Talretec.Controls.Image image = sender as Talretec.Controls.Image;
            if (image == null || image.Tag == null)
                return;

            // Tag is expected to hold the OwnerDrawingInfo attached in Update.
            OwnerDrawingInfo info = (OwnerDrawingInfo)image.Tag;
            if (info == null)
                return;

            ReOwnerDrawItem(info);
        }

        /// <summary>
        /// Links a list item's Data with its macro, so the image's request handler can reach both
        /// the item to fill and the script and name to fill it with.
        /// </summary>
        public class OwnerDrawingInfo
        {
            public Data Data { get; private set; }
            public EquationMacro CommandData { get; private set; }

            public OwnerDrawingInfo(Data data, EquationMacro commanddata)
            {
                this.Data = data;
                this.CommandData = commanddata;
            }
        }

        protected void ReOwnerDrawItem(OwnerDrawingInfo info)
        {
            // A pending operation means a draw is already queued for this image, so a repeated
            // request is dropped.
            if (info.Data.Image.DispatcherOperation != null)
                return;

            info.Data.Image.DispatcherOperation = Application.Current.Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    if (info == null)
                        return;

                    if (info.Data == null || info.CommandData == null)
                        return;

                    // Renders only while the image is still invalid; a valid thumbnail is kept and
                    // only the caption is refreshed.
                    if (info.Data.Image != null && info.Data.Image.IsValid == false)
                    {
                        IntPtr ptr = GetDrawItem(info.CommandData.Script, this.ImageWidth, this.ImageHeight);
                        // A zero handle from the proxy leaves the placeholder image in place.
                        if (ptr != IntPtr.Zero)
                        {
                            info.Data.Image = Talretec.Controls.Image.CreateFromHBitmap(EqEditorApp.Instance.Engine.ControlEngine, ptr);
                        }
                    }
                    info.Data.Caption = info.CommandData.Name;
                }),
                this.GetDispatcherPriority(), null);

            // Aborting or completing clears the pending operation, so a later request can queue a
            // new draw.
            info.Data.Image.DispatcherOperation.Aborted += (object obj, EventArgs args) =>
            {
                Talretec.Controls.Image.ResetDispatcherOperation(info.Data.Image);
            };

            info.Data.Image.DispatcherOperation.Completed += (object obj, EventArgs args) =>
            {
                Talretec.Controls.Image.ResetDispatcherOperation(info.Data.Image);
            };
        }

        // script를 ImageWidth x ImageHeight 크기로 그림
        private IntPtr GetDrawItem(string eqScript, int imageWidth, int imageHeight)
        {
            // A null script yields no bitmap instead of calling the proxy.
            if (eqScript == null)
                return IntPtr.Zero;

            return EqEditorApp.Instance.AppProxy.GetDrawItem(eqScript, imageWidth, imageHeight);
        }


       public virtual void Update(Widget widget, int flag)
       {
           if (EqMacroManager.Instance.IsDirty)
           {
               // The flag is cleared before the widget check, so a non-list widget still uses up
               // one rebuild.
               EqMacroManager.Instance.IsDirty = false;

               List list = widget as List;
               if (list == null)
                   return;

               OnInitList(list);

               // The first call loads the macro list; later calls clear the items already shown.
               if (EqMacroManager.Instance.IsInitMacroList() == false)
               {
                   EqMacroManager.Instance.InitMacroList();
               }
               else
               {
                   // 동기화 타이밍: before 이벤트 받아서 clear 하는 방식
                   if (list.Count > 0)
                       list.Clear();

               }

               int count = EqMacroManager.Instance.GetCount();
               if (count > 0)
               {
                   DataSource datasource = new DataSource(EqEditorApp.Instance.Engine.ControlEngine);
				
                   for (int i = 0; i < count; i++)
                   {
                       Talretec.Controls.Data data = new Talretec.Controls.Data();
                       // lazy image
                       data.Image = Talretec.Controls.Image.CreateNullImage(EqEditorApp.Instance.Engine.ControlEngine, this.ImageWidth, this.ImageHeight);
                       // The tag lets Image_RequestSource find the item and its macro when the
                       // list asks this image for its source.
                       data.Image.Tag = new OwnerDrawingInfo(data, EqMacroManager.Instance.GetItemAt(i)); ;
                       data.Image.RequestSource += Image_RequestSource;
                       datasource.Add(data);
                   }
				
                   list.ItemsSource = datasource;

                   // More than four items cap the height at four thumbnails, 4 x 70 = 280 pixels;
                   // four or fewer leave DefaultHeight null.
                   if (4 < list.Count)
                   {
                       list.DefaultHeight = ImageHeight * 4;
                   }
                   else
                   {
                       list.DefaultHeight = null;
                   }

               }
               else
               {
                   // With no macros, the list is sized to one thumbnail row, 300 + 17 = 317 wide
                   // with a visible vertical scrollbar or 304 without, 70 high, and shows the
                   // localized no-macro message.
                   if (list.VerticalScrollBarVisibility == ScrollBarVisibility.Visible)
                   {
                       list.DefaultWidth = ImageWidth + 17; // ScrollBar가 있을 때
                   }
                   else
                   {
                       list.DefaultWidth = ImageWidth + 4;
                   }
                   list.DefaultHeight = ImageHeight;
                   list.SetNoList(EqEditorApp.Instance.Engine.ControlEngine.StringManager.GetString("IDS_EqNoMacroList", false));
               }
               // An enclosing button, if there is one, remeasures its height, since the list's
               // size may have changed.
               Talretec.Controls.Widgets.Button pButton = Talretec.Controls.Views.Util.FindAncestor<Talretec.Controls.Widgets.Button>(list);
               if (pButton != null)
               {
                   pButton.ResetHeightMeasure();
               }
           }
       }

    }
}
