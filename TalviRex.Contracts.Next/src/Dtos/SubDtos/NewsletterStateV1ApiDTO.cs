namespace TalviRex.Contracts.Next.Dtos.SubDtos
{
    /// <summary>
    /// Newsletter state version 1
    /// </summary>
    public enum NewsletterStateV1ApiDTO
    {
        /// <summary>
        /// Draft
        /// </summary>
        Draft = 1,

        /// <summary>
        /// Scheduled
        /// </summary>
        Scheduled = 2,

        /// <summary>
        /// Sent
        /// </summary>
        Sent = 3
    }
}
