/*
 * Base for UI actions: Run calls the OnInit hook and stores its result in a flag shared by all
 * actors, then calls OnRun. Only when OnRun returns true is Framework.Update called, with 1 << 10
 * = 1024.
 */
using System;

using Talretec.Controls;

namespace Hocr.Actor;

internal class HocrActor : IActor, IDisposable
{
	protected static bool s_IsInit = false;

	private bool disposed = false;

	public void Dispose()
	{
		Dispose(true);
	}
	protected virtual void Dispose(bool disposing)
	{
		if (disposed)
			return;

		disposed = true;
	}

	public bool Run(RunEventArgs args)
	{
		s_IsInit = Init();
		if (s_IsInit == false)
			return false;

		bool ret = OnRun(args);
		if (ret == true)
		{
			const int Update_VscrollControl = 1 << 10;
			HocrApp.Framework.Update(Update_VscrollControl);
		}

		return ret;
	}

	protected virtual bool OnInit()
	{
		return true;
	}

	protected virtual bool OnRun(RunEventArgs args)
	{
		return true;
	}

	private bool Init()
	{
		return OnInit();
	}
}
