/*
 * Defines the filter contract that the update flow calls. Prepare must be implemented. Every other
 * member has a default that reports nothing, such as a null list, false or a no-op exclusion, so
 * each filter overrides only what it supports.
 */
using System;

namespace EvriLor.Update.UpdateControl.Filter
{
	//====================================================
	// 인터페이스
	//====================================================
	internal abstract class FilterInterface
	{
		public abstract UpdateServerResult Prepare(Protocol.ProtocolBase protocol);
		public virtual ProductListBase GetProductList() { return null; }
		public virtual ExternalPackageListBase GetPackageList() { return null; }
		public virtual bool GetSelfUpdate() { return false; }
		public virtual bool GetOnlySelfUpdate() { return false; }
		public virtual bool IsSameVersion(Protocol.ProtocolBase protocol) { return false; }
		public virtual void ExceptItem(Object removeSelect, bool except) { }
	}
}
