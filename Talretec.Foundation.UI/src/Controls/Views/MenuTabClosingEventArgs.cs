/*
 * Event argument that carries the IDs of the menu tabs being closed; the constructor stores the
 * array reference it is given, without copying it.
 */
using System;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// 닫히는 메뉴 탭들의 ID
    /// </summary>
    public class MenuTabClosingEventArgs : EventArgs
    {
        public string[] ClosingMenuTabIds { get; private set; }

        public MenuTabClosingEventArgs(string[] closingMenuTabIds)
        {
            ClosingMenuTabIds = closingMenuTabIds;
        }
    }
}
