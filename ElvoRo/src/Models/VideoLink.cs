/*
 * Plain data for a video link: an id, a name, a description and a URL.
 */
using Mapster;
using System;

namespace ElvoRo.Models
{
    public class VideoLink
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Url { get; set; }
    }
}
