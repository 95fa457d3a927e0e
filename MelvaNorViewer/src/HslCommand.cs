namespace Hsl
{
    /// <summary>
    /// HslCommandFactory 클래스
    /// </summary>
    internal sealed class HslCommandFactory : Talretec.Frame.ICommandFactory
    {
        #region Public Methods
        /// <summary>
        /// Create 메서드(HShow용 커맨드 생성)
        /// </summary>
        /// <param name="commandName">커맨드이름</param>
        /// <returns>Command</returns>
        public Talretec.Controls.Command Create(string commandName)
        {
            return HslCommand.Create(commandName);
        }
        #endregion
    }

    /// <summary>
    /// HslCommand 클래스
    /// </summary>
    internal sealed class HslCommand : Talretec.Controls.Command
    {
        #region Public Properties
        /// <summary>
        /// 액션 ID
        /// </summary>
        public int ActionId { get; set; }

        /// <summary>
        /// ParameterSet ID
        /// </summary>
        public int ParameterSetId { get; set; }

        /// <summary>
        /// 다이얼로그 이름
        /// </summary>
        public string DlgName { get; set; }

        /// <summary>
        /// 레이아웃 체크 여부 플래그
        /// </summary>
        public bool IsCheckLayout { get; set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// Create 메서드
        /// </summary>
        /// <param name="commandName">커맨드이름</param>
        /// <returns>HslCommand</returns>
        public static HslCommand Create(string commandName)
        {
            HslCommand cmd = new HslCommand();
            cmd.Init(commandName);

            return cmd;
        }

        /// <summary>
        /// 초기화
        /// </summary>
        /// <param name="name">커맨드이름</param>
        protected override void Init(string name)
        {
            base.Init(name);
            // Layout checking is on by default, so a command stays layout-checked unless Set
            // passes false.
            this.IsCheckLayout = true;
        }

        /// <summary>
        /// Command의 Execute가 가능할 지 않을지를 판단하여 명령 사용 유무를 결정하는 프로퍼티
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                // Without a current frame no command is enabled, including ones whose ActionId is
                // -1.
                HslFrame frame = HslApp.Instance.Current;
                if (frame == null)
                {
                    return false;
                }

                // An ActionId of -1 marks a command with no frame action behind it, so it is
                // enabled whenever a frame exists.
                if (this.ActionId == -1)
                {
                    return true;
                }

                // IsCheckLayout defaults to true in Init; Set in the command manager can clear it
                // per command.
                return frame.IsEnabledAction(this.ActionId, this.IsCheckLayout);
            }
            set
            {
                base.IsEnabled = value;
            }
        }

        /// <summary>
        /// 포커스를 메인으로 변경하는 여부 플래그
        /// </summary>
        public bool IsFocusToMain { get; set; }

        /// <summary>
        /// DRM 체크 Execute 처리
        /// </summary>
        /// <param name="aID">ActionID</param>
        /// <returns>bool</returns>
        public bool IsDRMCheckExecute(int aID = -1)
        {
           HslFrame frame = HslApp.Instance.Current;
           if (frame == null)
           {
              return false;
           }

           // The default of -1 means "use this command's own ActionId".
           if (aID == -1)
           {
              aID = this.ActionId;
           }

           // Positive ids are checked by number; zero or -1 falls back to a check by command name,
           // so unmapped commands are still passed through the DRM check.
           if (aID > 0)
           {
              return HslAppModule.HslDRMManagerProxy.GetInstance().CheckActionExecute(aID, frame.FrameWindow.GetWindowHandle(true));
           }
           else
           {
              return HslAppModule.HslDRMManagerProxy.GetInstance().CheckActionExecute(this.Name, frame.FrameWindow.GetWindowHandle(true));
           }
        }

        #endregion
    }
}
