/*
 * Defines audiogram payloads in V1 and V2 generations. The two bases differ only by the
 * IsUtcDateTime mark on MeasuredOn. Create, update and plural refresh types add a CustomerId, and
 * single refresh types add nothing. Both bases use the same MeasurementV1ApiDTO list and expose
 * MeasuredOnFormated, which is derived from MeasuredOn.
 */
using TalviRex.Contracts.Next.Dtos.SubDtos;
using TalviRex.Contracts.Next.Interfaces;
using TalviRex.Contracts.Next.Validation;
using System;
using System.Collections.Generic;

namespace TalviRex.Contracts.Next.Dtos
{
    public abstract class AudiogramBaseV1ApiDTO : IObjectWithId
    {
        public Guid Id { get; set; }

        public DateTime MeasuredOn { get; set; }
        /// <summary>
        /// Has no setter, so callers cannot assign it. Each read calls
        /// DateFormatHelper.ConvertToLongGermanDate on the current MeasuredOn, so the text follows
        /// any later change to that date.
        /// </summary>
        public string MeasuredOnFormated => DateFormatHelper.ConvertToLongGermanDate(MeasuredOn);

        public List<MeasurementV1ApiDTO> Measurements { get; set; }
    }
    public abstract class AudiogramBaseV2ApiDTO : IObjectWithId
    {
        public Guid Id { get; set; }

        [IsUtcDateTime]
        public DateTime MeasuredOn { get; set; }
        public string MeasuredOnFormated => DateFormatHelper.ConvertToLongGermanDate(MeasuredOn);

        /// <summary>
        /// V2 reuses the V1 measurement type, so measurement entries have the same shape in both
        /// versions.
        /// </summary>
        public List<MeasurementV1ApiDTO> Measurements { get; set; }
    }

    public class AudiogramV1ApiDTO : AudiogramBaseV1ApiDTO
    {
        public Guid CustomerId { get; set; }
    }

    public class AudiogramCreateV1ApiDTO : AudiogramBaseV1ApiDTO
    {
        public Guid CustomerId { get; set; }
    }

    public class AudiogramUpdateV1ApiDTO : AudiogramBaseV1ApiDTO
    {
        public Guid CustomerId { get; set; }
    }

    public class AudiogramRefreshV1ApiDTO : AudiogramBaseV1ApiDTO
    {

    }

    public class AudiogramsRefreshV1ApiDTO
    {
        public Guid CustomerId { get; set; }
        public List<AudiogramRefreshV1ApiDTO> Audiograms { get; set; }
    }

    public class AudiogramCreateV2ApiDTO : AudiogramBaseV2ApiDTO
    {
        public Guid CustomerId { get; set; }
    }

    public class AudiogramUpdateV2ApiDTO : AudiogramBaseV2ApiDTO
    {
        public Guid CustomerId { get; set; }
    }

    public class AudiogramRefreshV2ApiDTO : AudiogramBaseV2ApiDTO
    {

    }

    public class AudiogramsRefreshV2ApiDTO
    {
        public Guid CustomerId { get; set; }
        public List<AudiogramRefreshV2ApiDTO> Audiograms { get; set; }
    }
}
