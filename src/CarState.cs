using System.Collections.Generic;
using System.Data;
using Mapster;

namespace Obsalin
{
    /// <summary>A listing: what the list page and its detail page tell of it.</summary>
    public class CarState
    {
        private static readonly HashSet<string> SeenIds = new HashSet<string>();
        private static readonly TypeAdapterConfig CopyConfig = new TypeAdapterConfig();

        static CarState()
        {
            // members such as the images' DataTable are handed on, not cloned
            CopyConfig.Default.ShallowCopyForSameType(true);
        }

        public string P { get; set; }
        public string url { get; set; }
        public string name { get; set; }
        public string type { get; set; }
        public string price { get; set; }
        public double Si { get; set; }
        public string Ld { get; set; }
        public string Wd { get; set; }
        public string mobileMerken { get; set; }
        public string description { get; set; }
        public string cardYoutubeLink { get; set; }
        public DataTable mobileImage { get; set; }
        public string mobileImage_1 { get; set; }
        public string mobileImage_2 { get; set; }
        public string mobileImage_3 { get; set; }
        public string mobileImage_4 { get; set; }
        public string Sertifi { get; set; }
        public string idProperty { get; set; }
        public string dtTimestampListed { get; set; }
        public string businessTags { get; set; }
        public string Detailed { get; set; }
        public string ownerNameTxt { get; set; }
        public string ownerPhoneNumber { get; set; }
        public bool isOwnerInfoAvailable { get; set; }
        public string Contacts { get; set; }

        public string GetMember(string name)
        {
            return GetType().GetProperty(name)?.GetValue(this)?.ToString();
        }

        /// <summary>Takes the values of source into this record.</summary>
        public void CopyFrom(CarState source)
        {
            source.Adapt(this, CopyConfig);
        }

        /// <summary>True when a listing with this id was met before; the first call records it.</summary>
        public static bool MobileExists(string id)
        {
            lock (SeenIds) return !SeenIds.Add(id);
        }
    }

    /// <summary>The agent who offers a listing.</summary>
    public class AgentState
    {
        public string name { get; set; }
        public string ownerPhoneNumber { get; set; }
    }
}
