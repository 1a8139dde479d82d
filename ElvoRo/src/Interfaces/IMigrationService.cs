/*
 * Reads the migration state DTO, possibly null, and runs a migration returning a bool.
 */
using TalviRex.Contracts.Next.Dtos.SubDtos;

namespace ElvoRo.Interfaces;

public interface IMigrationService
{
    Task<MigrationStateV1ApiDTO?> GetMigrationState();

    Task<bool> Migrate();
}
