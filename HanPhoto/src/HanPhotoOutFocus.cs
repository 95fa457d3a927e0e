/*
 * Passes an update flag straight to the shared photo frame's Update.
 */
namespace HanPhoto
{
	using Talretec.Controls;
	using Talretec.Controls.Views;

	class HanPhotoOutFocus
	{
		void Update(int flag)
		{
			HanPhotoApp.Instance.HanPhotoFrame.Update(flag);
		}
	}
}
