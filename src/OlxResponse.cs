/*
 * Defines classes shaped for deserializing a user response. OlxUser wraps a data object whose
 * snake_case property names, such as has_phone and is_phone_visible, match the response's keys.
 */
using System;

namespace Obsalin
{
    public class OlxUser
    {
        public OlxUserData data { get; set; }
    }

    public class OlxUserData
    {
        public String about { get; set; }
        public bool anonymous { get; set; }
        public bool has_phone { get; set; }
        public int id { get; set; }
        public OlxUserImages[] images { get; set; }
        public bool is_banned { get; set; }
        public bool is_business { get; set; }
        public bool is_phone_visible { get; set; }
        public String lang { get; set; }
        /// <summary>
        /// Typed as dynamic, so no class fixes its shape. OlxUserImages and OlxShowroomAddress
        /// declare no members, so they hold none of the response's values for those keys.
        /// </summary>
        public dynamic locations { get; set; }
        public string name { get; set; }
        public bool name_provided { get; set; }
        public string phone { get; set; }
        public OlxShowroomAddress showroom_address { get; set; }
        public string verification_status { get; set; }
    }

    public class OlxUserImages { }

    public class OlxShowroomAddress { }
}
