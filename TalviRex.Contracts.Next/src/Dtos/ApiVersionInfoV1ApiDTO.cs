/*
 * Describes one API version with plain settable values: the strings stay null and IsDeprecated
 * stays false until they are assigned.
 */
namespace TalviRex.Contracts.Next.Dtos
{
    public class ApiVersionInfoV1ApiDTO
    {
        /// <summary>
        /// API application version
        /// </summary>
        public string AppVersion { get; set; }

        public string ApiVersion { get; set; }
        public string UriPart { get; set; }
        public string Description { get; set; }
        public bool IsDeprecated { get; set; }
    }
}
