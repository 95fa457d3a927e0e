/*
 * Builds an XTreeView from an XML node named XTreeView, applying its command, container type,
 * optional default size and widget attributes, then attaching an optional TreeAgent child whose
 * Commanding event triggers the tree's clipboard copy.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Frame;
using Talretec.Frame.Loader;
using Talretec.Frame.UxXml;
using System.Xml;

namespace Hwp.XControl
{
	public class XTreeViewLoader : ViewLoader
	{
		public XTreeViewLoader(FrameEngine frameEngine)
			: base(frameEngine)
		{
		}

		public override View Load(XmlNode node, ContainerType containerType = Talretec.Controls.ContainerType.None, params object[] args)
		{
			if (node == null || "XTreeView" != node.Name)
				return null;

			XTreeView treeView = XTreeView.Create(FrameEngine.ControlEngine);

			Talretec.Controls.Widgets.TreeAgent agent = null;

			Command command = FrameEngine.CommandManager.GetCommand(Loader.ConvertString(node.Attributes[AttributeName.Command]));
			var defaultWidth = Loader.ConvertDouble(node.Attributes[AttributeName.DefaultWidth]);
			var defaultHeight = Loader.ConvertDouble(node.Attributes[AttributeName.DefaultHeight]);

			SetWidgetAttrs(treeView, node);
			treeView.CommandRef = command;
			treeView.ContainerType = containerType;
			// Default sizes are set only when the attribute is present, leaving the view's own
			// defaults otherwise.
			if (defaultWidth.HasValue)
				treeView.DefaultWidth = defaultWidth;
			if (defaultHeight.HasValue)
				treeView.DefaultHeight = defaultHeight;
			if (HasChildNodes(node))
			{
				agent = null;

				foreach (XmlNode child in node.ChildNodes)
				{
					if (IsIgnoringNode(child))
						continue;

					switch (child.Name)
					{
						case ElementName.TreeAgent:
							agent = TreeAgent.Create(FrameEngine.ControlEngine, treeView);
							// The command variable is reused for the agent after the tree already
							// took its own; if several TreeAgent children exist, the last one
							// created is kept.
							command = FrameEngine.CommandManager.GetCommand(Loader.ConvertString(child.Attributes[AttributeName.Command]));
							SetWidgetAttrs(agent, child);
							agent.CommandRef = command;
							break;
					}
				}
			}

			treeView.TreeAgent = agent;

			if (agent != null)
			{
				agent.Commanding += treeView.OnAgentCommand;
			}

			return treeView;
		}
	}
}
