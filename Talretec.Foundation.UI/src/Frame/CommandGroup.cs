namespace Talretec.Frame
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// 커멘드 그룹: 이름, 캡션과 속한 커멘드 이름들.
    /// </summary>
    public sealed class CommandGroup : IDisposable
    {
        private List<string> commandNames = new List<string>();

        public string Name { get; set; }

        public string Caption { get; set; }

        /// <summary>
        /// 그룹에 속한 커멘드 이름 (추가한 순서).
        /// </summary>
        public IList<string> CommandNames
        {
            get { return this.commandNames; }
        }

        public void Add(string commandName)
        {
            this.commandNames.Add(commandName);
        }

        public void Dispose()
        {
            this.commandNames.Clear();
        }
    }
}
