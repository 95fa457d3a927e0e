namespace PrineLix.Properties {
    
    
    internal sealed class Settings {
        /// <summary>
        /// 設定が更新されたときに発生するイベントを処理します。
        /// </summary>
        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {
        }
        
        /// <summary>
        /// 設定が保存されたときに発生するイベントを処理します。
        /// </summary>
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
        }
    }
}
