/*
 * Plain data holder for one news item: publication and modification timestamps with offsets, a
 * link, a media reference, a title and two excerpt strings.
 */
using System;
using Newtonsoft.Json;

namespace ALSAVEX
{
    public class ActualitesClass
    {
        public DateTimeOffset date_gmt { get; set; }
        public DateTimeOffset modified_gmt { get; set; }
        public string link { get; set; }
        public string featured_media { get; set; }

        public string title { get; set; }
        public string excerpt { get; set; }

        public string excerpt_complete { get; set; }
    }
}
