using System;
using BriraTor;
using Talretec.Controls;

namespace Hwp.XControl
{
    /// <summary>
    /// A list item whose picture the native dialog code draws: the item's set (index, width,
    /// height) goes with "CreateItemBitmap" to the owner control and the bitmap that comes back
    /// is the item's image.
    /// </summary>
    public class OwnerDrawItemData : ItemData
    {
        private readonly int m_Width;
        private readonly int m_Height;
        private readonly string m_OwnerID;
        private readonly TalretecParameterSet m_ExtData;
        private readonly global::XControl.XControlDialogImpl m_Impl;
        private readonly Engine m_Engine;

        public OwnerDrawItemData(string caption, int width, int height, int data, string ownerID,
            TalretecParameterSet extData, global::XControl.XControlDialogImpl impl, Engine engine)
            : base(caption, null, data)
        {
            m_Width = width;
            m_Height = height;
            m_OwnerID = ownerID;
            m_ExtData = extData;
            m_Impl = impl;
            m_Engine = engine;
            UpdateImage();
        }

        /// <summary>
        /// Asks the owner for the item's bitmap again; a failed call or a zero handle keeps the
        /// image it had.
        /// </summary>
        public void UpdateImage()
        {
            if (m_Impl == null)
                return;
            TalretecParameterSet result = new TalretecParameterSet(ID.ResultSet);
            if (m_Impl.Invoke(m_OwnerID, "CreateItemBitmap", m_ExtData, result))
            {
                IntPtr hBitmap = (IntPtr)result.GetInt(1);
                if (hBitmap != IntPtr.Zero)
                    Image = Image.CreateFromHBitmap(m_Engine, hBitmap, m_Width, m_Height);
            }
            result.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_ExtData != null)
                m_ExtData.Dispose();
            base.Dispose(disposing);
        }
    }
}
