namespace HslAppModule
{
    public class HslActionUtil
    {
        /// <summary>
        /// Gets the number of entrance,emphasis,exit,motion path animations.
        /// </summary>
        ///<param name="type">animation type</param>
        /// <returns>The number of entrance,emphasis,exit,motion path animations</returns>
        public static int GetAnimationEffectItemCount(int type)
        {
            // Unknown type values fall through to the default case and yield 0.
            switch ((HslAnimationEffectType)type)
            {
                case HslAnimationEffectType.HslAnimationEffectEntrance: return (int)Module1.GetHslEntranceAnimationCount();
                case HslAnimationEffectType.HslAnimationEffectEmphasis: return (int)Module1.GetHslEmphasisAnimationCount();
                case HslAnimationEffectType.HslAnimationEffectExit: return (int)Module1.GetHslLeaveAnimationCount();
                case HslAnimationEffectType.HslAnimationEffectPath: return (int)Module1.GetHslMotionAnimationCount();
                default: break;
            }

            return 0;
        }

        /// <summary>
        /// Gets the number of animation in this group type.
        /// </summary>
        ///<param name="type">animation type</param>
        /// <returns>The number of animation in this group type.</returns>
        public static int GetGroupAnimationCount(int type,int groupIndex)
        {
            // groupIndex is passed unchecked, so its range is up to the native side.
            switch ((HslAnimationEffectType)type)
            {
                case HslAnimationEffectType.HslAnimationEffectEntrance: return (int)Module1.GetHslEntranceAnimationCount(groupIndex);
                case HslAnimationEffectType.HslAnimationEffectEmphasis: return (int)Module1.GetHslEmphasisAnimationCount(groupIndex);
                case HslAnimationEffectType.HslAnimationEffectExit: return (int)Module1.GetHslLeaveAnimationCount(groupIndex);
                case HslAnimationEffectType.HslAnimationEffectPath: return (int)Module1.GetHslMotionAnimationCount(groupIndex);
                default: break;
            }

            return 0;
        }

        /// <summary>
        /// Gets effect supported dir list.
        /// </summary>
        /// <param name="animationID">effect id</param>
        /// <returns>effect supported dir list</returns>
        public static int GetHslAnimationSupportedDirs(int animationID)
        {
            // Returns the directions as one packed value. That value goes to GetDirectionsCount
            // and the related methods as their directions argument.
            return (int)Module1.GetHslAnimationSupportedDirs((uint)animationID);
        }

        /// <summary>
        /// Gets support dirs count
        /// </summary>
        /// <param name="directions">support dirs list</param>
        /// <returns>support dirs count</returns>
        public static int GetDirectionsCount(int directions)
        {
            return (int)Module1.GetDirectionsCount((uint)directions);
        }

        /// <summary>
        /// Gets Direction value by it's position
        /// </summary>
        /// <param name="directions">support dirs list</param>
        /// <returns>The direction at the position</returns>
        public static int GetDirectionInDirectionsByIndex(int directions, int index)
        {
            // index is reinterpreted as uint, so a negative index becomes a large unsigned value
            // rather than being rejected.
            return (int)Module1.GetDirectionInDirectionsByIndex((uint)directions, (uint)index);
        }

        /// <summary>
        /// Gets index of speed in speed list by style id
        /// </summary>
        /// <param name="dur">behavior speed</param>
        /// <returns>index of speed</returns>
        public static int GetSpeedIndexByHslDur(int dur)
        {
            // This is the only call here without a cast on its result, because the native call
            // already returns an int.
            return Module1.GetSpeedIndexByHslDur((uint)dur);
        }

        /// <summary>
        /// Gets speed value by speed list index
        /// </summary>
        /// <param name="index">index of speed</param>
        /// <returns>speed value</returns>
        public static int GetDurBySpeedIndex(int index)
        {
            return (int)Module1.GetDurBySpeedIndex((uint)index);
        }

        /// <summary>
        /// Gets index of AnimationDirection in a Directions
        /// </summary>
        /// <param name="directions">The directions list</param>
        /// <param name="dir">The direction</param>
        /// <returns>index of dir in directions</returns>
        public static int GetIndexInDirections(int directions, int dir)
        {
            return Module1.GetIndexInDirections((uint)directions, (HslDirection)dir);
        }

        /// <summary>
        /// Whether there in hanDic data which is in binary file.
        /// </summary>
        /// <returns>true:in binary file, false: not in binary file</returns>
        public static bool IsExistTalretecDic()
        {
            return (Module1.IsExistTalretecDic() != 0);
        }

    }
}
