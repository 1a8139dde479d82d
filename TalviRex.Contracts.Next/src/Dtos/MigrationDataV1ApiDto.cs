using System.ComponentModel.DataAnnotations;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Defines the <see cref="MigrationDataV1ApiDTO" />.
    /// </summary>
    public class MigrationDataV1ApiDTO
    {
        #region Methods

        /// <summary>
        /// Gets or sets the Data.
        /// </summary>
        [Required(ErrorMessage = "Ein Wert für das Feld Data ist erforderlich.")]
        [MinLength(1, ErrorMessage = "Das Feld Data muss ein byte[] type mit einer mindest länge von '1' sein.")]
        public byte[] Data { get; set; }

        #endregion
    }
}
