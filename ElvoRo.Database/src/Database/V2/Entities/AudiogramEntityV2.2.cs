/*
 * Records one audiogram: a measurement time run through TrySpecifyUtcKind on get and set, plus an
 * optional, possibly null list of Measurement values.
 */
using ElvoRo.Database.V2.Entities.SubEntities;
using SyncServer.Contracts.Entities;

namespace ElvoRo.Database.V2.Entities
{
    public class AudiogramEntityV2 : EntityBaseV2
    {
        private DateTime _measuredOn;
        public DateTime MeasuredOn
        {
            get => FixDateTimeKindService.TrySpecifyUtcKind(_measuredOn);
            set => _measuredOn = FixDateTimeKindService.TrySpecifyUtcKind(value);
        }
        public List<Measurement>? Measurements { get; set; }
    }
}
