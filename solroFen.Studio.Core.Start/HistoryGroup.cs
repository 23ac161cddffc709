namespace solroFen.Studio.Core.Start {
    /// <summary>
    /// Specifies the group the last sessions belong to.
    /// </summary>
    public enum HistoryGroup {
        /// <summary>
        /// Gets or sets the Pinned.
        /// </summary>
        Pinned,

        /// <summary>
        /// Gets or sets the sessions from today.
        /// </summary>
        Today,

        /// <summary>
        /// Gets or sets the sessions from yesterday.
        /// </summary>
        Yesterday,

        /// <summary>
        /// Gets or sets the sessions from this week.
        /// </summary>
        ThisWeek,

        /// <summary>
        /// Gets or sets the sessions from this month.
        /// </summary>
        ThisMonth,

        /// <summary>
        /// Gets or sets the sessions from older than this month.
        /// </summary>
        Older
    }
}
