/*
 * Builds the parameter set for a spin or command edit of a 3D rotation angle or the field of view.
 * It reads the current rotation set through the frame's UI helper and copies the preset type and
 * all four values into a new set. The field named by the triggering spin Id or command name takes
 * the edited value instead. It depends on the static spin and command fields that
 * Shape3DNumberEditableCommonActor.OnRun stores before the set is built.
 */
using System;
using Hcl.Actor;
using Hcl.Actor.Help;
using Hcl.Controls;
using HclAppModule;
using Talretec.Controls;
using Talretec.Controls.Views;
using BriraTor;

namespace Hcl.Actor.Shape
{
    class Effect3DRotationXActor : Shape3DNumberEditableCommonActor
    {
        /// <summary>
        /// Returns null when there is no current frame, no UI helper, or no rotation set, so no set
        /// is built.
        /// </summary>
        protected override TalretecParameterSet OnGetParameterSet(double value)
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

            // The current values are read first because every field is rewritten below, and a
            // field that is not being edited must keep the value the scene already holds.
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

            // The preset type is copied through unchanged. This way the action gets the full
            // rotation state and not only the edited number.
            TalretecParameterSet ret_param_set = new TalretecParameterSet(this.SetId);
            ret_param_set.SetUInt(ParameterId.Effect3DPresetType, ParameterType.UINT, presetType);

            // A match on either the spin Id or the command name selects value. For example, spin
            // Id IDC_Effect3DRotationXSpin with value 30 sends RotationX as 30f, while Y, Z and
            // field of view keep the values the scene held.
            if ((Shape3DNumberEditableCommonActor.spin != null &&
                 Shape3DNumberEditableCommonActor.spin.Id == "IDC_Effect3DRotationXSpin") ||
                (Shape3DNumberEditableCommonActor.command != null &&
                 Shape3DNumberEditableCommonActor.command.Name == "Effect3DRotationX"))
            {
                ret_param_set.SetFloat(ParameterId.Effect3DRotationX, ParameterType.FL,
                    Convert.ToSingle(value));
            }
            else
            {
                ret_param_set.SetFloat(ParameterId.Effect3DRotationX, ParameterType.FL,
                    Convert.ToSingle(rotationX));
            }

            if ((Shape3DNumberEditableCommonActor.spin != null &&
                 Shape3DNumberEditableCommonActor.spin.Id == "IDC_Effect3DRotationYSpin") ||
                (Shape3DNumberEditableCommonActor.command != null &&
                 Shape3DNumberEditableCommonActor.command.Name == "Effect3DRotationY"))
            {
                ret_param_set.SetFloat(ParameterId.Effect3DRotationY, ParameterType.FL,
                    Convert.ToSingle(value));
            }
            else
            {
                ret_param_set.SetFloat(ParameterId.Effect3DRotationY, ParameterType.FL,
                    Convert.ToSingle(rotationY));
            }

            if ((Shape3DNumberEditableCommonActor.spin != null &&
                 Shape3DNumberEditableCommonActor.spin.Id == "IDC_Effect3DRotationZSpin") ||
                (Shape3DNumberEditableCommonActor.command != null &&
                 Shape3DNumberEditableCommonActor.command.Name == "Effect3DRotationZ"))
            {
                ret_param_set.SetFloat(ParameterId.Effect3DRotationZ, ParameterType.FL,
                    Convert.ToSingle(value));
            }
            else
            {
                ret_param_set.SetFloat(ParameterId.Effect3DRotationZ, ParameterType.FL,
                    Convert.ToSingle(rotationZ));
            }

            // Field of view is matched by the spin Id IDC_Effect3DRotationFOVSpin or the command
            // name Effect3DFieldOfView. If either string no longer matches, the stored field of
            // view is sent in place of the edited value.
            if ((Shape3DNumberEditableCommonActor.spin != null &&
                 Shape3DNumberEditableCommonActor.spin.Id == "IDC_Effect3DRotationFOVSpin") ||
                (Shape3DNumberEditableCommonActor.command != null &&
                 Shape3DNumberEditableCommonActor.command.Name == "Effect3DFieldOfView"))
            {
                ret_param_set.SetFloat(ParameterId.Effect3DFieldOfView, ParameterType.FL,
                    Convert.ToSingle(value));
            }
            else
            {
                ret_param_set.SetFloat(ParameterId.Effect3DFieldOfView, ParameterType.FL,
                    Convert.ToSingle(fieldOfView));
            }

            param = null;

            return ret_param_set;
        }
    }
}
