/*
 * Base for spin- and command-edited 3D shape values. OnRun stores the triggering spin and command
 * in static fields, then hands off to HclNumberEditableActor.OnRun. OnGetParameterSet combines the
 * edited value with the current bevel, extrusion height and light angle, read through the frame's
 * UI helper. Subclasses such as Effect3DRotationXActor replace OnGetParameterSet but still read
 * the fields stored here. Because the fields are static, the latest run of any subclass decides
 * which value is replaced.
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
    class Shape3DNumberEditableCommonActor : HclNumberEditableActor
    {
        /// <summary>
        /// Overwritten from args.Sender on every run, and null when the sender is not a Spin.
        /// </summary>
        protected static Talretec.Controls.Widgets.Spin spin = null;
        /// <summary>
        /// Overwritten from args.Command on every run. The bevel, extrusion and light angle choices
        /// below test only this name.
        /// </summary>
        protected static Talretec.Controls.Command command = null;

        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            Shape3DNumberEditableCommonActor.spin = args.Sender as Talretec.Controls.Widgets.Spin;
            Shape3DNumberEditableCommonActor.command = args.Command;
            // A run with neither a spin nor a command is refused before the base class sees it.
            if (Shape3DNumberEditableCommonActor.spin == null && Shape3DNumberEditableCommonActor.command == null)
            {
                return false;
            }

            // Commands that CommandTypeUtil.IsPrevious reports as previous return false without
            // running; all others go on to the base OnRun.
            return CommandTypeUtil.IsPrevious(args.CommandType) ? false : base.OnRun(args);
        }

        /// <summary>
        /// Returns null if the frame, the UI helper or any source set it has to read is missing,
        /// discarding the partly filled result.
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

            TalretecParameterSet ret_param_set = new TalretecParameterSet(this.SetId);

            TalretecParameterSet bevel_param = null;
            // Bevel fields are written only for the four bevel command names, with the top or
            // bottom pair sent together. The edited member comes from value and the other is
            // copied, so a top-width edit to 6 with a stored height of 3 sends width 6 and height
            // 3.
            if (Shape3DNumberEditableCommonActor.command != null &&
                (Shape3DNumberEditableCommonActor.command.Name == "ShapeBevelTopWidth" ||
                 Shape3DNumberEditableCommonActor.command.Name == "ShapeBevelTopHeight"))
            {
                bevel_param = uiHelper.GetBevelSet(ParameterType.BevelTop);
                if (bevel_param == null)
                {
                    return null;
                }

                int presetType = bevel_param.GetUInt(ParameterId.Bevel3DPresetType);
                ret_param_set.SetUInt(ParameterId.Bevel3DPresetType, ParameterType.UINT,
                    presetType);

                if (Shape3DNumberEditableCommonActor.command.Name == "ShapeBevelTopWidth")
                {
                    float topHeight = bevel_param.GetFloat(ParameterId.Bevel3DTopHeight);

                    ret_param_set.SetFloat(ParameterId.Bevel3DTopWidth, ParameterType.FL,
                        Convert.ToSingle(value));
                    ret_param_set.SetFloat(ParameterId.Bevel3DTopHeight, ParameterType.FL,
                        Convert.ToSingle(topHeight));
                }
                else if (Shape3DNumberEditableCommonActor.command.Name == "ShapeBevelTopHeight")
                {
                    float top_width = bevel_param.GetFloat(ParameterId.Bevel3DTopWidth);

                    ret_param_set.SetFloat(ParameterId.Bevel3DTopWidth, ParameterType.FL,
                        Convert.ToSingle(top_width));
                    ret_param_set.SetFloat(ParameterId.Bevel3DTopHeight, ParameterType.FL,
                        Convert.ToSingle(value));
                }
            }
            else if (Shape3DNumberEditableCommonActor.command != null &&
                     (Shape3DNumberEditableCommonActor.command.Name == "ShapeBevelBottomWidth" ||
                      Shape3DNumberEditableCommonActor.command.Name == "ShapeBevelBottomHeight"))
            {
                // The bottom pair follows the same rule as the top pair, using the BevelBottom set
                // and its own preset type.
                bevel_param = uiHelper.GetBevelSet(ParameterType.BevelBottom);
                if (bevel_param == null)
                {
                    return null;
                }

                TalretecParameterSet dummy_param_set = new TalretecParameterSet(ParameterId.Bevel3DBottomHeight);

                int presetType = bevel_param.GetUInt(ParameterId.Bevel3DPresetType);
                ret_param_set.SetUInt(ParameterId.Bevel3DPresetType, ParameterType.UINT,
                    presetType);

                if (Shape3DNumberEditableCommonActor.command.Name == "ShapeBevelBottomWidth")
                {
                    float bottomHeight = bevel_param.GetFloat(ParameterId.Bevel3DBottomHeight);

                    ret_param_set.SetFloat(ParameterId.Bevel3DBottomWidth, ParameterType.FL,
                        Convert.ToSingle(value));
                    ret_param_set.SetFloat(ParameterId.Bevel3DBottomHeight, ParameterType.FL,
                        Convert.ToSingle(bottomHeight));
                }
                else if (Shape3DNumberEditableCommonActor.command.Name == "ShapeBevelBottomHeight")
                {
                    float bottom_width = bevel_param.GetFloat(ParameterId.Bevel3DBottomWidth);

                    ret_param_set.SetFloat(ParameterId.Bevel3DBottomWidth, ParameterType.FL,
                        Convert.ToSingle(bottom_width));
                    ret_param_set.SetFloat(ParameterId.Bevel3DBottomHeight, ParameterType.FL,
                        Convert.ToSingle(value));
                }
            }

            // Extrusion height is always written. It comes from value for ShapeExtrusionHeight and
            // is otherwise copied from the Sp3D set, and a missing Sp3D set makes the whole method
            // return null.
            TalretecParameterSet sp3D_param = null;
            if (Shape3DNumberEditableCommonActor.command != null &&
                Shape3DNumberEditableCommonActor.command.Name == "ShapeExtrusionHeight")
            {
                ret_param_set.SetFloat(ParameterId.Extrusion3DHeight, ParameterType.FL,
                    Convert.ToSingle(value));
            }
            else
            {
                sp3D_param = uiHelper.GetSp3DSet(ParameterType.Sp3D);
                if (sp3D_param == null)
                {
                    return null;
                }

                float extrusion_height = sp3D_param.GetFloat(ParameterId.Extrusion3DHeight);

                ret_param_set.SetFloat(ParameterId.Extrusion3DHeight, ParameterType.FL,
                    Convert.ToSingle(extrusion_height));
            }

            // Light angle follows the same rule. When another field is edited it is copied from
            // the Scene3D set, and the method returns null if that set is missing.
            if (Shape3DNumberEditableCommonActor.command != null &&
                Shape3DNumberEditableCommonActor.command.Name == "ShapeEffect3DLightAngle")
            {
                ret_param_set.SetFloat(ParameterId.Effect3DLightAngle, ParameterType.FL,
                    Convert.ToSingle(value));
            }
            else
            {
                TalretecParameterSet scene3D_param = uiHelper.GetScene3DSet(ParameterType.Scene3D);
                if (scene3D_param == null)
                {
                    return null;
                }

                float light_angle = scene3D_param.GetFloat(ParameterId.Effect3DLightAngle);

                ret_param_set.SetFloat(ParameterId.Effect3DLightAngle, ParameterType.FL,
                    Convert.ToSingle(light_angle));
            }

            bevel_param = null;
            sp3D_param = null;

            return ret_param_set;
        }
    }
}
