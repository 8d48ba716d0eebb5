namespace WelviDor.Data.Model {
    /// <summary>
    /// 展示默认
    /// </summary>
    public enum NotifyDefaults {
        /// <summary>
        /// 所有的
        /// </summary>
        All = -1,
        /// <summary>
        /// 声音
        /// </summary>
        Sound = 1, 
        /// <summary>
        /// 震动
        /// </summary>
        Vibrate = 2,
        /// <summary>
        /// 灯光
        /// </summary>
        Lights = 4
    }
}
