/*
 * Steps a 3D rotation angle or the field of view by 5 for buttons and commands. Each run reads the
 * current scene rotation set, changes one value and sends the preset type plus all four values in
 * one set action. The triggering button and command are kept in static fields shared by every
 * subclass, and GetParameterSet reads them, so OnRun must store them before calling it. Rotation
 * angles wrap between 0 and 355, while field of view is clamped to 0 through 120.
 */
using System;
using Hcl.Actor;
using Hcl.Actor.Help;
using Hcl.Actor.Picture;
using Hcl.Controls;
using HclAppModule;
using Talretec.Controls;
using Talretec.Controls.Views;
using BriraTor;

namespace Hcl.Actor.Shape
{
    class RotationXLeftActor : HclFrameActor
    {
        /// <summary>
        /// Static, so every subclass shares one slot. It holds the button from the most recent run
        /// and is null when the sender was not a button.
        /// </summary>
        protected static Talretec.Controls.Widgets.Button button = null;
        protected static Talretec.Controls.Command command = null;

        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            RotationXLeftActor.button = args.Sender as Talretec.Controls.Widgets.Button;
            // Both fields are overwritten on every run, so a stale value from an earlier run is
            // never used.
            RotationXLeftActor.command = args.Command;
            // A run with neither a button sender nor a command is refused.
            if (RotationXLeftActor.button == null && RotationXLeftActor.command == null)
            {
                return false;
            }

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            TalretecParameterSet param_set = GetParameterSet(RotationXLeftActor.button != null ? RotationXLeftActor.button.Id : null);

            bool isSuccess = true;
            // A null set, meaning no frame, UI helper or rotation set was found, falls back to
            // running the action with no parameters. Otherwise the set is disposed once the set
            // action has run.
            if (param_set == null)
            {
                isSuccess = frame.ExecuteAction(ActionId);
            }
            else
            {
                isSuccess = frame.ExecuteSetAction(ActionId, param_set);
                param_set.Dispose();
                param_set = null;
            }

            return isSuccess;
        }

