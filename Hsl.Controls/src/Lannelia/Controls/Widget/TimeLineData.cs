using System;

namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// Implements the item of the bar chart.
    /// </summary>
    public class TimeLineData : Lannelia.Controls.Widget.ITimeLineDataItem
    {
        /// <summary>
        /// No of the timebar that uses the item.
        /// </summary>
        public uint TimelineBarNumber { get; set; }

        /// <summary>
        /// TimenodeID of the attribute in the timebar.
        /// </summary>
        public uint? TimenodeID { get; set; }

        /// <summary>
        /// Index of the attribute in the ShapeNodeKeeper class.
        /// </summary>
        public uint Index { get; set; }

        /// <summary>
        /// Index of the attribute in the animation list for Effect
        /// </summary>
        public int ListIndex { get; set; }

        /// <summary>
        /// Order of the animation effect
        /// </summary>
        public int ProgressIndex { get; set; }

        /// <summary>
        /// Preset of the attribute in the ShapeNodeKeeper class.
        /// </summary>
        public uint PresetClass { get; set; }

        /// <summary>
        /// ID for animation
        /// </summary>
        public uint AnimationID { get; set; }

        /// <summary>
        /// NodeType of the attribute in the ShapeNodeKeeper class.
        /// </summary>
        public uint NodeType { get; set; }

        /// <summary>
        /// SlideType of the attribute in the ShapeNodeKeeper class.
        /// </summary>
        public uint SlideType { get; set; }

        /// <summary>
        /// LayoutType of the attribute in the ShapeNodeKeeper class.
        /// </summary>
        public uint LayoutType { get; set; }

        /// <summary>
        /// Flag that decides whether to indefinite.
        /// </summary>
        public bool IsIndefiniteTime { get; set; }

        /// <summary>
        /// Start time of the timebar.
        /// </summary>
        public DateTime? StartTime { get; set; }

        /// <summary>
        /// End time of the timebar.
        /// </summary>
        public DateTime? EndTime { get; set; }

        /// <summary>
        /// Time that users can manipulate the bar.
        /// </summary>
        public DateTime? MinLinePos { get; set; }

        /// <summary>
        /// Time that users can manipulate the bar.
        /// </summary>
        public DateTime? MaxLinePos { get; set; }

        /// <summary>
        /// returns the name of the animation effect in string
        /// </summary>
        public string AnimationString { get; set; }

        /// <summary>
        /// Name of the child set in the timebar.
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// Contents text of the child set in the timebar.
        /// </summary>
        public String Contents { get; set; }

        /// <summary>
        /// RepeatCount of the attribute in the ShapeNodeKeeper class.
        /// </summary>
        public uint RepeatCount { get; set; }

        /// <summary>
        /// Flag that decides whether to link target.
        /// </summary>
        public bool IsLinkTarget { get; set; }

        /// <summary>
        /// Link target object name of the child set in the timebar.
        /// </summary>
        public String LinkTargetName { get; set; }

        /// <summary>
        /// Link target object contents of the child set in the timebar.
        /// </summary>
        public String LinkTargetContents { get; set; }

        /// <summary>
        /// Flag that decides whether to the next click after animation ends.
        /// </summary>
        public bool IsNextClick { get; set; }

        /// <summary>
        /// Flag that decides whether to the next slide after animation ends.
        /// </summary>
        public bool IsNextSlide { get; set; }

        /// <summary>
        /// Flag that decides whether to indefinite repeat.
        /// </summary>
        public bool IsIndefiniteRepeatCount { get; set; }

        /// <summary>
        /// Flag that decides whether to show the timebar that already exists.
        /// </summary>
        public bool IsShowTimelinebar { get; set; }

        /// <summary>
        /// Flag that decides whether to the latest timebar.
        /// </summary>
        public bool IsAfterLastGroup { get; set; }

        /// <summary>
        /// Setting the finishing the vertical spacing of the timenode.
        /// </summary>
        public uint ItemUIState { get; set; }

        /// <summary>
        /// grouping ID of the ShapeNodeKeeper
        /// </summary>
        public int GroupID { get; set; }

        /// <summary>
        /// type of the play button of the timebar
        /// </summary>
        public ButtonIconType? BtnIconType { get; set; }

        /// <summary>
        /// The name that display on the timenode
        /// </summary>
        public string NodeString { get; set; }

        /// <summary>
        /// text delay type
        /// </summary>
        public uint TextDelayType { get; set; }

        /// <summary>
        /// text delay (%)
        /// </summary>
        public uint TextDelay { get; set; }

        /// <summary>
        /// flag for text delay
        /// </summary>
        public bool TextIsAbsoluteDelay { get; set; }

        /// <summary>
        /// Flag that decides whether to control text delay
        /// </summary>
        public bool IsTextDelayControl { get; set; }

        /// <summary>
        /// text delay start time
        /// </summary>
        public DateTime? TextDelayStartTime { get; set; }

        /// <summary>
        /// text delay end time
        /// </summary>
        public DateTime? TextDelayEndTime { get; set; }

        #region Constructors
        /// <summary>
        /// Every property except TimelineBarNumber keeps its type default: 0, false or null.
        /// </summary>
        public TimeLineData()
        {
            TimelineBarNumber = 0;
        }

        /// <summary>
        /// Creates a copy of the specified item.
        /// </summary>
        /// <param name="other">Item to copy.</param>
        public TimeLineData(TimeLineData other)
        {
            // Member-by-member copy; strings and nullable values are shared or copied by value,
            // and a null other throws NullReferenceException.
            TimelineBarNumber = other.TimelineBarNumber;
            TimenodeID = other.TimenodeID;
            Index = other.Index;
            ListIndex = other.ListIndex;
            ProgressIndex = other.ProgressIndex;
            PresetClass = other.PresetClass;
            AnimationID = other.AnimationID;
            NodeType = other.NodeType;
            SlideType = other.SlideType;
            LayoutType = other.LayoutType;
            IsIndefiniteTime = other.IsIndefiniteTime;
            StartTime = other.StartTime;
            EndTime = other.EndTime;
            MinLinePos = other.MinLinePos;
            MaxLinePos = other.MaxLinePos;
            AnimationString = other.AnimationString;
            Name = other.Name;
            Contents = other.Contents;
            RepeatCount = other.RepeatCount;
            IsLinkTarget = other.IsLinkTarget;
            LinkTargetName = other.LinkTargetName;
            LinkTargetContents = other.LinkTargetContents;
            IsNextClick = other.IsNextClick;
            IsNextSlide = other.IsNextSlide;
            IsIndefiniteRepeatCount = other.IsIndefiniteRepeatCount;
            IsShowTimelinebar = other.IsShowTimelinebar;
            IsAfterLastGroup = other.IsAfterLastGroup;
            ItemUIState = other.ItemUIState;
            GroupID = other.GroupID;
            BtnIconType = other.BtnIconType;
            NodeString = other.NodeString;
            TextDelayType = other.TextDelayType;
            TextDelay = other.TextDelay;
            TextIsAbsoluteDelay = other.TextIsAbsoluteDelay;
            IsTextDelayControl = other.IsTextDelayControl;
            TextDelayStartTime = other.TextDelayStartTime;
            TextDelayEndTime = other.TextDelayEndTime;
        }
        #endregion

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">Object that will be compared with the current object </param>
        /// <returns>Returns true if they are the same object, and false if it is not the same object.</returns>
        public override bool Equals(object obj)
        {
            // Equality needs the exact same runtime type, so a subclass instance never equals a
            // base instance with the same values.
            if (obj == null)
            {
                return false;
            }

            if (Object.ReferenceEquals(this, obj))
            {
                return true;
            }

            if (this.GetType() != obj.GetType())
            {
                return false;
            }

            var other = obj as TimeLineData;

            #region Determines whether two items are equal
            // TimelineBarNumber, AnimationString, Contents, IsAfterLastGroup, SlideType,
            // TextIsAbsoluteDelay, IsTextDelayControl and the text delay start and end times are
            // not compared, so items differing only in these are equal. Nullable fields compare
            // equal when both are null.
            return
                TimenodeID == other.TimenodeID
                && Index == other.Index
                && ListIndex == other.ListIndex
                && ProgressIndex == other.ProgressIndex
                && PresetClass == other.PresetClass
                && NodeType == other.NodeType
                && AnimationID == other.AnimationID
                && IsIndefiniteTime == other.IsIndefiniteTime
                && StartTime == other.StartTime
                && EndTime == other.EndTime
                && MinLinePos == other.MinLinePos
                && MaxLinePos == other.MaxLinePos
                && Name == other.Name
                && RepeatCount == other.RepeatCount
                && IsLinkTarget == other.IsLinkTarget
                && LinkTargetName == other.LinkTargetName
                && LinkTargetContents == other.LinkTargetContents
                && IsNextClick == other.IsNextClick
                && IsNextSlide == other.IsNextSlide
                && IsIndefiniteRepeatCount == other.IsIndefiniteRepeatCount
                && IsShowTimelinebar == other.IsShowTimelinebar
                && ItemUIState == other.ItemUIState
                && GroupID == other.GroupID
                && BtnIconType == other.BtnIconType
                && NodeString == other.NodeString
                && TextDelayType == other.TextDelayType
                && TextDelay == other.TextDelay
                && LayoutType == other.LayoutType
                ;
            #endregion
        }

        /// <summary>
        /// Determines whether the two objects are the same.
        /// </summary>
        /// <param name="left">TimeLineData.</param>
        /// <param name="right">TimeLineData.</param>
        /// <returns>Returns true if they are the same object, and false if it is not the same object.</returns>
        public static bool operator ==(TimeLineData left, TimeLineData right)
        {
            // Two null references are equal; a null left with a non-null right is not, and a
            // non-null left defers to Equals.
            if (Object.ReferenceEquals(left, right))
            {
                return true;
            }

            if ((object)left == null)
            {
                return false;
            }

            return left.Equals(right);
        }
        
        /// <summary>
        /// Determines whether the two objects are not the same.
        /// </summary>
        /// <param name="left">TimeLineData.</param>
        /// <param name="right">TimeLineData.</param>
        /// <returns>Returns false if they are the same object, and true if it is not the same object.</returns>
        public static bool operator !=(TimeLineData left, TimeLineData right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Hash code is per instance, so two items that compare equal can hash differently; hashed
        /// collections will not treat them as the same key.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
