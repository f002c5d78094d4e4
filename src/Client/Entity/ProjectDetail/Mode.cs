namespace PELDEBEX.Client.Entity.ProjectDetail
{
    /// <summary>
    /// 枚举类
    /// </summary>
    public enum Mode
    {
        /// <summary>
        /// new
        /// </summary>
        New,
        /// <summary>
        /// load
        /// </summary>
        Load,
    }
}
