using System;
using System.Collections.Generic;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Version information
    /// </summary>
    public class VersionInfoV1ApiDTO
    {
        /// <summary>
        /// App version
        /// </summary>
        public string AppVersion { set; get; }

        /// <summary>
        /// Api version
        /// </summary>
        public string ApiVersion { set; get; }

        /// <summary>
        /// API versions which are supported
        /// </summary>
        public List<ApiVersionInfoV1ApiDTO> ApiVersions { set; get; }
    }
}
