/*
 * Base class for every command actor. Run first calls the OnInit hook, then the subclass's OnRun,
 * and asks the framework to update only when OnRun succeeds.
 */
using System;
using Talretec.Controls;

namespace Hocr.Actor
{
    internal class HocrActor : IActor, IDisposable
    {
        /// <summary>
        /// Shared by all actors and overwritten on each Run, so it reflects only the most recent
        /// init result.
        /// </summary>
        protected static bool s_IsInit = false;
        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed == true)
                return;

            disposed = true;
        }

        public bool Run(RunEventArgs args)
        {
            // 초기화.
            s_IsInit = Init();
            // A failed OnInit skips OnRun entirely and returns false without the framework update.
            if (s_IsInit == false)
                return false;

            bool nRet = OnRun(args);
            
            if(nRet == true)
                HocrApp.Framework.Update(1024, false);

            return nRet;
        }

        protected virtual bool OnInit() // 내부 초기화.
        {
            return true;
        }

        protected virtual bool OnRun(RunEventArgs args) // Run객체 별 작업 실행.
        {
            return true;
        }

        /// <summary>
        /// 액터 (Run객체) 속성 초기화.
        /// </summary>
        /// <returns></returns>
        private bool Init()
        {
            return OnInit();
        }
    }
}
