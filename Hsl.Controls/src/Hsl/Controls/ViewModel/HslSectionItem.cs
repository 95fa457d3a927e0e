/*
 * Provides a bindable section heading with an id, a name that raises PropertyChanged when set, and
 * an expansion flag that is held open while the section contains a new-thumbnail entry. It also
 * defines a small value type that records where a thumbnail insert lands.
 */
using System;
using System.ComponentModel;

namespace Hsl.Controls.ViewModel
{
    public class HslSectionItem : IDisposable, INotifyPropertyChanged
    {
        private bool disposed = false;

        /// <summary>
        /// 标题的Guid
        /// </summary>
        public string Guid { get; set; }

        private bool isExpanded = true;
        /// <summary>
        /// 标题是否展开
        /// </summary>
        public bool IsExpanded
        {
            get { return this.isExpanded; }
            // While IsExistNewItem is true, any assignment leaves the section expanded. Setting
            // IsExistNewItem alone does not change isExpanded, and this setter raises no
            // notification.
            set { 
                if (IsExistNewItem)
                    this.isExpanded = true;
                else
                    this.isExpanded = value; 
            }
        }
        /// <summary>
        /// 标题下是否存在新建缩略图本身
        /// </summary>
        public bool IsExistNewItem { get; set; }

        private string m_Name = "";
        /// <summary>
        /// 标题的名称
        /// </summary>
        public string SectionName
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
                this.OnNotifyPropertyChanged("SectionName");
            }
        }

        public HslSectionItem(string guid, string name, bool isExpanded)
        {
            this.Guid = guid;
            this.SectionName = name;
            // IsExistNewItem is still false at this point, so the isExpanded argument is stored as
            // given.
            this.IsExpanded = isExpanded;
            this.IsExistNewItem = false;
        }

        public void Dispose()
        {
            Dispose(true);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            // Drops the id and name. A second Dispose returns early at the flag check.
            if (disposing)
            {
                this.Guid = null;
                this.m_Name = null;
            }

            disposed = true;
        }

        //属性变化通知事件
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnNotifyPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Plain value holder for an insert target: the section index, the thumbnail index within it,
    /// and a validity flag. The constructor stores all three without checking the indices.
    /// </summary>
    public struct HslThumbnailInsertData
    {
        public int SectionIndex;
        public int ThumbnailIndex;
        public bool IsValid;
        public HslThumbnailInsertData(int sectionIndex, int thumbnailIndex, bool isValid)
        {
            this.SectionIndex = sectionIndex;
            this.ThumbnailIndex = thumbnailIndex;
            this.IsValid = isValid;
        }
    }
}
