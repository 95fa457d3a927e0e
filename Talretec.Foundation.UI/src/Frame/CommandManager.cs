/*
 * Holds the application's command table, built lazily on the first read of Commands from the
 * engine's XML loader and then extended with a second, deferred list. The deferred list loads at
 * once when the main window is a FrameWindowImpl or the control engine is in ActiveX mode.
 * Otherwise it loads on a background thread after the frame manager's first FirstFrameLoaded
 * event. Readers of Commands and of action-id lookups join that thread first, unless the app
 * command manager is in the middle of initialising. A name lookup that misses before the deferred
 * list is in triggers a synchronous load. A static name-to-flag table records forced IsCustom
 * values and applies them to loaded commands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Talretec.Controls;
using System.Windows;

namespace Talretec.Frame
{
    /// <summary>
    /// Command manager class
    /// </summary>
    public sealed class CommandManager : Controls.Manager.ICommandManagerSite, IDisposable
    {
        #region Declaration Part

        /// <summary>
        /// Backing field for CommandFactory; the getter fills it with a CommonCommandFactory on
        /// first read, and Dispose sets it back to null.
        /// </summary>
        private ICommandFactory commandFactory = null;

        /// <summary>
        /// Static, so a flag set through one manager is seen by every instance; created on the
        /// first SetIsCustom call and set to null by Dispose of any instance.
        /// </summary>
        private static Dictionary<string, bool> forcedIsCustomData = null;

        /// <summary>
        /// Background thread running LoadDelayCommands after the first frame loads; stays null when
        /// the deferred list is loaded synchronously.
        /// </summary>
        private System.Threading.Thread delayLoadThread = null;

        /// <summary>
        /// Set only after the deferred list has been merged; GetCommand uses it to decide whether a
        /// miss warrants a synchronous deferred load, and Init clears it so the next load repeats
        /// the merge.
        /// </summary>
        private bool isLoadedDelayCommands = false;

        /// <summary>
        /// check setting appcommand user action id command info.
        /// </summary>
        private bool IsSettingAppCommandInfo { get; set; }
		#endregion

		#region Property Part
		/// <summary>
		/// Command factory
		/// </summary>
		public ICommandFactory CommandFactory
		{
			// The getter is private, so outside code can replace the factory but never read it.
			private get
			{
				if (commandFactory == null)
				{
					commandFactory = new CommonCommandFactory();
				}
				return commandFactory;
			}
			set
			{
				// Null assignments are dropped, which keeps the lazily created default factory in
				// use.
				if (value == null) return;
				commandFactory = value;
			}
		}

        /// <summary> 
		/// Application command setting manager (.dll) 
		/// </summary> 
		public IAppCommandManager AppCommandManager { get; set; }

		/// <summary>
		/// Application DRM manager (.dll)
		/// </summary>
		public IAppDRMManager AppDRMManager { get; set; }

        /// <summary>
        /// Supplies the XML loader, the control engine and the frame manager used by every load
        /// step.
        /// </summary>
        private FrameEngine FrameEngine { get; set; }


        /// <summary>
        /// Null until the first Commands read and again after Init; LoadCommands replaces it with
        /// the loader's dictionary.
        /// </summary>
        private Dictionary<string, Controls.Command> commands = null;
        /// <summary>
        /// Command items
        /// </summary>
        public IDictionary<string, Controls.Command> Commands
        {
            get
            {
                // First access builds the table via InitInternal, which may also start or perform
                // the deferred load.
                if (this.commands == null)
                    this.InitInternal();

                // The join is skipped while InitCommands or InitDelayCommands runs, because those
                // may read Commands; if that read happened on the delay thread itself, joining
                // would wait on the calling thread and never return.
                if (this.IsSettingAppCommandInfo == false && this.delayLoadThread != null && this.delayLoadThread.IsAlive == true)
                {
                    this.delayLoadThread.Join();
                }

                return this.commands;
            }

        }

        /// <summary>
        /// Dispose flag
        /// </summary>
        private bool disposed = false;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="engine">Imported engine</param>
        public CommandManager(FrameEngine engine)
        {
            // Only the engine is stored; nothing is loaded until Commands is first read.
            this.FrameEngine = engine;
        }
        #endregion

        #region Functions
        /// <summary>
		/// Clean up object
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Clean up object
		/// </summary>
		/// <param name="disposing">Determines whether it will clean up managed code</param>
		private void Dispose(bool disposing)
		{
			// A second Dispose call returns here and does nothing.
			if (disposed == true)
				return;

			if (disposing == true)
			{
				// Release unmanaged code
				AppCommandManager = null;
				AppDRMManager = null;
				// Release managed code
				if (this.commands != null)
				{
					// Each command is disposed before the table is cleared and dropped.
					foreach (Controls.Command command in this.commands.Values)
					{
						command.Dispose();
					}
					this.commands.Clear();
					this.commands = null;
				}
				this.commandFactory = null;
				// Clearing the static table also drops flags set through other CommandManager
				// instances.
				CommandManager.forcedIsCustomData = null;
                this.FrameEngine = null;
                if (this.delayLoadThread != null)
                {
                    if (this.delayLoadThread.IsAlive == true)
                    {
                        // Any exception raised while stopping the thread is swallowed so the rest
                        // of disposal completes.
                        try { this.delayLoadThread.Abort(); }
                        catch { }
                    }
                    this.delayLoadThread = null;
                }
            }

			disposed = true;
		}

        /// <summary>
        /// 명령을 반환합니다.
        /// </summary>
        /// <param name="commandName">명령 이름</param>
        /// <returns>명령 반환</returns>
        public Controls.Command GetCommand(string commandName)
        {
            // A null or empty name returns null without touching Commands, so it never triggers a
            // load.
            if (string.IsNullOrEmpty(commandName) == true)
                return null;

            Controls.Command command = null;
            // Reading Commands here may build the table and wait for the delay thread.
            if (this.Commands.TryGetValue(commandName, out command) == true)
                return command;

            // On a miss before the deferred merge, the deferred list is loaded on the calling
            // thread and the lookup retried once; for example, a name found only in the deferred
            // list, asked for before any frame has loaded, is found on this second try.
            if (this.isLoadedDelayCommands == false)
            {
                this.LoadDelayCommands();
                if (this.Commands.TryGetValue(commandName, out command) == true)
                    return command;
            }

            return null;
        }

        /// <summary>
        /// Action id로 명령을 조회합니다.
        /// </summary>
        public Controls.Command GetCommand(int actionId)
        {
            if (this.AppCommandManager != null)
            {

                // Same join rule as the Commands getter, so the app command manager answers only
                // after the deferred commands are in.
                if (this.IsSettingAppCommandInfo == false && this.delayLoadThread != null && this.delayLoadThread.IsAlive == true)
                {
                    this.delayLoadThread.Join();
                }

                // Without an app command manager the lookup falls through and returns null.
                return this.AppCommandManager.GetCommand(actionId);
            }

            return null;
        }

        /// <summary>
        /// 명령의 실행 모듈 이름을 반환합니다.
        /// </summary>
        /// <param name="commandName">명령 이름</param>
        /// <returns>실행 모듈 이름</returns>
        public string GetActorName(string commandName)
        {
            // Null when the name is empty or unknown, via GetCommand.
            Controls.Command command = this.GetCommand(commandName);
            if (command != null)
                return command.Actor;

            return null;
        }

        /// <summary>
		/// 해당 명령이 실행이 가능한지의 여부를 반환합니다.
		/// </summary>
		/// <param name="commandName">명령어 명</param>
		/// <returns>실행여부</returns>
        bool Controls.Manager.ICommandManagerSite.IsEnabled(string commandName)
		{
			Controls.Command command = this.GetCommand(commandName);
			// An unknown or empty command name is reported as not executable.
			if (command == null)
			{
				return false;
			}
			return command.IsEnabled;

            
        }

        /// <summary>
        /// DRM 실행 가능여부 체크 - 실행
        /// </summary>
        public bool CheckDRMExecute(Controls.Command command, Controls.Views.FrameWindow currentFrame)
        {
            // Each DRM check lets the action through when no DRM manager is set or the argument is
            // null.
            if(this.AppDRMManager == null)
                return true;
            if(command == null)
                return true;

            return this.AppDRMManager.CheckExecute(command, currentFrame);
        }

        /// <summary>
        /// DRM 실행 가능여부 체크 - Enable
        /// </summary>
        public bool CheckDRMEnable(Controls.Command command, int flag, Controls.Views.FrameWindow currentFrame)
        {
            if (this.AppDRMManager == null)
                return true;
            if (command == null)
                return true;

            return this.AppDRMManager.CheckEnable(command, flag, currentFrame);
        }

        /// <summary>
        /// DRM 파일 삽입 가능 여부 체크
        /// </summary>
        public bool CheckDRMInsertEnabled(string filename)
        {
            if (this.AppDRMManager == null)
                return true;
            if (filename == null)
                return true;

            return this.AppDRMManager.CheckInsertEnabled(filename);
        }

		/// <summary>
		/// 내부 리소스를 초기화합니다.
		/// </summary>
		public void Init()
		{
			// The table is dropped without disposing its commands; the next Commands read rebuilds
			// it through InitInternal.
			if (this.commands != null)
			{
				this.commands = null;
			}

			this.isLoadedDelayCommands = false;
		}

        /// <summary>
        /// 내부 커맨드를 로드합니다.
        /// </summary>
        public void InitInternal()
        {
            // Always reloads the base list, replacing any existing table.
            this.LoadCommands();

            // When the deferred list is already merged, nothing more is loaded or subscribed.
            if (this.isLoadedDelayCommands == true)
                return;

            // 메인 윈도우에서는 즉시 로딩들어감.
            if ((Application.Current != null && Application.Current.MainWindow is Controls.Native.FrameWindowImpl) || this.FrameEngine.ControlEngine.ActiveXMode == true)
            {
                this.LoadDelayCommands();
            }
            else
            {
                // The handler unsubscribes itself after the first event, so the deferred load
                // starts at most once per subscription.
                this.FrameEngine.FrameManager.FirstFrameLoaded += new EventHandler(FrameManager_FirstFrameLoaded);
            }
        }

		/// <summary>
		/// Command를 생성합니다.
		/// </summary>
		/// <param name="commandName">Command 이름</param>
		/// <returns>Command 인스턴스</returns>
		public Controls.Command CreateCommand(string commandName)
		{
			// The new command gets the control engine but is not added to the table.
			Controls.Command command = this.CommandFactory.Create(commandName);
			command.Engine = this.FrameEngine.ControlEngine;

			return command;
		}

		/// <summary>
		/// 프로토 타입2의 커맨드 핸들러에대한 커스텀 명령 여부를 저장한다.
		/// </summary>
		/// <param name="commandName">커맨드 명</param>
		/// <param name="isCustom">커스텀 명령 여부</param>
		public void SetIsCustom(string commandName, bool isCustom)
		{
			// Empty names are ignored, so no flag is stored under them.
			if (string.IsNullOrEmpty(commandName)) return;

			// An existing flag is overwritten; a new name is added, creating the static table on
			// first use.
			if (CommandManager.forcedIsCustomData != null && CommandManager.forcedIsCustomData.ContainsKey(commandName))
			{
				CommandManager.forcedIsCustomData[commandName] = isCustom;
			}
			else
			{
				if (CommandManager.forcedIsCustomData == null)
				{
					CommandManager.forcedIsCustomData = new Dictionary<string, bool>();
				}

				CommandManager.forcedIsCustomData.Add(commandName, isCustom);
			}

			// Only an already built table is updated; the GetCommand call here may still run the
			// synchronous deferred load on a miss.
			if (this.commands != null)
			{
				Controls.Command cmd = this.GetCommand(commandName);
				if (cmd != null)
				{
					cmd.IsCustom = isCustom;
				}
			}
		}

		/// <summary>
		/// 프로토 타입2의 커맨드 핸들러에대한 커스텀 명령 여부를 불러온다.
		/// </summary>
		/// <param name="commandName">커맨드 명</param>
		/// <returns>커스텀 명령 여부</returns>
		public Boolean? GetForcedIsCustom(string commandName)
		{
			// Null means no forced value was recorded, which is distinct from a stored false.
			if (string.IsNullOrEmpty(commandName))
			{
				return null;
			}

			if (CommandManager.forcedIsCustomData != null && CommandManager.forcedIsCustomData.ContainsKey(commandName))
			{
				return CommandManager.forcedIsCustomData[commandName];
			}

			return null;
		}

        private void LoadCommands()
        {
            // The loader's dictionary becomes the table itself.
            this.commands = this.FrameEngine.UxXmlLoader.LoadCommands();

            // app command manager를 통해 명령의 사용자 정보를 로드한다.
            if (this.AppCommandManager != null)
            {
                // The flag brackets InitCommands so Commands reads made during it skip the
                // delay-thread join.
                this.IsSettingAppCommandInfo = true;
                this.AppCommandManager.InitCommands();
                this.IsSettingAppCommandInfo = false;
            }
        }

        private void LoadDelayCommands()
        {
            // A null result returns before the flag is set, so a later miss in GetCommand tries
            // the deferred load again.
            Dictionary<string, Controls.Command> commands = this.FrameEngine.UxXmlLoader.LoadDelayCommands();
            if (commands == null)
                return;

            foreach(var item in commands)
            {
                // Names already in the table keep their entry; duplicates in the deferred list are
                // dropped.
                if (this.commands.ContainsKey(item.Key) == false)
                    this.commands.Add(item.Key, item.Value);
            }

            // Properties are loaded over the whole merged table, covering base and deferred
            // commands alike.
            this.FrameEngine.UxXmlLoader.LoadCommandProperty(this.commands, null);

            // Set before InitDelayCommands so the app command manager sees the merge as complete.
            this.isLoadedDelayCommands = true;

            if (this.AppCommandManager != null)
            {
                this.IsSettingAppCommandInfo = true;
                this.AppCommandManager.InitDelayCommands();
                this.IsSettingAppCommandInfo = false;
            }

            // The count is the deferred list's size, including any duplicates that were skipped.
            ProfileUtil.Current(commands.Count.ToString() + "개의 Command가 지연 목록으로부터 로드됨");
        }
        private void FrameManager_FirstFrameLoaded(object sender, EventArgs e)
        {
            // The thread starts only if a synchronous GetCommand miss has not already merged the
            // deferred list.
            if (this.isLoadedDelayCommands == false)
            {
                this.delayLoadThread = new System.Threading.Thread(this.LoadDelayCommands);
                this.delayLoadThread.IsBackground = true;
                this.delayLoadThread.Start();
            }
            // Removing with a new delegate works because delegates with the same target and method
            // compare equal.
            this.FrameEngine.FrameManager.FirstFrameLoaded -= new EventHandler(FrameManager_FirstFrameLoaded);
        }

        private void ExportCommandList()
        {
            if (this.commands == null)
                return;

            // The file goes to the current directory, named after the application name.
            string path = ".\\" + this.FrameEngine.ControlEngine.PathManager.AppName + "_CommandList.txt";
            StringBuilder builder = new StringBuilder();
            string caption = null;
            string desc = null;

            using (StreamWriter writer = new StreamWriter(path, false, Encoding.UTF8))
            {
                writer.WriteLine("명령 이름\t캡션\t상세설명");

                foreach (Controls.Command command in this.commands.Values)
                {
                    builder.Clear();

                    caption = command.Caption;
                    // Commands whose caption contains "IDS_" are left out; a description
                    // containing it is written as "없음", and newlines become spaces so each command
                    // stays on one tab-separated row.
                    if (caption.Contains("IDS_") == true)
                        continue;

                    desc = command.Desc;
                    desc = desc.Replace("\n", " ");
                    if (desc.Contains("IDS_") == true)
                        desc = "없음";

                    builder.AppendFormat("{0}\t{1}\t{2}", command.Name, caption, desc);
                    writer.WriteLine(builder.ToString());

                }
                writer.Close();
            }
        }
        #endregion

        #region nested class
        /// <summary>
        /// Default factory that builds a plain Command from the given name.
        /// </summary>
        private class CommonCommandFactory : ICommandFactory
        {
            public Controls.Command Create(string commandName)
            {
                return new Controls.Command(commandName);
            }
        }
        #endregion
    }
}
