/*
 * Tile image setting for text; it only points the inherited actionID at TextSetTileStyle, the same
 * action SetTextTileStyleActor uses.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;


using HclAppModule;
using Hcl;
using Hcl.Actor;
using Hcl.Actor.Office;
using BriraTor;

namespace Hcl.Actor.Shape
{
	/// <summary>
	/// 텍스트외곽선-그림이나 질감, 채우기 이미지 설정
	/// </summary>
	class TextImageTileWidgetSetActor : ImageTileWidgetSetActor
	{
		public TextImageTileWidgetSetActor()
		{
			actionID = (int)ActionID.TextSetTileStyle;
		}
	}
}
