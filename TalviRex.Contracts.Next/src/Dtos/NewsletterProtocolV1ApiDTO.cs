/*
 * One log entry tied to a newsletter through NewsletterId, classified by LogType and described by
 * free text.
 */
using System;
using TalviRex.Contracts.Next.Dtos.SubDtos;
using TalviRex.Contracts.Next.Interfaces;

namespace TalviRex.Contracts.Next.Dtos
{
    public class NewsletterProtocolV1ApiDTO : IObjectWithId
    {
        public Guid Id { get; set; }

        public Guid NewsletterId { get; set; }

        public DateTime CreatedAt { get; set; }

        public LogTypeV1ApiDTO LogType { get; set; }

        public string Description { get; set; }
    }
}
