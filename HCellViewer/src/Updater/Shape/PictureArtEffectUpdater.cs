namespace Hcl.Updater.Shape
{
	using System;

	/// <summary>
	/// Fills the art effect panel. It shows every child of the grid, then loads the current art
	/// effect's values into its sliders and spins. A value is read only when its item exists in the
	/// set.
	/// </summary>
	class PictureArtEffectUpdater : HclUpdater
	{
		/// <summary>
		/// 绘制
		/// </summary>
		protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
		{
			if (widget == null) return;

			// Only a Grid panel is handled; any other widget, or null, leaves the panel untouched.
			Talretec.Controls.Panels.Grid grid = widget as Talretec.Controls.Panels.Grid;
			if (grid == null) return;

			// Every child is shown before the effect settings are read, so an early return below
			// still leaves all children visible.
			foreach (Talretec.Controls.Widgets.Widget childWidet in grid.Children)
			{
				childWidet.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
			}

			HclFrame frame = HclApp.Instance.Current;
			if (frame == null) return;
			HclAppModule.UIHelper helper = frame.GetUIHelper();
			if (helper == null) return;
			BriraTor.TalretecParameterSet imageEffectSet = helper.GetImageEffectSet();
			if (imageEffectSet == null) return;
			// Item 40969 of the image effect set holds the art effect sub set; without it no
			// control gets a value.
			if (!imageEffectSet.ItemExist(40969))
			{
				imageEffectSet = null;
				return;
			}

			// From here on every exit disposes artEffectSet, and any new early return has to do
			// the same.
			BriraTor.TalretecParameterSet artEffectSet = imageEffectSet.GetItemSet(40969);
			if (artEffectSet == null)
			{
				imageEffectSet = null;
				return;
			}
			// Item 40961 holds the effect type; without it there is nothing to match against the
			// branches below.
			if (!artEffectSet.ItemExist(40961))
			{
				artEffectSet.Dispose();
				artEffectSet = null;
				imageEffectSet = null;
				return;
			}

			//获取当前艺术效果类型
			UInt32 artEffect = (uint)artEffectSet.GetUInt(40961);
			// Transparency applies to every effect except Gaussian blur, so this block runs ahead
			// of, and apart from, the per-effect chain.
			if (artEffect != (UInt32)Hcl.Plotter.ArtEffectType.IEA_ArtEffectType_GaussianBlur)
			{
				Talretec.Controls.Widgets.Slider transparencySlider = widget.Find("IDC_ArtTransparencySlider", true) as Talretec.Controls.Widgets.Slider;
				Talretec.Controls.Widgets.Spin transparencySpin = widget.Find("IDC_ArtTransparencySpin", true) as Talretec.Controls.Widgets.Spin;
				Talretec.Controls.Widgets.Label transparencyLabel = widget.Find("IDC_ArtTransparencyLabel", true) as Talretec.Controls.Widgets.Label;
				// All three transparency controls must be found. If any is missing, the update
				// stops and no effect-specific control is filled either.
				if (transparencySlider == null || transparencySpin == null || transparencyLabel == null)
				{
					artEffectSet.Dispose();
					artEffectSet = null;
					imageEffectSet = null;
					return;
				}
				if (artEffectSet.ItemExist(40962))
				{
					transparencySlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					transparencySpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					transparencyLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					//获取当前艺术效果透明度
					transparencySlider.Value = artEffectSet.GetFloat(40962) * 100;
					transparencySpin.Value = artEffectSet.GetFloat(40962) * 100;
				}
			}

			// This is a plain if, not an else if. It starts a fresh chain after the transparency
			// block, and at most one branch of that chain runs.
			if (artEffect == (UInt32)Hcl.Plotter.ArtEffectType.IEA_ArtEffectType_CraytonSketch)
			{
				Talretec.Controls.Widgets.Slider craytonSketchMarkerSizeSlider = widget.Find("IDC_ArtMarkerSizeSlider", true) as Talretec.Controls.Widgets.Slider;
				Talretec.Controls.Widgets.Spin craytonSketchMarkerSizeSpin = widget.Find("IDC_ArtMarkerSizeSpin", true) as Talretec.Controls.Widgets.Spin;
				Talretec.Controls.Widgets.Label craytonSketchMarkerSizeLabel = widget.Find("IDC_ArtMarkerSizeLabel", true) as Talretec.Controls.Widgets.Label;

				if (craytonSketchMarkerSizeSlider == null || craytonSketchMarkerSizeSpin == null || craytonSketchMarkerSizeLabel == null)
				{
					artEffectSet.Dispose();
					artEffectSet = null;
					imageEffectSet = null;
					return;
				}

				if (artEffectSet.ItemExist(40963))
				{
					craytonSketchMarkerSizeSlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					craytonSketchMarkerSizeSpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					craytonSketchMarkerSizeLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					//获取当前蜡笔画的记号笔尺寸
					craytonSketchMarkerSizeSlider.Value = artEffectSet.GetUInt(40963);
					craytonSketchMarkerSizeSpin.Value = artEffectSet.GetUInt(40963);
				}
			}
			else if (artEffect == (UInt32)Hcl.Plotter.ArtEffectType.IEA_ArtEffectType_ColoredPencil)
			{
				Talretec.Controls.Widgets.Slider coloredPencilBrushSizeSlider = widget.Find("IDC_ArtPaintBrushSizeSlider", true) as Talretec.Controls.Widgets.Slider;
				Talretec.Controls.Widgets.Spin coloredPencilBrushSizeSpin = widget.Find("IDC_ArtPaintBrushSizeSpin", true) as Talretec.Controls.Widgets.Spin;
				Talretec.Controls.Widgets.Label coloredPencilBrushSizeLabel = widget.Find("IDC_ArtPaintBrushSizeLabel", true) as Talretec.Controls.Widgets.Label;

				if (coloredPencilBrushSizeSlider == null || coloredPencilBrushSizeSpin == null || coloredPencilBrushSizeLabel == null)
				{
					artEffectSet.Dispose();
					artEffectSet = null;
					imageEffectSet = null;
					return;
				}
				if (artEffectSet.ItemExist(40964))
				{
					coloredPencilBrushSizeSlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					coloredPencilBrushSizeSpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					coloredPencilBrushSizeLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					//获取彩色铅笔艺术效果笔刷尺寸
					coloredPencilBrushSizeSlider.Value = artEffectSet.GetUInt(40964);
					coloredPencilBrushSizeSpin.Value = artEffectSet.GetUInt(40964);
				}
			}
			else if (artEffect == (UInt32)Hcl.Plotter.ArtEffectType.IEA_ArtEffectType_FilmGrain)
			{
				Talretec.Controls.Widgets.Slider filmGrainIntensitySlider = widget.Find("IDC_ArtIntensitySlider", true) as Talretec.Controls.Widgets.Slider;
				Talretec.Controls.Widgets.Spin filmGrainIntensitySpin = widget.Find("IDC_ArtIntensitySpin", true) as Talretec.Controls.Widgets.Spin;
				Talretec.Controls.Widgets.Label filmGrainIntensityLabel = widget.Find("IDC_ArtIntensityLabel", true) as Talretec.Controls.Widgets.Label;

				if (filmGrainIntensitySlider == null || filmGrainIntensitySpin == null || filmGrainIntensityLabel == null)
				{
					artEffectSet.Dispose();
					artEffectSet = null;
					imageEffectSet = null;
					return;
				}
				if (artEffectSet.ItemExist(40965))
				{
					filmGrainIntensitySlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					filmGrainIntensitySpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					filmGrainIntensityLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					//获取胶片颗粒艺术效果强度
					filmGrainIntensitySlider.Value = artEffectSet.GetUInt(40965);
					filmGrainIntensitySpin.Value = artEffectSet.GetUInt(40965);
				}

				// The frequency controls are looked up only after intensity has been filled. A
				// missing frequency control therefore ends the update with intensity already
				// loaded.
				Talretec.Controls.Widgets.Slider filmGrainfrequencySlider = widget.Find("IDC_ArtFrequencySlider", true) as Talretec.Controls.Widgets.Slider;
				Talretec.Controls.Widgets.Spin filmGrainfrequencySpin = widget.Find("IDC_ArtFrequencySpin", true) as Talretec.Controls.Widgets.Spin;
				Talretec.Controls.Widgets.Label filmGrainfrequencyLabel = widget.Find("IDC_ArtFrequencyLabel", true) as Talretec.Controls.Widgets.Label;

				if (filmGrainfrequencySlider == null || filmGrainfrequencySpin == null || filmGrainfrequencyLabel == null)
				{
					artEffectSet.Dispose();
					artEffectSet = null;
					imageEffectSet = null;
					return;
				}
				if (artEffectSet.ItemExist(40966))
				{
					filmGrainfrequencySlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					filmGrainfrequencySpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					filmGrainfrequencyLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					//获取胶片颗粒艺术效果频率
					filmGrainfrequencySlider.Value = artEffectSet.GetUInt(40966);
					filmGrainfrequencySpin.Value = artEffectSet.GetUInt(40966);
				}
			}
			else if (artEffect == (UInt32)Hcl.Plotter.ArtEffectType.IEA_ArtEffectType_GaussianBlur)
			{
				Talretec.Controls.Widgets.Slider blurSlider = widget.Find("IDC_ArtBlurSlider", true) as Talretec.Controls.Widgets.Slider;
				Talretec.Controls.Widgets.Spin blurSpin = widget.Find("IDC_ArtBlurSpin", true) as Talretec.Controls.Widgets.Spin;
				Talretec.Controls.Widgets.Label blurLabel = widget.Find("IDC_ArtBlurLabel", true) as Talretec.Controls.Widgets.Label;
				if (blurSlider == null || blurSpin == null || blurLabel == null)
				{
					artEffectSet.Dispose();
					artEffectSet = null;
					imageEffectSet = null;
					return;
				}
				if (artEffectSet.ItemExist(40967))
				{
					blurSlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					blurSpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					blurLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					//获取高斯模糊艺术效果的模糊
					blurSlider.Value = artEffectSet.GetUInt(40967);
					blurSpin.Value = artEffectSet.GetUInt(40967);
				}
			}
			else if (artEffect == (UInt32)Hcl.Plotter.ArtEffectType.IEA_ArtEffectType_PatchWork)
			{
				Talretec.Controls.Widgets.Slider patchWorkGridSizeSlider = widget.Find("IDC_ArtPatchWorkGridSizeSlider", true) as Talretec.Controls.Widgets.Slider;
				Talretec.Controls.Widgets.Spin patchWorkGridSizeSpin = widget.Find("IDC_ArtPatchWorkGridSizeSpin", true) as Talretec.Controls.Widgets.Spin;
				Talretec.Controls.Widgets.Label patchWorkGridSizeLabel = widget.Find("IDC_ArtPatchWorkGridSizeLabel", true) as Talretec.Controls.Widgets.Label;

				Talretec.Controls.Widgets.Slider patchWorkBlurSlider = widget.Find("IDC_ArtPatchWorkBlurSlider", true) as Talretec.Controls.Widgets.Slider;
				Talretec.Controls.Widgets.Spin patchWorkBlurSpin = widget.Find("IDC_ArtPatchWorkBlurSpin", true) as Talretec.Controls.Widgets.Spin;
				Talretec.Controls.Widgets.Label patchWorkBlurLabel = widget.Find("IDC_ArtPatchWorkBlurLabel", true) as Talretec.Controls.Widgets.Label;

				// All six controls must exist before either value is filled. A single missing
				// control leaves both grid size and blur unloaded.
				if (patchWorkGridSizeSlider == null || patchWorkGridSizeSpin == null || patchWorkGridSizeLabel == null ||
					patchWorkBlurSlider == null || patchWorkBlurSpin == null || patchWorkBlurLabel == null)
				{
					artEffectSet.Dispose();
					artEffectSet = null;
					imageEffectSet = null;
					return;
				}

				if (artEffectSet.ItemExist(40968))
				{
					patchWorkGridSizeSlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					patchWorkGridSizeSpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					patchWorkGridSizeLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					//获取艺术拼缀画的表格尺寸
					patchWorkGridSizeSlider.Value = artEffectSet.GetUInt(40968);
					patchWorkGridSizeSpin.Value = artEffectSet.GetUInt(40968);
				}
				// This 40969 is looked up in artEffectSet, so it is a separate item from the 40969
				// read from the image effect set above.
				if (artEffectSet.ItemExist(40969))
				{
					patchWorkBlurSlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					patchWorkBlurSpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					patchWorkBlurLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					//获取艺术拼缀画的模糊
					patchWorkBlurSlider.Value = artEffectSet.GetUInt(40969);
					patchWorkBlurSpin.Value = artEffectSet.GetUInt(40969);
				}
			}
			else if (artEffect == (UInt32)Hcl.Plotter.ArtEffectType.IEA_ArtEffectType_Scaling)
			{
				Talretec.Controls.Widgets.Slider scalingSlider = widget.Find("IDC_ArtScalingSlider", true) as Talretec.Controls.Widgets.Slider;
				Talretec.Controls.Widgets.Spin scalingSpin = widget.Find("IDC_ArtScalingSpin", true) as Talretec.Controls.Widgets.Spin;
				Talretec.Controls.Widgets.Label scalingLabel = widget.Find("IDC_ArtScalingLabel", true) as Talretec.Controls.Widgets.Label;
				if (scalingSlider == null || scalingSpin == null || scalingLabel == null)
				{
					artEffectSet.Dispose();
					artEffectSet = null;
					imageEffectSet = null;
					return;
				}
				if (artEffectSet.ItemExist(40971))
				{
					scalingSlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					scalingSpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					scalingLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					//获取缩放艺术效果的比率
					scalingSlider.Value = artEffectSet.GetUInt(40971);
					scalingSpin.Value = artEffectSet.GetUInt(40971);
				}
			}
			else if (artEffect == (UInt32)Hcl.Plotter.ArtEffectType.IEA_ArtEffectType_Seascape)
			{
				Talretec.Controls.Widgets.Slider seascapeDetailSlider = widget.Find("IDC_ArtDetailSlider", true) as Talretec.Controls.Widgets.Slider;
				Talretec.Controls.Widgets.Spin seascapeDetailSpin = widget.Find("IDC_ArtDetailSpin", true) as Talretec.Controls.Widgets.Spin;
				Talretec.Controls.Widgets.Label seascapeDetailLabel = widget.Find("IDC_ArtDetailLabel", true) as Talretec.Controls.Widgets.Label;
				if (seascapeDetailSlider == null || seascapeDetailSpin == null || seascapeDetailLabel == null)
				{
					artEffectSet.Dispose();
					artEffectSet = null;
					imageEffectSet = null;
					return;
				}
				if (artEffectSet.ItemExist(40972))
				{
					seascapeDetailSlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					seascapeDetailSpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					seascapeDetailLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					//获取海景艺术效果的细节
					seascapeDetailSlider.Value = artEffectSet.GetUInt(40972);
					seascapeDetailSpin.Value = artEffectSet.GetUInt(40972);
				}
			}
			else if (artEffect == (UInt32)Hcl.Plotter.ArtEffectType.IEA_ArtEffectType_Smudge)
			{
				// Smudge reuses the film grain size controls and reads item 40970.
				Talretec.Controls.Widgets.Slider filmGrainSizeSlider = widget.Find("IDC_ArtFilmGrainSizeSlider", true) as Talretec.Controls.Widgets.Slider;
				Talretec.Controls.Widgets.Spin filmGrainSizeSpin = widget.Find("IDC_ArtFilmGrainSizeSpin", true) as Talretec.Controls.Widgets.Spin;
				Talretec.Controls.Widgets.Label filmGrainSizeLabel = widget.Find("IDC_ArtFilmGrainSizeLabel", true) as Talretec.Controls.Widgets.Label;
				if (filmGrainSizeSlider == null || filmGrainSizeSpin == null || filmGrainSizeLabel == null)
				{
					artEffectSet.Dispose();
					artEffectSet = null;
					imageEffectSet = null;
					return;
				}
				if (artEffectSet.ItemExist(40970))
				{
					filmGrainSizeLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					filmGrainSizeSlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					filmGrainSizeSpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					//获取颗粒大小
					filmGrainSizeSlider.Value = artEffectSet.GetUInt(40970);
					filmGrainSizeSpin.Value = artEffectSet.GetUInt(40970);
				}
			}
			else if (artEffect == (UInt32)Hcl.Plotter.ArtEffectType.IEA_ArtEffectType_GlowingEdges)
			{
				Talretec.Controls.Widgets.Slider glowingEdgesSmoothnessSlider = widget.Find("IDC_ArtSmoothnessSlider", true) as Talretec.Controls.Widgets.Slider;
				Talretec.Controls.Widgets.Spin glowingEdgesSmoothnessSpin = widget.Find("IDC_ArtSmoothnessSpin", true) as Talretec.Controls.Widgets.Spin;
				Talretec.Controls.Widgets.Label glowingEdgesSmoothnessLabel = widget.Find("IDC_ArtSmoothnessLabel", true) as Talretec.Controls.Widgets.Label;
				if (glowingEdgesSmoothnessSlider == null || glowingEdgesSmoothnessSpin == null || glowingEdgesSmoothnessLabel == null)
				{
					artEffectSet.Dispose();
					artEffectSet = null;
					imageEffectSet = null;
					return;
				}
				if (artEffectSet.ItemExist(40973))
				{
					glowingEdgesSmoothnessSlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					glowingEdgesSmoothnessSpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					glowingEdgesSmoothnessLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					//获取发光边缘艺术效果的平滑度
					glowingEdgesSmoothnessSlider.Value = artEffectSet.GetUInt(40973);
					glowingEdgesSmoothnessSpin.Value = artEffectSet.GetUInt(40973);
				}
			}
			else if (artEffect == (UInt32)Hcl.Plotter.ArtEffectType.IEA_ArtEffectType_TexturedBrush)
			{
				Talretec.Controls.Widgets.Slider texturedBrushDistanceSlider = widget.Find("IDC_ArtDistanceSlider", true) as Talretec.Controls.Widgets.Slider;
				Talretec.Controls.Widgets.Spin texturedBrushDistanceSpin = widget.Find("IDC_ArtDistanceSpin", true) as Talretec.Controls.Widgets.Spin;
				Talretec.Controls.Widgets.Label texturedBrushDistanceLabel = widget.Find("IDC_ArtDistanceLabel", true) as Talretec.Controls.Widgets.Label;

				Talretec.Controls.Widgets.Slider texturedBrushAngleSlider = widget.Find("IDC_ArtAngleSlider", true) as Talretec.Controls.Widgets.Slider;
				Talretec.Controls.Widgets.Spin texturedBrushAngleSpin = widget.Find("IDC_ArtAngleSpin", true) as Talretec.Controls.Widgets.Spin;
				Talretec.Controls.Widgets.Label texturedBrushAngleLabel = widget.Find("IDC_ArtAngleLabel", true) as Talretec.Controls.Widgets.Label;

				if (texturedBrushDistanceSlider == null || texturedBrushDistanceSpin == null || texturedBrushDistanceLabel == null ||
					texturedBrushAngleSlider == null || texturedBrushAngleSpin == null || texturedBrushAngleLabel == null)
				{
					artEffectSet.Dispose();
					artEffectSet = null;
					imageEffectSet = null;
					return;
				}

				if (artEffectSet.ItemExist(40974))
				{
					texturedBrushDistanceSlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					texturedBrushDistanceSpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					texturedBrushDistanceLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					//获取纹理化笔刷艺术效果的距离
					texturedBrushDistanceSlider.Value = artEffectSet.GetUInt(40974);
					texturedBrushDistanceSpin.Value = artEffectSet.GetUInt(40974);
				}
				if (artEffectSet.ItemExist(40975))
				{
					texturedBrushAngleSlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					texturedBrushAngleSpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					texturedBrushAngleLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					//获取纹理化笔刷艺术效果的角度
					texturedBrushAngleSlider.Value = artEffectSet.GetFloat(40975);
					texturedBrushAngleSpin.Value = artEffectSet.GetFloat(40975);
				}
			}
			else if (artEffect == (UInt32)Hcl.Plotter.ArtEffectType.IEA_ArtEffectType_Poster)
			{
				Talretec.Controls.Widgets.Slider posterPrintOutFrequencySlider = widget.Find("IDC_ArtPrintOutFrequencySlider", true) as Talretec.Controls.Widgets.Slider;
				Talretec.Controls.Widgets.Spin posterPrintOutFrequencySpin = widget.Find("IDC_ArtPrintOutFrequencySpin", true) as Talretec.Controls.Widgets.Spin;
				Talretec.Controls.Widgets.Label posterPrintOutFrequencyLabel = widget.Find("IDC_ArtPrintOutFrequencyLabel", true) as Talretec.Controls.Widgets.Label;
				if (posterPrintOutFrequencySlider == null || posterPrintOutFrequencySpin == null || posterPrintOutFrequencyLabel == null)
				{
					artEffectSet.Dispose();
					artEffectSet = null;
					imageEffectSet = null;
					return;
				}
				if (artEffectSet.ItemExist(40976))
				{
					posterPrintOutFrequencySlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					posterPrintOutFrequencySpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					posterPrintOutFrequencyLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					//获取海报艺术效果的渐变数
					posterPrintOutFrequencySlider.Value = artEffectSet.GetUInt(40976);
					posterPrintOutFrequencySpin.Value = artEffectSet.GetUInt(40976);
				}
			}
			else if (artEffect == (UInt32)Hcl.Plotter.ArtEffectType.IEA_ArtEffectType_Watercolor)
			{
				Talretec.Controls.Widgets.Slider watercolorRadiusSlider = widget.Find("IDC_ArtWaterColorRadiusSlider", true) as Talretec.Controls.Widgets.Slider;
				Talretec.Controls.Widgets.Spin watercolorRadiusSpin = widget.Find("IDC_ArtWaterColorRadiusSpin", true) as Talretec.Controls.Widgets.Spin;
				Talretec.Controls.Widgets.Label watercolorRadiusLabel = widget.Find("IDC_ArtWaterColorRadiusLabel", true) as Talretec.Controls.Widgets.Label;

				Talretec.Controls.Widgets.Slider watercolor_brushSize_slider = widget.Find("IDC_ArtBrushSizeSlider", true) as Talretec.Controls.Widgets.Slider;
				Talretec.Controls.Widgets.Spin watercolor_brushSize_spin = widget.Find("IDC_ArtBrushSizeSpin", true) as Talretec.Controls.Widgets.Spin;
				Talretec.Controls.Widgets.Label watercolor_brushSize_label = widget.Find("IDC_ArtBrushSizeLabel", true) as Talretec.Controls.Widgets.Label;

				if (watercolorRadiusSlider == null || watercolorRadiusSpin == null || watercolorRadiusLabel == null ||
					watercolor_brushSize_slider == null || watercolor_brushSize_spin == null || watercolor_brushSize_label == null)
				{
					artEffectSet.Dispose();
					artEffectSet = null;
					imageEffectSet = null;
					return;
				}
				if (artEffectSet.ItemExist(40977))
				{
					watercolorRadiusSlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					watercolorRadiusSpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					//获取水彩艺术效果的半径
					watercolorRadiusSlider.Value = artEffectSet.GetUInt(40977);
					watercolorRadiusSpin.Value = artEffectSet.GetUInt(40977);
					watercolorRadiusLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
				}
				if (artEffectSet.ItemExist(40978))
				{
					watercolor_brushSize_slider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					watercolor_brushSize_spin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					//获取水彩艺术效果的笔刷大小
					watercolor_brushSize_slider.Value = artEffectSet.GetUInt(40978);
					watercolor_brushSize_spin.Value = artEffectSet.GetUInt(40978);
					watercolor_brushSize_label.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
				}
			}
			else if (artEffect == (UInt32)Hcl.Plotter.ArtEffectType.IEA_ArtEffectType_PencilSketch)
			{
				Talretec.Controls.Widgets.Slider pencil_Sketch_brushSize_slider = widget.Find("IDC_ArtSketchBrushSizeSlider", true) as Talretec.Controls.Widgets.Slider;
				Talretec.Controls.Widgets.Spin pencil_Sketch_brushSize_spin = widget.Find("IDC_ArtSketchBrushSizeSpin", true) as Talretec.Controls.Widgets.Spin;
				Talretec.Controls.Widgets.Label pencil_Sketch_brushSize_label = widget.Find("IDC_ArtSketchBrushSizeLabel", true) as Talretec.Controls.Widgets.Label;
				if (pencil_Sketch_brushSize_slider == null || pencil_Sketch_brushSize_spin == null || pencil_Sketch_brushSize_label == null)
				{
					artEffectSet.Dispose();
					artEffectSet = null;
					imageEffectSet = null;
					return;
				}
				if (artEffectSet.ItemExist(40981))
				{
					pencil_Sketch_brushSize_slider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					pencil_Sketch_brushSize_spin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					pencil_Sketch_brushSize_label.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					//获取铅笔画艺术效果的笔刷大小
					pencil_Sketch_brushSize_slider.Value = artEffectSet.GetUInt(40981);
					pencil_Sketch_brushSize_spin.Value = artEffectSet.GetUInt(40981);
				}
			}
			else if (artEffect == (UInt32)Hcl.Plotter.ArtEffectType.IEA_ArtEffectType_Cutout)
			{
				Talretec.Controls.Widgets.Slider cutoutSoftLevelSlider = widget.Find("IDC_ArtSoftnessSlider", true) as Talretec.Controls.Widgets.Slider;
				Talretec.Controls.Widgets.Spin cutoutSoftLevelSpin = widget.Find("IDC_ArtSoftnessSpin", true) as Talretec.Controls.Widgets.Spin;
				Talretec.Controls.Widgets.Label cutoutSoftLevelLabel = widget.Find("IDC_ArtSoftnessLabel", true) as Talretec.Controls.Widgets.Label;

				Talretec.Controls.Widgets.Slider cutoutBrightnessSlider = widget.Find("IDC_ArtWarmthSlider", true) as Talretec.Controls.Widgets.Slider;
				Talretec.Controls.Widgets.Spin cutoutBrightnessSpin = widget.Find("IDC_ArtWarmthSpin", true) as Talretec.Controls.Widgets.Spin;
				Talretec.Controls.Widgets.Label cutoutBrightnessLabel = widget.Find("IDC_ArtWarmthLabel", true) as Talretec.Controls.Widgets.Label;

				if (cutoutSoftLevelSlider == null || cutoutSoftLevelSpin == null || cutoutSoftLevelLabel == null ||
					cutoutBrightnessSlider == null || cutoutBrightnessSpin == null || cutoutBrightnessLabel == null)
				{
					artEffectSet.Dispose();
					artEffectSet = null;
					imageEffectSet = null;
					return;
				}

				if (artEffectSet.ItemExist(40982))
				{
					cutoutSoftLevelSlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					cutoutSoftLevelSpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					cutoutSoftLevelLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					//获取剪切艺术效果的柔和级别
					cutoutSoftLevelSlider.Value = artEffectSet.GetUInt(40982);
					cutoutSoftLevelSpin.Value = artEffectSet.GetUInt(40982);
				}

				if (artEffectSet.ItemExist(40983))
				{
					cutoutBrightnessSlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					cutoutBrightnessSpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					cutoutBrightnessLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
					//获取剪切艺术效果的亮度
					cutoutBrightnessSlider.Value = artEffectSet.GetUInt(40983);
					cutoutBrightnessSpin.Value = artEffectSet.GetUInt(40983);
				}
			}

			// The normal exit frees artEffectSet the same way the early exits do.
			artEffectSet.Dispose();
			artEffectSet = null;
			imageEffectSet = null;
		}
	}

	/// <summary>
	/// Loads the crop offsets of the current transformation into the grid's left, top, right and
	/// bottom spins.
	/// </summary>
	class PictureCropGridUpdater : HclUpdater
	{
		protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
		{
			// A null widget also fails this cast, so this one check covers both cases.
			Talretec.Controls.Panels.Grid grid = widget as Talretec.Controls.Panels.Grid;
			if (grid == null) return;

			HclFrame frame = HclApp.Instance.Current;
			if (frame == null) return;

			HclAppModule.UIHelper helper = frame.GetUIHelper();
			if (helper == null) return;

			BriraTor.TalretecParameterSet parameterSet = helper.GetTransformationSet();
			if (parameterSet == null) return;

			{
				float reCropWidth;
				float reCropHeight;

				// Crop width and height must both exist. If either is missing, the grid is passed
				// to DonCareMaker.Set and no spin is touched.
				if (parameterSet.ItemExist(40970))
				{
					reCropWidth = parameterSet.GetFloat(40970);
				}
				else
				{
					DonCareMaker.Set(grid);
					parameterSet = null;
					return;
				}

				if (parameterSet.ItemExist(40971))
				{
					reCropHeight = parameterSet.GetFloat(40971);
				}
				else
				{
					DonCareMaker.Set(grid);
					parameterSet = null;
					return;
				}

				// Each side is filled on its own, so a missing spin or item leaves only that
				// side's value as it was.
				Talretec.Controls.Widgets.Spin leftSpin = grid.Find("IDC_Left", true) as Talretec.Controls.Widgets.Spin;
				if (leftSpin != null)
				{
					if (parameterSet.ItemExist(40972))
					{
						float left = parameterSet.GetFloat(40972);
						leftSpin.Value = left;
					}
				}

				Talretec.Controls.Widgets.Spin topSpin = grid.Find("IDC_Top", true) as Talretec.Controls.Widgets.Spin;
				if (topSpin != null)
				{
					if (parameterSet.ItemExist(40973))
					{
						float top = parameterSet.GetFloat(40973);
						topSpin.Value = top;
					}
				}

				Talretec.Controls.Widgets.Spin rightSpin = grid.Find("IDC_Right", true) as Talretec.Controls.Widgets.Spin;
				if (rightSpin != null)
				{
					if (parameterSet.ItemExist(40974))
					{
						float right = parameterSet.GetFloat(40974);
						rightSpin.Value = right;
					}
				}

				Talretec.Controls.Widgets.Spin bottomSpin = grid.Find("IDC_Bottom", true) as Talretec.Controls.Widgets.Spin;
				if (bottomSpin != null)
				{
					if (parameterSet.ItemExist(40975))
					{
						float bottom = parameterSet.GetFloat(40975);
						bottomSpin.Value = bottom;
					}
				}
			}
			parameterSet = null;
		}
	}


	/// <summary>
	/// Disabled while DocProxy.IsObjectSelected(1, false) holds for the current frame. Otherwise,
	/// or when there is no frame, the base rule decides.
	/// </summary>
	class LabelRotationUpdater : HclUpdater
	{
		//是否可用
		protected override bool OnIsEnabled()
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame != null && frame.DocProxy.IsObjectSelected(1, false))
			{
				return false;
			}
			return base.OnIsEnabled();
		}
	}

	/// <summary>
	/// Uses the same enable rule as LabelRotationUpdater, on a number editable updater.
	/// </summary>
	class ObjectRotationUpdater : HclNumberEditableUpdater
	{
		//是否可用
		protected override bool OnIsEnabled()
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame != null && frame.DocProxy.IsObjectSelected(1, false))
			{
				return false;
			}
			return base.OnIsEnabled();
		}
	}


	/// <summary>
	/// Width ratio spin, in percent. When it reads 100, its Max is recomputed from the width
	/// returned by GetFirstShapeWidth.
	/// </summary>
	class ShapeWidthRatioUpdater : HclNumberEditableUpdater
	{
		//绘制
		protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
		{
			// The widget must be both number editable and a Spin; anything else is left alone.
			if (!(widget is Talretec.Foundation.Interface.ITalretecNumberEditable)) return;

			Talretec.Controls.Widgets.Spin spin = widget as Talretec.Controls.Widgets.Spin;
			if (spin == null) return;

			HclFrame frame = HclApp.Instance.Current;
			if (frame == null) return;
			HclAppModule.UIHelper helper = frame.GetUIHelper();

			if (helper == null) return;
			// Base runs before the check, so the test below sees the value base left in the spin.
			base.OnUpdate(widget, flag);
			// Max changes only while the ratio is exactly 100.
			if (spin.Value == 100)
			{
				float width = helper.GetFirstShapeWidth();
				// Max is the largest percent that keeps width × Max / 100 within 36001756, cut to
				// a whole number. For example, a width of 7000000 gives 514.3, so Max = 514. A
				// zero width divides to infinity, and Truncate leaves it infinite.
				spin.Max = System.Math.Truncate(36001756f / width * 100);
			}

		}
	}
}
