/*
 * Holds one ad entry read from a SimpleJSON node. The constructor reads prob as a float and
 * bundleId, description and appleId as strings. The three store URL properties stay unset until
 * assigned afterwards.
 */
using SimpleJSON;

    public class HouseAd
    {
        public float Prob { get; set; }
        public string BundleId { get; private set; }
        public string Description { get; private set; }
        public string StoreURLExit { get; set; }
        public string StoreURLInt { get; set; }
        public string StoreURLIcon { get; set; }
        public string AppleID { get; set; }

        public HouseAd(JSONNode node)
        {
            Prob = node["prob"].AsFloat;
            BundleId = node["bundleId"].Value;
            Description = node["description"].Value;
            AppleID = node["appleId"].Value;
        }
    }
