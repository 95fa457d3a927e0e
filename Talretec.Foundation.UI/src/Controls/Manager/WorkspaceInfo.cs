using Talretec.Foundation.Interface;

namespace Talretec.Controls.Manager
{
	/// <summary>
	/// Saved layout of one workspace panel, keyed by Id.
	/// </summary>
	public sealed class WorkspaceInfo
	{
		public WorkspaceInfo(string id)
		{
			this.Id = id;
			this.Dock = AttrType.Dock.Right;
			this.Floating = false;
			// NaN marks a position or size with no saved value, distinct from any real coordinate.
			this.FloatingX = double.NaN;
			this.FloatingY = double.NaN;
			this.FloatingWidth = double.NaN;
			this.FloatingHeight = double.NaN;
			this.DockingWidth = double.NaN;
			this.NeedToShowOnStart = false;
			// Stays -1 until a saved index is copied in.
			this.WorkspaceIndex = -1;
		}


		#region Ctrl ID
		public string Id { get; private set; }
		#endregion

		public AttrType.Dock Dock { get; set; }
		public bool Floating { get; set; }
		public double FloatingX { get; set; }
		public double FloatingY{ get; set; }
		public double FloatingWidth{ get; set; }
		public double FloatingHeight { get; set; }
		public double DockingWidth { get; set; }
		public bool NeedToShowOnStart { get; set; }
		// 사용자 정보 파일 호환성을 유지해야 하기 때문에, id가 뭔지 알 수 없는 컨트롤 정보를 맨 앞 혹은 맨 마지막에 보존하기 위한 정보.
		// NeedToShowOnStart 옵션 때문에, ws정보가 아직 만들어지지 않은 경우에 보여줘야할 수도 있다는 문제가 있으니.
		// 컨트롤바들은 UserConfig에서 이 인덱스에 따라 생성 및 삽입 된다.
		public int WorkspaceIndex { get; set; }
		/// <summary>
		/// Copies every field except Id, which stays fixed after construction.
		/// </summary>
		public void Copy(WorkspaceInfo info)
		{
			this.Dock = info.Dock;
			this.Floating = info.Floating;
			this.FloatingX = info.FloatingX;
			this.FloatingY = info.FloatingY;
			this.FloatingWidth = info.FloatingWidth;
			this.FloatingHeight = info.FloatingHeight;
			this.DockingWidth = info.DockingWidth;
			this.NeedToShowOnStart = info.NeedToShowOnStart;
            this.WorkspaceIndex = info.WorkspaceIndex;
		}
	}
}
