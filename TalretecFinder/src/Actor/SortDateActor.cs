/*
 * Distinct sort actor type; all behavior comes from BaseSortActor.
 */
using Talretec.Base;
using Talretec.Controls;
using TalretecFinder.Misc;
using System.Runtime.Remoting;
using System.Windows.Forms;

namespace TalretecFinder.Actor
{
    class SortDateActor : BaseSortActor
    {
    }
}
