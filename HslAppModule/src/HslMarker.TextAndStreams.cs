/*
 * Passes the marker's text, document and record queries, and its GVML byte streams, through to the
 * native marker held in m_Native. Every method checks m_Native first and, when it is null, returns
 * null, false, 0, an empty list or does nothing, so callers need no check of their own. Native
 * strings become .NET strings through MarshalUtil.ToNetString. Outgoing streams are copied byte by
 * byte out of native memory, and incoming lists are pinned as arrays for the length of one native
 * call.
 */
using System;
using System.Collections.Generic;
using AlbeNia;

namespace HslAppModule
{
    /// <summary>
    /// The marker's text, document and record queries, and the GVML stream exchange of forms and
    /// layouts. With no native marker a query answers its fallback value.
    /// </summary>
    public partial class HslMarker
    {
        public unsafe bool IsTextEditing()
        {
            return m_Native != null && Module1.IsTextEditing(m_Native);
        }

        public unsafe string GetTextString(bool isSelection, bool isAll)
        {
            if (m_Native == null)
                return null;

            return MarshalUtil.ToNetString(Module1.GetTextString(m_Native, isSelection, isAll));
        }

        public unsafe string GetDocumentFilePath()
        {
            if (m_Native == null)
                return null;

            return MarshalUtil.ToNetString(Module1.GetDocumentFilePath(m_Native));
        }

        public unsafe string GetModifiedTime()
        {
            if (m_Native == null)
                return null;

            return MarshalUtil.ToNetString(Module1.GetModifiedTime(m_Native));
        }

        public unsafe float GetPageSizeRatio()
        {
            return (m_Native != null) ? Module1.GetPageSizeRatio(m_Native) : 0f;
        }

        public unsafe void BeginRecord()
        {
            if (m_Native != null)
                Module1.BeginRecord(m_Native);
        }

        public unsafe void EndRecord()
        {
            if (m_Native != null)
                Module1.EndRecord(m_Native);
        }

        public unsafe void ChangeSelectPage(int pageIndex)
        {
            if (m_Native != null)
                Module1.ChangeSelectPage(m_Native, pageIndex);
        }

        /// <summary>The selected forms as a GVML stream; empty when nothing is selected.</summary>
        public unsafe List<byte> SelectFormsGVMLStream()
        {
            List<byte> stream = new List<byte>();
            if (m_Native == null)
                return stream;

            // The native call writes the byte count through this pointer; if it leaves 0, the loop
            // below never reads the returned buffer.
            int length = 0;
            byte* data = Module1.SelectFormsGVMLStream(m_Native, &length);
            // Copies into the managed list, so a length of 3 yields data[0], data[1] and data[2]
            // as the list's three elements.
            for (int i = 0; i < length; i++)
                stream.Add(data[i]);
            return stream;
        }

        public unsafe void AddFormsFromGVMLStream(List<byte> stream, uint width, uint height)
        {
            if (m_Native == null || stream == null)
                return;

            // A List cannot be pinned, so its bytes are copied into an array; an empty list gives
            // an empty array, which fixed pins as a null pointer with length 0.
            byte[] data = stream.ToArray();
            fixed (byte* bytes = data)
            {
                // The pin lasts only for this call, so the native side must not keep the pointer
                // afterwards.
                Module1.AddFormsFromGVMLStream(m_Native, bytes, data.Length, width, height);
            }
        }

        public unsafe void ApplyLayoutFromStream(List<byte> stream)
        {
            if (m_Native == null || stream == null)
                return;

            // As in AddFormsFromGVMLStream, the copy is pinned just for the native call.
            byte[] data = stream.ToArray();
            fixed (byte* bytes = data)
            {
                Module1.ApplyLayoutFromStream(m_Native, bytes, data.Length);
            }
        }
    }
}
