// Stand-in for the PexelsDotNetSDK package's models: the search answer as the JSON names it.
// Properties, not fields, because the app's XAML binds "source.tiny" and "source.large".
using System.Collections.Generic;

namespace PexelsDotNetSDK.Models
{
    public class PhotoPage
    {
        public List<Photo> photos { get; set; } = new List<Photo>();
    }

    public class Photo
    {
        public Source source { get; set; }
    }

    public class Source
    {
        public string tiny { get; set; }
        public string large { get; set; }
    }
}
