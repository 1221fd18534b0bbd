/*
 * Internal holder of name, URL and city strings, all filled by its one constructor.
 */
namespace Obsalin
{
    internal class addCity
    {
        public string name { get; set; }
        public string url { get; set; }
        public string city { get; set; }

        /// <summary>
        /// The properties stay settable after construction.
        /// </summary>
        public addCity(string name, string url, string city)
        {
            this.name = name;
            this.url = url;
            this.city = city;
        }
    }
}
