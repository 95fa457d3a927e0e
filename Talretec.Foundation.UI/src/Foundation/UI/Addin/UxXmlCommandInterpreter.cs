namespace Talretec.Foundation.UI.Addin
{
    using System;
    using Talretec.Controls;
    using Talretec.Frame;

    /// <summary>
    /// 프레임엔진에 사용되는 UxXml 명령 탑재자(thread safe하지 않음)
    /// </summary>
    public sealed class UxXmlCommandInterpreter : IDisposable
    {
        #region Properties.................................................................
        /// <summary>
        /// UxXml 명령 목록
        /// </summary>
        private System.Collections.Generic.Dictionary<string, UI.Addin.IUxXmlCommand> uxXmlCommands;

        /// <summary>
        /// UxXml 명령 목록
        /// </summary>
        private System.Collections.Generic.Dictionary<string, UI.Addin.IUxXmlCommand> UxXmlCommands
        {
            // Lazily creates the cache, so it comes back empty after Dispose instead of failing.
            get
            {
                this.uxXmlCommands = this.uxXmlCommands ?? new System.Collections.Generic.Dictionary<string, UI.Addin.IUxXmlCommand>();
                return this.uxXmlCommands;
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// 현재 인스턴스가 사용 중인 모든 리소스를 소멸시키고 관리되지 않는 리소스를 해제합니다.
        /// </summary>
        public void Dispose()
        {
            // Only drops the cache. A later Interpret still works and builds fresh command
            // instances.
            this.uxXmlCommands = null;
        }
        #endregion

        #region Public Method..............................................................
        /// <summary>
        /// 명령어를 해석하여 명령어 인터페이스를 통해 명령을 수행합니다.
        /// </summary>
        /// <param name="frameEngine">프레임에진 객체 포인터</param>
        /// <param name="adapter">Addin 명령을 위한 Adapter 객체 포인터</param>
        /// <param name="expression">명령 문자열</param>
        /// <returns>성공여부</returns>
        public bool Interpret(Talretec.Frame.FrameEngine frameEngine, AddinAdapter adapter, string expression)
        {
            UI.Addin.UxXmlCommandContext context = new UI.Addin.UxXmlCommandContext(expression);
            // An expression with no command part fails here, before any lookup or command
            // creation.
            if (context.Command == null)
            {
                return false;
            }

            UI.Addin.IUxXmlCommand command = this.GetUxXmlCommand(context.Command);
            if (command != null)
            {
                bool result = false;
                try
                {
                    // Any exception from the command is swallowed and reported as false, the same
                    // as a failed run.
                    result = command.Execute(frameEngine, adapter, context);
                }
                catch (Exception)
                {
                }

                return result;
            }

            return false;
        }
        #endregion

        #region Private Method.............................................................
        /// <summary>
        /// 명령 문자열에 해당하는 IUxXmlCommand 객체를 리턴합니다.
        /// 사전에 만들어진 IUxXmlCommand가 없으면 생성을 통해 만들어진 객체의 reference가 리턴됩니다.
        /// </summary>
        /// <param name="commandName">검색할 명령 문자열</param>
        /// <returns>IUxXmlCommand 객체</returns>
        private UI.Addin.IUxXmlCommand GetUxXmlCommand(string commandName)
        {
            UI.Addin.IUxXmlCommand foundCommand = null;
            // One instance per name is cached and reused for every later call, whatever engine and
            // adapter are passed, so commands should keep no per-call state.
            if (!this.UxXmlCommands.TryGetValue(commandName, out foundCommand))
            {
                switch (commandName)
                {
                    case "TalretecSetWorkspaceVisibility":
                        foundCommand = new UI.Addin.TalretecSetWorkspaceVisibility();
                        break;
                    case "TalretecLoadPage":
                        foundCommand = new UI.Addin.TalretecLoadPage();
                        break;
                    case "TalretecShowDialog":
                        foundCommand = new UI.Addin.TalretecShowDialog();
                        break;
                    default:
                        break;
                }

                // Unknown names are not cached, so each call with one runs the switch again and
                // returns null.
                if (foundCommand != null)
                {
                    this.UxXmlCommands.Add(commandName, foundCommand);
                }
            }

            return foundCommand;
        }
        #endregion
    }
}
