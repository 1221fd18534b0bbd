/*
 * Plain holder of three settable strings: name, URL and location.
 */
namespace Obsalin
{
    public class DataList
    {
        public string Name { get; set; }
        public string Url { get; set; }
        public string Location { get; set; }
    }
}
