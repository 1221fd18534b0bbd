/*
 * An ad page queued for detail scraping, holding its address, tool code and search keyword; the
 * constructor only copies its five arguments. In the listing tests ExtId holds the ad's full URL.
 */
namespace Obsalin
{
    public class LeadTarget
    {
        public string ExtId { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
        public string ToolCode { get; set; }
        public string SearchKeyword { get; set; }

        public LeadTarget(string extId, string name, string url, string toolCode, string searchKeyword)
        {
            ExtId = extId;
            Name = name;
            Url = url;
            ToolCode = toolCode;
            SearchKeyword = searchKeyword;
        }
    }
}
