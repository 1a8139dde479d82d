/*
 * Registration steps: a QR code prefix, building a Registration from QR code and PIN, server
 * checks and registration, data sync, and policy agreement with device save.
 */
using Common.Interfaces;
using ElvoRo.Models;

namespace ElvoRo.Interfaces;

public interface IRegistrationService
{
    string QrCodePrefix { get; }

    Task<Registration> GetRegistrationFromQrCodeAsync(string qrCode, string qrCodePin);

    Task CheckServerAvailabilityAsync();

    Task RegisterDeviceByServerAsync(IUnitOfWork unitOfWork, Registration registration);

    Task<bool> SynchronizeDataAsync();

    Task AgreePolicyAndSaveDeviceAsync(IUnitOfWork unitOfWork);
}
