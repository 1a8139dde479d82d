/*
 * Pairs an attachment name with the Guid Id that IObjectWithId requires.
 */
using TalviRex.Contracts.Next.Interfaces;
using System;

namespace TalviRex.Contracts.Next.Dtos
{
    public class AttachmentV1ApiDTO : IObjectWithId
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

    }
}
