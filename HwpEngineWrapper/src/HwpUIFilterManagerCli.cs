/*
 * A process-wide object reached only through GetInstance, since the constructor is private; its
 * one operation hands a dialog's UI description to the engine's filters. Dispose releases nothing.
 */
using System;

using System.Runtime.ExceptionServices;

namespace HwpEngineWrapper
{
	public class HwpUIFilterManagerCli : IDisposable
	{
        static HwpUIFilterManagerCli s_instance = null;
        static public HwpUIFilterManagerCli GetInstance()
        {
            if (s_instance == null) {
                s_instance = new HwpUIFilterManagerCli();
            }

            return s_instance;
        }

        private HwpUIFilterManagerCli()
        {
        }

        /// <summary>
        /// Hands the dialog's UI description (json) to the engine's UI filters; true when a filter
        /// changed it.
        /// </summary>
        public bool GetDialogUI(int id, string json)
        {
            // json is a value parameter, so whatever the filter writes through ref stays inside
            // this method; the caller gets only the returned flag.
            return HwpEngine.ApplyDialogUIFilter(id, ref json);
        }

        ~HwpUIFilterManagerCli()
        {
            Dispose(false);
        }

        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