        /// <summary>
        /// Returns a new set with one value stepped, or null if the frame, UI helper or rotation
        /// set is missing. The step is chosen from the static button and command fields.
        /// </summary>
        protected TalretecParameterSet GetParameterSet(String id)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return null;
            }

            UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return null;
            }

            TalretecParameterSet param = uiHelper.GetScene3DSet(ParameterType.Rotation);
            if (param == null)
            {
                return null;
            }

            int presetType = param.GetUInt(ParameterId.Effect3DPresetType);
            float rotationX = param.GetFloat(ParameterId.Effect3DRotationX);
            float rotationY = param.GetFloat(ParameterId.Effect3DRotationY);
            float rotationZ = param.GetFloat(ParameterId.Effect3DRotationZ);
            float fieldOfView = param.GetFloat(ParameterId.Effect3DFieldOfView);

            // Each branch tests the button Id or the command name, and only the first match
            // applies. If nothing matches, the values read from the scene are sent back unchanged.
            if ((RotationXLeftActor.button != null &&
                 RotationXLeftActor.button.Id == "IDC_Effect3DRotationXLeftButton") ||
                (RotationXLeftActor.command != null &&
                 RotationXLeftActor.command.Name == "RotationXLeft"))
            {
                // Only an exact 0 wraps to 355; any other value drops by 5, so 10 becomes 5.
                if (rotationX == Convert.ToSingle(0))
                {
                    rotationX = Convert.ToSingle(355);
                }
                else
                {
                    rotationX = rotationX - Convert.ToSingle(5);
                }
            }
            else if ((RotationXLeftActor.button != null &&
                      RotationXLeftActor.button.Id == "IDC_Effect3DRotationXRightButton") ||
                     (RotationXLeftActor.command != null &&
                      RotationXLeftActor.command.Name == "RotationXRight"))
            {
                // Only an exact 355 wraps to 0; any other value rises by 5, so 350 becomes 355.
                if (rotationX == Convert.ToSingle(355))
                {
                    rotationX = Convert.ToSingle(0);
                }
                else
                {
                    rotationX = rotationX + Convert.ToSingle(5);
                }
            }
            else if ((RotationXLeftActor.button != null &&
                      RotationXLeftActor.button.Id == "IDC_Effect3DRotationYTopButton") ||
                     (RotationXLeftActor.command != null &&
                      RotationXLeftActor.command.Name == "RotationYTop"))
            {
                // Y top raises Y and Y bottom lowers it, with the same 0 and 355 wrap as the X
                // steps.
                if (rotationY == Convert.ToSingle(355))
                {
                    rotationY = Convert.ToSingle(0);
                }
                else
                {
                    rotationY = rotationY + Convert.ToSingle(5);
                }
            }
            else if ((RotationXLeftActor.button != null &&
                      RotationXLeftActor.button.Id == "IDC_Effect3DRotationYBottomButton") ||
                     (RotationXLeftActor.command != null &&
                      RotationXLeftActor.command.Name == "RotationYBottom"))
            {
                if (rotationY == Convert.ToSingle(0))
                {
                    rotationY = Convert.ToSingle(355);
                }
                else
                {
                    rotationY = rotationY - Convert.ToSingle(5);
                }
            }
            else if ((RotationXLeftActor.button != null &&
                      RotationXLeftActor.button.Id == "IDC_Effect3DRotationCWButton") ||
                     (RotationXLeftActor.command != null &&
                      RotationXLeftActor.command.Name == "RotationZClockwise"))
            {
                // Clockwise lowers Z and counterclockwise raises it, so clockwise from 0 gives 355
                // and counterclockwise from 355 gives 0.
                if (rotationZ == Convert.ToSingle(0))
                {
                    rotationZ = Convert.ToSingle(355);
                }
                else
                {
                    rotationZ = rotationZ - Convert.ToSingle(5);
                }
            }
            else if ((RotationXLeftActor.button != null &&
                      RotationXLeftActor.button.Id == "IDC_Effect3DRotationCCWButton") ||
                     (RotationXLeftActor.command != null &&
                      RotationXLeftActor.command.Name == "RotationZCounterClockwise"))
            {
                if (rotationZ == Convert.ToSingle(355))
                {
                    rotationZ = Convert.ToSingle(0);
                }
                else
                {
                    rotationZ = rotationZ + Convert.ToSingle(5);
                }
            }
            else if ((RotationXLeftActor.button != null &&
                      RotationXLeftActor.button.Id == "IDC_Effect3DRotationFOVNarrowButton") ||
                     (RotationXLeftActor.command != null &&
                      RotationXLeftActor.command.Name == "FieldOfViewNarrow"))
            {
                // Narrowing clamps at 0 rather than wrapping: 3 and 5 both become 0, while 40
                // becomes 35.
                if (fieldOfView <= Convert.ToSingle(5))
                {
                    fieldOfView = Convert.ToSingle(0);
                }
                else
                {
                    fieldOfView = fieldOfView - Convert.ToSingle(5);
                }
            }
            else if ((RotationXLeftActor.button != null &&
                      RotationXLeftActor.button.Id == "IDC_Effect3DRotationFOVWideButton") ||
                     (RotationXLeftActor.command != null &&
                      RotationXLeftActor.command.Name == "FieldOfViewWide"))
            {
                // Widening clamps at 120 rather than wrapping: 115 and 118 both become 120, while
                // 60 becomes 65.
                if (Convert.ToSingle(115) <= fieldOfView)
                {
                    fieldOfView = Convert.ToSingle(120);
                }
                else
                {
                    fieldOfView = fieldOfView + Convert.ToSingle(5);
                }
            }

            // Every field is written, so the action receives the stepped value together with the
            // untouched ones and the preset type.
            TalretecParameterSet ret_param_set = new TalretecParameterSet(this.SetId);
            ret_param_set.SetUInt(ParameterId.Effect3DPresetType, ParameterType.UINT, presetType);
            ret_param_set.SetFloat(ParameterId.Effect3DRotationX, ParameterType.FL,
                Convert.ToSingle(rotationX));
            ret_param_set.SetFloat(ParameterId.Effect3DRotationY, ParameterType.FL,
                Convert.ToSingle(rotationY));
            ret_param_set.SetFloat(ParameterId.Effect3DRotationZ, ParameterType.FL,
                Convert.ToSingle(rotationZ));
            ret_param_set.SetFloat(ParameterId.Effect3DFieldOfView, ParameterType.FL,
                Convert.ToSingle(fieldOfView));

            param = null;

            return ret_param_set;
        }
    }
}
