/*
 * Holds an appointment for a branch, with all-day flag and optional title; start and end go
 * through TrySpecifyUtcKind on every write and again on every read.
 */
using SyncServer.Contracts.Entities;

namespace ElvoRo.Database.V2.Entities
{
    public class AppointmentEntityV2 : EntityBaseV2
    {
        public Guid BranchId { get; set; }

        private DateTime _start;
        public DateTime Start
        {
            // Applying the helper on read as well covers values that reached the field without
            // passing through the setter.
            get => FixDateTimeKindService.TrySpecifyUtcKind(_start);
            set => _start = FixDateTimeKindService.TrySpecifyUtcKind(value);
        }

        private DateTime _end;
        public DateTime End
        {
            get => FixDateTimeKindService.TrySpecifyUtcKind(_end);
            set => _end = FixDateTimeKindService.TrySpecifyUtcKind(value);
        }

        public bool AllDay { get; set; }

        public string? Title { get; set; }
    }
}
