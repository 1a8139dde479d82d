namespace TalviRex.Contracts.Next.Dtos.SubDtos
{
    /// <summary>
    /// Migration state version 1
    /// </summary>
    public enum MigrationStateV1ApiDTO
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,

        /// <summary>
        /// Pending
        /// </summary>
        Pending = 1,

        /// <summary>
        /// Started
        /// </summary>
        Started = 2,

        /// <summary>
        /// Aborted
        /// </summary>
        Aborted = 3,

        /// <summary>
        /// Finished
        /// </summary>
        Finished = 4,
    }
}
