// Stand-in for the add-on action manager of the native spreadsheet engine (HclEngine): it lists
// the actions of installed add-on modules. No add-on module is installed with the stand-in, so
// it knows no action, has no image for one and runs none.
using System;
using HclEngine;
using TalretecOfficeUtil;

namespace HclEngine
{
    public unsafe partial class HclNatives
    {
        static CHclAddonActionManager* s_AddonActionManager;

        public static CHclAddonActionManager* GetAddonActionManager()
        {
            if (s_AddonActionManager == null)
            {
                s_AddonActionManager = NativeState.New<CHclAddonActionManager>(new Values());
                s_AddonActionManager->ago = s_AddonActionManager;
            }
            return s_AddonActionManager;
        }
        public static CHclAddonActionManager* awd() => GetAddonActionManager();
        static bool Known(CHclAddonActionManager* p, uint actionId) => NativeState.Of<Values>(p)?.Get("Action:" + actionId, false) ?? false;
        public static HBITMAP__* bnx(CHclAddonActionManager* p, int actionId, uint imageSizeType) => null;
        /// <summary>Runs a module action; only a registered action runs.</summary>
        public static int bnz(CHclAddonActionManager* p, uint actionId) => Known(p, actionId) ? 1 : 0;
        /// <summary>Runs a script action; only a registered action runs.</summary>
        public static int bny(CHclAddonActionManager* p, uint actionId) => Known(p, actionId) ? 1 : 0;
    }
}
